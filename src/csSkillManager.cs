using UnityEngine;


public class csSkillManager : MonoBehaviour {
	[System.Serializable]  //
	public class Pool
	{
		public int power;
		
		public GameObject pooledObject;
		public int pooledAmount;
		public bool willGrow = true;
		
		public BetterList<Transform> pooledObjects = new BetterList<Transform>();
	}
	
	[SerializeField] Pool[] skillPool;
	
	public UILabel lvlLbl, atkLbl, goldLbl;
	
	void Start()
	{
		int skilLv = csData.Inst.GetInt (csWords.SKILL_LEVEL+0);
		
		SetSkill (skilLv);
		DisplayStat (skilLv);
	}
	
	void SetSkill(int lvl){
		skillPool[0].power = lvl * 20;
	}
	
	public void DisplayStat(int lvl)
	{
		lvlLbl.text = "[FFFF00]lv[-] : " + lvl.ToString();
		atkLbl.text = "[FFFF00]power[-] : " + skillPool[0].power.ToString();
		
		int cost = 50;
		
		for (int i = 0; i < lvl; i++) {
			cost += i * 45;
		}
		
		goldLbl.text = cost + " gold";
	}
	
	public void LevelUpBtn() // button called function
	{
		int lvl = csData.Inst.GetInt (csWords.SKILL_LEVEL+0);
		
		if( lvl >= csData.Inst.maxLimitLevel ){
#if ENGLISH
			csGameController.Inst.ShowInfoMessege("max level");
#else
			csGameController.Inst.ShowInfoMessege("최상단 업그레이드");
#endif
			csGameController.Inst.PlaySound(7);
			return;
		}
		
		int cost = 50;
		
		for (int i = 0; i < lvl; i++) 
		{	cost += i*45;	}
			
		if( cost  > csData.Inst.gold ) 
		{
#if ENGLISH
			csGameController.Inst.ShowInfoMessege("Not enough gold"); 
#else
			csGameController.Inst.ShowInfoMessege("골드가 부족합니다"); 
#endif
			csGameController.Inst.PlaySound(7);
			return; 
		}
		csData.Inst.gold -= cost;
		csData.Inst.Set (csWords.GOLD,csData.Inst.gold);
		
		csGameController.Inst.GoldUpdate(  ); 
		
		lvl ++;
		csData.Inst.Set ( csWords.SKILL_LEVEL+0, lvl );
		SetSkill(lvl);
		
		DisplayStat(lvl);
	}
	
	public void SkillAttack(csEnemy enemySc)
	{
		csAnalytics.Inst.AddSkillNum ();
		
		Transform skillTf = GetSkill (0);
		
		skillTf.position = enemySc.chTf.position;
		skillTf.gameObject.SetActive (true);
		enemySc.SkillDamage (skillPool[0].power);
	}
	
	public int GetSkillPower()
	{
		return skillPool [0].power;
	}
	
	public Transform GetSkill(int id)
	{
		for (int i = 0; i < skillPool[id].pooledObjects.size; i++) 
		{
			if( ! skillPool[id].pooledObjects[i].gameObject.activeInHierarchy )
			{	return skillPool[id].pooledObjects[i];	}
		}
		
		if( skillPool[id].willGrow )
		{
			GameObject obj = (GameObject)Instantiate( skillPool[id].pooledObject );
			Transform tf = obj.transform;
			skillPool[id].pooledObjects.Add(tf);
			return obj.transform;
		}
		
		return null;
	}
}
