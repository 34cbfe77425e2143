/*
 * Runs the necklace panel: it loads the worn necklace and each slot's level limit from csData,
 * lets the player pick one of five slots, buy levels for the pick with gold and equip it. casheID
 * holds the pick, and SetStat, DisplayStat, Cost and both Activate methods read it, so it must be
 * set before any of them runs. Levels, limits and the worn id are stored in csData under a csWords
 * prefix plus the id. The three bonus fields hold only the worn necklace's bonus.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csNecklace : MonoBehaviour {
	const string setSpriteStr = "SetSprite";
	const string neckStr = "neck";

	public UILabel neckCurLvlLbl;
	public UILabel neckMaxLvlLbl;
	public UILabel neckStatLbl;
	public UILabel neckCostLbl;
	public UISprite displaySpr;
	public UISprite[] neckSprs;
	public Transform neckEquip;
	public Transform neckSelector;
	public GameObject newGo;
	/// <summary>
	/// Level limit per slot, filled in Awake at index id-1; a limit of 0 means the slot is locked,
	/// and Select and Equip refuse it.
	/// </summary>
	[HideInInspector]
	public ObscuredInt[] neckLvls = new ObscuredInt[5];

	/// <summary>
	/// Selected id from 1 to 5, or -1 when nothing is picked; LevelUpBtn and Equip return at once
	/// on -1.
	/// </summary>
	ObscuredInt casheID = -1;
	ObscuredInt neckAtk;
	ObscuredInt neckCriDMG;
	ObscuredInt neckMHP;

	/// <summary>
	/// Each setter zeroes the other two fields, so at most one of attack, critical damage or max HP
	/// is non-zero at a time.
	/// </summary>
	public int NeckATK {
		get {return neckAtk;}
		set {neckAtk = value; neckCriDMG = 0; neckMHP = 0;}
	}
	public int NeckCriDMG {
		get {return neckCriDMG;}
		set {neckAtk = 0; neckCriDMG = value; neckMHP = 0;}
	}
	public int NeckMHP {
		get {return neckMHP;}
		set {neckAtk = 0; neckCriDMG = 0; neckMHP = value;}
	}
	
	void Awake () {
		int nectValue = csData.Inst.GetInt(csWords.NECK);
		// A stored 0 means nothing is worn and shows the placeholder; otherwise the sprite is neck
		// plus the id, e.g. neck3.
		displaySpr.spriteName = nectValue == 0 ? "ico_neck" : neckStr + nectValue;
		for (int i = 1; i <= 5; i++) {
			int lvlLimit = csData.Inst.GetInt(csWords.NECK_LIMIT + i);
			neckLvls[i - 1] = lvlLimit;
            neckSprs[i - 1].spriteName = lvlLimit > 0 ? neckStr + i : "ico_neck";
		}
		// A worn necklace becomes the selection, so its stats, selector and equip marker show
		// without a click.
		if (nectValue > 0) {
			casheID = nectValue;
			int lvl = csData.Inst.GetInt(csWords.NECK_LEVEL + casheID);
			SetStat(lvl);
			DisplayStat();
			ActivateSelector();
			ActivateEquipText();
		}
		if (csData.Inst.isNeck) {newGo.SetActive(true);}
	}

	/// <summary>
	/// Clears the new-item flag both in memory, where Awake checks it, and in saved data, then
	/// hides the badge.
	/// </summary>
	public void WindoBtn ()
	{
		csData.Inst.isNeck = false;
		csData.Inst.Set(csWords.NECK_GET, false);
		newGo.SetActive(false);
	}

	public void Select (GameObject go) {
		// The clicked object's name must be a digit from 1 to 5; int.Parse throws on other names
		// and the array index throws on other numbers.
		int idClicked = int.Parse(go.name);
		// 잠겨있으면 리턴
		if (neckLvls[idClicked - 1] == 0) {return;}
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
		int lvl = csData.Inst.GetInt(csWords.NECK_LEVEL + casheID);
		// 맥스 레벨
		int maxLvl = csData.Inst.GetInt(csWords.NECK_LIMIT + casheID);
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
		// Gold is charged and the new level saved before any refresh, because DisplayStat re-reads
		// the saved level.
		csData.Inst.Set(csWords.NECK_LEVEL + casheID, lvl);
		// Only the worn necklace's bonus is live.
		if (casheID == csData.Inst.GetInt(csWords.NECK)) {
			SetStat(lvl);
			csGameController.Inst.playerSc.statSc.SetStat();
			csGameController.Inst.playerSc.DisplayStat(csData.Inst.GetInt(csWords.LEVEL + 0));
		}
		// Runs for any selection, so the labels show the new level and the next price.
		DisplayStat();
	}
	
	public void Equip () {
		// 선택한게 없다
		if (casheID == -1) {return;}
		// 잠겨있으면
		if (neckLvls[casheID - 1] == 0) {return;}
		// 지금 레벨 가져옴
		int lvl = csData.Inst.GetInt(csWords.NECK_LEVEL + casheID);
		// Compared with the worn id so that equipping the same necklace again changes nothing.
		int oldNeck = csData.Inst.GetInt(csWords.NECK);
		// 만약 굳이 장착할 필요가 없으면
		if (casheID == oldNeck) {return;}
		// 새로운거
		csData.Inst.Set(csWords.NECK, casheID);
		// 장착 텍스트
		ActivateEquipText();
		// The bonus is set before the player's stats are recomputed and redisplayed.
		SetStat(lvl);
		// 스탯 갱신
		csGameController.Inst.playerSc.statSc.SetStat();
		csGameController.Inst.playerSc.DisplayStat(csData.Inst.GetInt(csWords.LEVEL + 0));
		// 룩
		displaySpr.spriteName = neckStr + casheID;
	}
	
	/// <summary>
	/// Ids 4 and 5 have no bonus of their own, so wearing one clears the previous bonus.
	/// </summary>
	void SetStat (int lvl) {
		// Bonus per level: id 1 gives lvl attack, id 2 gives lvl*2 critical damage, id 3 gives
		// lvl*5 max HP; id 3 at level 4 gives 20.
		switch (casheID) {
			case 1 : NeckATK = lvl; break;
			case 2 : NeckCriDMG = lvl * 2; break;
			case 3 : NeckMHP = lvl * 5; break;
			case 4 : NeckATK = 0; break;
			case 5 : NeckATK = 0; break;
		}
	}
	
	void ActivateSelector () {
		Transform parent = neckSprs[casheID - 1].transform;
		// One shared selector is reparented under the chosen slot sprite and centred on it, so
		// only one slot is marked at a time; the equip marker below works the same way.
		neckSelector.parent = parent;
		neckSelector.localPosition = Vector3.zero;
		neckSelector.gameObject.SetActive(true);
	}
	void ActivateEquipText () {
		Transform parent = neckSprs[casheID - 1].transform;
		neckEquip.parent = parent;
		neckEquip.localPosition = Vector3.zero;
		neckEquip.gameObject.SetActive(true);
	}
	void DisplayStat () {
		int lvl = csData.Inst.GetInt(csWords.NECK_LEVEL + casheID);
		int maxLvl = csData.Inst.GetInt(csWords.NECK_LIMIT + casheID);
		// [FFFF00]...[-] is NGUI colour markup that tints the prefix yellow.
		neckCurLvlLbl.text = "[FFFF00]lv[-] : " + lvl.ToString();
		neckMaxLvlLbl.text = "[FFFF00]max[-] : " + maxLvl.ToString();
		neckCostLbl.text = Cost(lvl).ToString() + " gold";
		switch (casheID) {
			case 1 : neckStatLbl.text = "[FFFF00]atk[-] +" + lvl; break;
			case 2 : neckStatLbl.text = "[FFFF00]critical dmg[-] +" + (lvl * 2); break;
			case 3 : neckStatLbl.text = "[FFFF00]hp[-] +" + (lvl * 5); break;
			case 4 : break;
			case 5 : break;
		}
	}
	/// <summary>
	/// Price of the next level from the current level: a base plus a step times 0+1+...+(lvl-1).
	/// For id 1 at level 3 that is 10 + 20*(0+1+2) = 70; at level 0 or 1 only the base is returned.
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
			// Ids 4 and 5 cost nothing.
			default : return 0;
		}
	}
}
