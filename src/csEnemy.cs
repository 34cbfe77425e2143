/*
 * Enemy unit with a clipped HP bar, critical attacks and death rewards. DeathCheck acts only once
 * Death has set the DEATH state. It frees the enemy's slot, rolls one drop, adds score and hides
 * the enemy.
 */
using UnityEngine;

public class csEnemy : csUnit {
	[SerializeField]
	private int enemyOrder;
	const string coinStr = "GenerateCoin";
	
	const float gemChance = 0.01f;
	const float keyChance = 0.048f;
	
	tk2dClippedSprite hpFore;
	
	protected override void Awake(){
		base.Awake();
		hpFore = GetComponentInChildren<tk2dClippedSprite>();
	}
	protected override void OnEnable(){
		base.OnEnable();
		UpdateHP ();
		rootTf.localPosition = Vector3.zero;
	}
	
	protected override void Start(){
		base.Awake();
	}
	
	public override void UpdateHP(){
		// Width is the HP ratio. For example, 30 of 120 HP gives a bar a quarter wide.
		hpFore.ClipRect = new Rect(0, 0, (float)statSc.CHP / (float)statSc.MHP, 1);
	}
	
	protected override void Death(){
		uState = UNIT_STATE.DEATH;
	}
	
	protected override int GetAtk(ref bool critical){
		float atk = statSc.ATK;
		// LCK acts as a percent chance: LCK 10 crits about 10% of the time. ATK 20 becomes 30 on a
		// crit.
		float lck = Random.Range(0f,100f);
		if(lck < statSc.LCK){
			critical = true;
			atk *= 1.5f;
		}
		return Mathf.RoundToInt(atk);
	}
	public void DeathCheck(){
	 	if(uState == UNIT_STATE.DEATH){
			csGameController.Inst.spawnSc.ReplaceLocation(enemyOrder);
			csGameController.Inst.spawnSc.RemoveEnemy(this);
			// One roll picks the drop: below 0.01 a gem, below 0.058 a key, otherwise coins with
			// gold. Score is added in every case.
			float rand = Random.Range(0f,1f);
			if(rand < gemChance){
				csGameController.Inst.DropGem(chTf.position);
				csData.Inst.gem ++;
				csGameController.Inst.GemUpdate();
			}else if(rand < gemChance + keyChance){
				csGameController.Inst.DropKey(chTf.position);
			}else{
				csGameController.Inst.DropCoin(statSc.GOLD,chTf.position);
				csData.Inst.gold += (int)statSc.GOLD;
				csGameController.Inst.GoldUpdate();
			}
			csGameController.Inst.ScoreUpdate(statSc.GOLD);
			Transform tef = csObjectPool.Inst.GetParticle(0);
			tef.position = chTf.position;
			tef.gameObject.SetActive(true);
			chGo.SetActive(false);
		}
	}
	
	public void SetOrder(int row){
		enemyOrder = row;
	}
	
	/// <summary>
	/// Clamps HP at 0 so the bar never goes negative before Death is called.
	/// </summary>
	public void SkillDamage(int dmg){
		statSc.CHP -= dmg;
		csHUDManager.Inst.HUDUpdate(chTf.position, 2, dmg);
		if(statSc.CHP <= 0){
			statSc.CHP = 0;
			UpdateHP ();
			Death();
		}else{
			UpdateHP ();
		}
	}
}
