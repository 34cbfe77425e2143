/*
 * Runs the ring panel the same way the necklace panel works: it loads the worn ring and each
 * slot's limit from csData, lets the player select an unlocked slot, level it with gold and equip
 * it. casheID is the shared selection read by every helper, so Awake and Select set it before
 * calling them. Saved keys combine a csWords ring prefix with the id. The worn ring's bonus is
 * kept in the three obscured fields.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csRing : MonoBehaviour {
	const string ringStr = "ring";
	
	public UILabel ringCurLvlLbl;
	public UILabel ringMaxLvlLbl;
	public UILabel ringStatLbl;
	public UILabel ringCostLbl;
	public UISprite displaySpr;
	public UISprite[] ringSprs;
	public Transform ringSelector;
	public Transform ringEquip;
	public GameObject newGo;
	/// <summary>
	/// Limit per slot at index id-1, loaded in Awake; 0 marks a locked slot that cannot be selected
	/// or equipped.
	/// </summary>
	[HideInInspector]
	public ObscuredInt[] ringLvls = new ObscuredInt[5];

	/// <summary>
	/// Id 1 to 5 of the selected ring, or -1 before any selection.
	/// </summary>
	ObscuredInt casheID = -1;
	ObscuredInt ringAtk;
	ObscuredInt ringCriDMG;
	ObscuredInt ringMHP;

	/// <summary>
	/// Setting any one bonus clears the other two, so only one kind is ever non-zero.
	/// </summary>
	public int RingATK {
		get {return ringAtk;}
		set {ringAtk = value; ringCriDMG = 0; ringMHP = 0;}
	}
	public int RingCriDMG {
		get {return ringCriDMG;}
		set {ringAtk = 0; ringCriDMG = value; ringMHP = 0;}
	}
	public int RingMHP {
		get {return ringMHP;}
		set {ringAtk = 0; ringCriDMG = 0; ringMHP = value;}
	}
	
	void Awake () {
		int ringValue = csData.Inst.GetInt(csWords.RING);
		// 0 means no ring worn and shows the placeholder; otherwise ring plus the id, e.g. ring2.
		displaySpr.spriteName = ringValue == 0 ? "ico_ring" : ringStr + ringValue;
		for (int i = 1; i <= 5; i++) {
			int lvlLimit = csData.Inst.GetInt(csWords.RING_LIMIT + i);
			ringLvls[i - 1] = lvlLimit;
            ringSprs[i - 1].spriteName = lvlLimit > 0 ? ringStr + i : "ico_ring";
		}
		// The worn ring starts selected so its panel and markers are shown on load.
		if (ringValue > 0) {
			casheID = ringValue;
			int lvl = csData.Inst.GetInt(csWords.RING_LEVEL + casheID);
			SetStat(lvl);
			DisplayStat();
			ActivateSelector();
			ActivateEquipText();
		}
		if (csData.Inst.isRing) {newGo.SetActive(true);}
	}

	public void WindoBtn ()
	{
		csData.Inst.isRing = false;
		csData.Inst.Set(csWords.RING_GET, false);
		newGo.SetActive(false);
	}

	public void Select (GameObject go) {
		// Requires the button object to be named 1 to 5; any other name makes int.Parse or the
		// index throw.
		int idClicked = int.Parse(go.name);
		// 잠겨있으면 리턴
		if (ringLvls[idClicked - 1] == 0) {return;}
		// 캐쉬함
		casheID = idClicked;
		// display stat
		DisplayStat();
		// 셀렉터 보냄
		ActivateSelector();
	}
	public void LevelUpBtn () {
		// 선택한게 없다
		if (casheID == -1) {return;}
		// 현재 레벨
		int lvl = csData.Inst.GetInt(csWords.RING_LEVEL + casheID);
		// 맥스 레벨
		int maxLvl = csData.Inst.GetInt(csWords.RING_LIMIT + casheID);
		// 최대 레벨
		if (lvl >= maxLvl) {
			csGameController.Inst.ShowInfoMessege("max level");
            csGameController.Inst.PlaySound(7);
			return;
		}
		// 코스트
		int cost = Cost(lvl);
		// 돈
		if (cost > csData.Inst.gold) {
			csGameController.Inst.ShowInfoMessege("Not enough gold");
            csGameController.Inst.PlaySound(7);
			return;
		}
		// 돈 까기
		csData.Inst.gold -= cost;
		csData.Inst.Set(csWords.GOLD, csData.Inst.gold);
		csGameController.Inst.GoldUpdate();
		// 티어 올리기
		lvl++;
		// The level is saved before DisplayStat, which reads it back from csData.
		csData.Inst.Set(csWords.RING_LEVEL + casheID, lvl);
		// Only the worn ring's bonus is live.
		if (casheID == csData.Inst.GetInt(csWords.RING)) {
			SetStat(lvl);
			csGameController.Inst.playerSc.statSc.SetStat();
			csGameController.Inst.playerSc.DisplayStat(csData.Inst.GetInt(csWords.LEVEL + 0));
		}
		DisplayStat();
	}
	
	public void Equip () {
		// 선택한게 없다
		if (casheID == -1) {return;}
		// 잠겨있으면
		if (ringLvls[casheID - 1] == 0) {return;}
		// 지금 레벨 가져옴
		int lvl = csData.Inst.GetInt(csWords.RING_LEVEL + casheID);
		// Equipping the ring already worn returns without changes.
		int oldRing = csData.Inst.GetInt(csWords.RING);
		// 만약 굳이 장착할 필요가 없으면
		if (casheID == oldRing) {return;}
		// 새로운거
		csData.Inst.Set(csWords.RING, casheID);
		// 장착 텍스트
		ActivateEquipText();
		// The bonus is updated before the player's stats are recomputed and shown.
		SetStat(lvl);
		// 스탯 갱신
		csGameController.Inst.playerSc.statSc.SetStat();
		csGameController.Inst.playerSc.DisplayStat(csData.Inst.GetInt(csWords.LEVEL + 0));
		// 룩
		displaySpr.spriteName = ringStr + casheID;
	}
	
	/// <summary>
	/// Ids 4 and 5 have no bonus of their own, so wearing one clears the previous bonus.
	/// </summary>
	void SetStat (int lvl) {
		// Per level: id 1 adds lvl attack, id 2 adds lvl*2 critical damage, id 3 adds lvl*5 max
		// HP; id 2 at level 3 gives 6.
		switch (casheID) {
			case 1 : RingATK = lvl; break;
			case 2 : RingCriDMG = lvl * 2; break;
			case 3 : RingMHP = lvl * 5; break;
			case 4 : RingATK = 0; break;
			case 5 : RingATK = 0; break;
		}
	}
	
	void ActivateSelector () {
		Transform parent = ringSprs[casheID - 1].transform;
		// Moves the single selector under the slot sprite at its centre; ActivateEquipText does
		// the same for the equip marker.
		ringSelector.parent = parent;
		ringSelector.localPosition = Vector3.zero;
		ringSelector.gameObject.SetActive(true);
	}
	void ActivateEquipText () {
		Transform parent = ringSprs[casheID - 1].transform;
		ringEquip.parent = parent;
		ringEquip.localPosition = Vector3.zero;
		ringEquip.gameObject.SetActive(true);
	}
	void DisplayStat () {
		int lvl = csData.Inst.GetInt(csWords.RING_LEVEL + casheID);
		int maxLvl = csData.Inst.GetInt(csWords.RING_LIMIT + casheID);
		ringCurLvlLbl.text = "[FFFF00]lv[-] : " + lvl.ToString();
		ringMaxLvlLbl.text = "[FFFF00]max[-] : " + maxLvl.ToString();
		ringCostLbl.text = Cost(lvl).ToString() + " gold";
		switch (casheID) {
			case 1 : ringStatLbl.text = "[FFFF00]atk[-] +" + lvl; break;
			case 2 : ringStatLbl.text = "[FFFF00]critical dmg[-] +" + (lvl * 2); break;
			case 3 : ringStatLbl.text = "[FFFF00]hp[-] +" + (lvl * 5); break;
			case 4 : break;
			case 5 : break;
		}
	}
	/// <summary>
	/// Base plus step times 0+1+...+(lvl-1); id 2 at level 3 costs 5 + 23*3 = 74, and ids 4 and 5
	/// cost 0.
	/// </summary>
	int Cost (int lvl) {
		switch (casheID) {
			case 1 : 
				int cost = 10;
				for (int i = 0; i < lvl; i++) {
					cost += i * 20;
				}
				return cost;
			case 2 :
				cost = 5;
				for (int i = 0; i < lvl; i++) {
					cost += i * 23;
				}
				return cost;
			case 3 :
				cost = 10;
				for (int i = 0; i < lvl; i++) {
					cost += i * 10;
				}
				return cost;
			default : return 0;
		}
	}
}
