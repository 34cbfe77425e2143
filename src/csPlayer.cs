/*
 * Drives the player unit: it picks up the ring and necklace components on the same object, shows
 * HP and stat labels, heals, takes damage, dies and buys levels with gold. After a level change
 * the order is save the level, recompute stats through statSc, then refresh labels and look.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csPlayer : csUnit {
	const string chestStr = "Chest";

	public UISprite hpBar;
	public UILabel plrLvLbl;
	public UILabel plrHpLbl;
	public UILabel plrAtkLbl;
	public UILabel plrDefLbl;
	public UILabel plrLckLbl;
	public UILabel plrGoldLbl;
	public tk2dSprite uiCharaTkspr;

	[HideInInspector] public GameObject aura;

	protected override void Awake () {
		base.Awake();
		ringSc = GetComponent<csRing>();
		neckSc = GetComponent<csNecklace>();
		aura = chTf.FindChild("aura").gameObject;
	}
	protected override void Start () {
		base.Start();
		statSc.SetStat();
		int lvl = csData.Inst.GetInt(csWords.LEVEL + 0);
		DisplayStat(lvl);
		SetLook(lvl);
	}
	
	public override void UpdateHP () {
		// The float casts keep integer division from giving 0 for any HP below max.
		hpBar.fillAmount = (float)statSc.CHP / (float)statSc.MHP;
	}
	
	public void HealPotion () {
		// Heals 30% of max HP rounded, e.g. MHP 155 gives 47, up to MHP.
		int heal = Mathf.RoundToInt(statSc.MHP * 0.3f);
		statSc.CHP += heal;
		if (statSc.CHP > statSc.MHP)	{statSc.CHP = statSc.MHP;}
		UpdateHP();
	}
	
	/// <summary>
	/// The full dmg is subtracted, HP is clamped at 0, and 0 or less ends the game through Death.
	/// </summary>
	public void PerfectDamage (int dmg) {
		statSc.CHP -= dmg;
		csHUDManager.Inst.HUDUpdate(chTf.position, 2, dmg);
		
		if (statSc.CHP <= 0) {
			statSc.CHP = 0;
			UpdateHP();
			// game over
			Death();
		} else {
			UpdateHP();
		}
	}
	
	protected override void Death () {
		csGameController.Inst.PlaySound(4);
		uState = UNIT_STATE.DEATH;
		// Hides the body and weapon, plays pooled particle 0 at the player, sets both controller
		// states to OVER and calls BattleOver by name one second later.
		Renderer ren = rootGo.GetComponent<Renderer>();
		ren.enabled = false;
		weaponSc.WeaponTf.gameObject.SetActive(false);
		Transform expTr = csObjectPool.Inst.GetParticle(0);
		expTr.position = chTf.position;
		expTr.gameObject.SetActive(true);
		csGameController.Inst.uState = csGameController.UI_STATE.OVER;
		csGameController.Inst.gState = csGameController.GAME_STATE.OVER;
		csGameController.Inst.Invoke("BattleOver", 1.0f);
	}
	
	/// <summary>
	/// lvl only sets the price shown; every stat label reads statSc.
	/// </summary>
	public void DisplayStat (int lvl) {
		plrLvLbl.text = "[FFFF00]lv[-] : " + statSc.LEVEL;
		plrHpLbl.text = "[FFFF00]hp[-] : " + statSc.MHP;
		plrAtkLbl.text = "[FFFF00]atk[-] : " + statSc.ATK;
		plrDefLbl.text = "[FFFF00]def[-] : " + statSc.DEF;
		plrLckLbl.text = "[FFFF00]lck[-] : " + statSc.LCK;
		// Price is 90 + 10*(0+1+...+(lvl-1)), so level 4 costs 90+0+10+20+30 = 150. LevelUpBtn
		// repeats this formula, so both must change together.
		int cost = 90;
		for (int i = 0; i < lvl; i++) {
			cost += i * 10;
		}
		plrGoldLbl.text = cost + " gold";
	}
	void SetLook (int lvl) {
		// The sprite changes every ten levels: level 14 gives 1.4, which rounds to sprite 1, and
		// level 16 gives sprite 2.
		int lvlValue = Mathf.RoundToInt(lvl * 0.1f);
		chSpr.SetSprite(lvlValue.ToString());
		uiCharaTkspr.SetSprite(lvlValue.ToString());
	}
	public void LevelUpBtn () {
		int plrLvl = csData.Inst.GetInt(csWords.LEVEL + 0);
		if (plrLvl >= csData.Inst.maxLimitLevel) {
			csGameController.Inst.ShowInfoMessege("max level");
            csGameController.Inst.PlaySound(7);
			return;
		}
		int cost = 90;
		for (int i = 0; i < plrLvl; i++) {
			cost += i * 10;
		}
		if (cost > csData.Inst.gold) {
			csGameController.Inst.ShowInfoMessege("Not enough gold");
            csGameController.Inst.PlaySound(7);
			return;
		}
		csData.Inst.gold -= cost;
		csData.Inst.Set(csWords.GOLD, csData.Inst.gold);
		csGameController.Inst.GoldUpdate();
		plrLvl++;
		csData.Inst.Set(csWords.LEVEL + 0, plrLvl);
		statSc.SetStat();
		DisplayStat(plrLvl);
		SetLook(plrLvl);
	}
	
	/// <summary>
	/// Goes by the other collider's object name: entering passes 0 to the box call and leaving
	/// passes 1000, and leaving Helper also starts the battle.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col) {
		if (col.name.Equals("Chara")) {
			csGameController.Inst.CharaBox(0);
		}
		else if (col.name.Equals("Helper")) {
			csGameController.Inst.HelperBox(0);
		}
	}
	void OnTriggerExit2D (Collider2D col) {
		if (col.name.Equals("Chara")) {
			csGameController.Inst.CharaBox(1000);
            csGameController.Inst.PlaySound(8);
		}
		else if (col.name.Equals("Helper")) {
			csGameController.Inst.HelperBox(1000);
			csGameController.Inst.StartToBattle();
            csGameController.Inst.PlaySound(8);
		}
	}
}
