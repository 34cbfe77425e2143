using UnityEngine;

/// <summary>
/// Base of the hero, the enemies and the helpers: parts, state, and the exchange of blows.
/// </summary>
public class csUnit : MonoBehaviour {
	// NORMAL is IDLE under another name: ready, not attacking.
	public enum UNIT_STATE {IDLE, NORMAL = IDLE, ATTACK, FEVER, DEATH}
	
	public UNIT_STATE uState;
	public Transform chTf;
	public GameObject chGo;
	// The body that lunges, a child named "root"; the unit itself when it has none.
	public Transform rootTf;
	public GameObject rootGo;
	public tk2dSprite chSpr;
	public csStat statSc;
	public csWeapon weaponSc;
	public csRing ringSc;
	public csNecklace neckSc;
	
	protected virtual void Awake(){
		chTf = transform;
		chGo = gameObject;
		rootTf = chTf.Find("root");
		if(rootTf == null) rootTf = chTf;
		rootGo = rootTf.gameObject;
		chSpr = rootTf.GetComponent<tk2dSprite>();
		statSc = GetComponent<csStat>();
		weaponSc = GetComponentInChildren<csWeapon>();
	}
	protected virtual void OnEnable(){
		uState = UNIT_STATE.IDLE;
	}
	protected virtual void Start(){
	}
	
	public virtual void UpdateHP(){
	}
	
	protected virtual void Death(){
		uState = UNIT_STATE.DEATH;
	}
	
	/// <summary>
	/// The hero's blow: ATK plus the weapon; a critical (LCK in percent) deals 1.5 times plus the
	/// jewellery's critical bonus.
	/// </summary>
	protected virtual int GetAtk(ref bool critical){
		float atk = statSc.ATK + weaponSc.weaponAtk;
		if(Random.Range(0, 100) < statSc.LCK){
			critical = true;
			atk *= 1.5f + statSc.CriDMG * 0.01f;
		}
		return Mathf.RoundToInt(atk);
	}
	
	public void Attack(csUnit target){
		bool critical = false;
		int dmg = GetAtk(ref critical);
		target.Damage(dmg, critical);
	}
	
	public void Damage(int dmg, bool critical){
		dmg = Mathf.Max(1, dmg - statSc.DEF);
		statSc.CHP -= dmg;
		csHUDManager.Inst.HUDUpdate(chTf.position, critical ? 1 : 0, dmg);
		if(statSc.CHP <= 0){
			statSc.CHP = 0;
			UpdateHP();
			Death();
		}else{
			UpdateHP();
		}
	}
}
