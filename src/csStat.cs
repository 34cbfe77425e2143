using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A unit's numbers. The hero's come from its saved level and the worn ring and necklace, an
/// enemy's from the spawn tables, a helper's from its saved level.
/// </summary>
public class csStat : MonoBehaviour {
	public ObscuredInt LEVEL;
	public ObscuredInt MHP;
	public ObscuredInt CHP;
	public ObscuredInt ATK;
	public ObscuredInt DEF;
	public ObscuredInt LCK;
	// Extra critical damage in percent, from the jewellery.
	public ObscuredInt CriDMG;
	// Gold rewarded for the kill.
	public float GOLD;
	
	public void SetStat(){
		int lvl = csData.Inst.GetInt(csWords.LEVEL + 0);
		csRing ringSc = GetComponent<csRing>();
		csNecklace neckSc = GetComponent<csNecklace>();
		LEVEL = lvl;
		MHP = 90 + lvl * 10 + ringSc.RingMHP + neckSc.NeckMHP;
		ATK = 5 + lvl * 2 + ringSc.RingATK + neckSc.NeckATK;
		DEF = lvl;
		LCK = 5 + lvl / 5;
		CriDMG = ringSc.RingCriDMG + neckSc.NeckCriDMG;
		CHP = MHP;
	}
	
	public void SetStat(int hp, int atk, int def, int lck, float gold){
		MHP = hp;
		CHP = hp;
		ATK = atk;
		DEF = def;
		LCK = lck;
		GOLD = gold;
	}
	
	public void SetNPCStat(int id){
		int lvl = csData.Inst.GetInt(csWords.NPC_LEVEL + id);
		LEVEL = lvl;
		ATK = lvl * 9;
		LCK = 5;
	}
}
