/*
 * Keeps the battle road ahead of the hero as a window of slots and fills each new far slot at
 * random with an enemy, a chest prop, a golden knight part prop or nothing, or with the boss while
 * csBossManager has one pending. RemoveLocation advances the window one step: it drops slot 0,
 * moves row on, fills the new last slot and hides props left far behind. Enemies come from a pool
 * of copies of enemyPrefab; chests, parts, ground and light are pooled sprites from csObjectPool.
 * Stats grow with row through the monster tables.
 */
using UnityEngine;

/// <summary>
/// The battle road: nine slots ahead of the hero, slot 0 one step ahead. A slot holds 0 (empty),
/// -1 (chest), -2..-6 (golden knight part 0..4), -100 (the boss) or an enemy's order, its x.
/// Slot k stands at x = GetRow() - 8 + k.
/// </summary>
public class csSpawn : MonoBehaviour {
	public static csSpawn Inst;
	
	const int slots = 9;
	const float enemyChance = 0.35f, chestChance = 0.06f, partChance = 0.04f;
	// How far behind the hero props are hidden again.
	const int behind = 10;
	
	public GameObject enemyPrefab;
	public csBoss bossSc;
	
	public BetterList<int> enemyLocationList = new BetterList<int>();
	public BetterList<csEnemy> enemyList = new BetterList<csEnemy>();
	public BetterList<Transform> chestList = new BetterList<Transform>();
	public BetterList<Transform> feverList = new BetterList<Transform>();
	
	BetterList<Transform> enemyPool = new BetterList<Transform>();
	BetterList<Transform> props = new BetterList<Transform>();
	csBossManager bossManagerSc;
	int row;
	
	void Awake(){
		Inst = this;
		bossManagerSc = GetComponent<csBossManager>();
		// Hero at x = 0 gives row 9, so slot 0 stands at x = 1 and slot 8 at x = 9.
		row = (int)GameObject.FindWithTag("Player").transform.position.x + slots;
		for(int i = 0; i < slots; i++) enemyLocationList.Add(0);
	}
	
	public int GetRow(){
		return row;
	}
	
	public void PlusRow(){
		row++;
	}
	
	public void RemoveLocation(){
		// Remove takes the first item equal to slot 0's value, which is slot 0 itself; the new
		// last slot then stands at x = row.
		enemyLocationList.Remove(enemyLocationList[0]);
		row++;
		enemyLocationList.Add(0);
		Fill(slots - 1);
		for(int i = props.size - 1; i >= 0; i--){
			// Props more than 19 units behind the window are hidden: with row 30, anything left of
			// x = 11.
			if(props[i].position.x < row - slots - behind){
				props[i].gameObject.SetActive(false);
				props.Remove(props[i]);
			}
		}
	}
	
	void Fill(int slot){
		int x = row - 8 + slot;
		if(bossManagerSc.isBoss){
			if(!bossManagerSc.isBossSummoned) SummonBoss(slot, x);
			// Nothing else comes while a boss is on the road.
			return;
		}
		// Below 0.35 places an enemy, 0.35 to 0.41 a chest, 0.41 to 0.45 a part, and anything
		// higher leaves the slot at 0; for example 0.43 places a part.
		float rand = Random.Range(0f, 1f);
		if(rand < enemyChance){
			int id = GetMonsterID();
			Transform tf = GetEnemy();
			tf.position = new Vector3(x, 0, 0);
			csEnemy enemySc = tf.GetComponent<csEnemy>();
			enemySc.statSc.SetStat(GetMonsterHP(id), GetMonsterAtk(id), GetMonsterDef(id), 5, GetMonsterGold(id));
			// An enemy's order is its x, distinct per slot, so ReplaceLocation can find its slot
			// again.
			enemySc.SetOrder(x);
			enemySc.chSpr.SetSprite("monster" + (id % 10));
			enemyList.Add(enemySc);
			enemyLocationList[slot] = x;
			tf.gameObject.SetActive(true);
		}else if(rand < enemyChance + chestChance){
			chestList.Add(Prop("chest", x));
			enemyLocationList[slot] = -1;
		}else if(rand < enemyChance + chestChance + partChance){
			int part = Random.Range(0, 5);
			feverList.Add(Prop("gk" + part, x));
			enemyLocationList[slot] = -2 - part;
		}
	}
	
	void SummonBoss(int slot, int x){
		int id = GetMonsterID();
		bossSc.gameObject.SetActive(true);
		bossSc.chTf.position = new Vector3(x, 0, 0);
		// At id 2 (row 180 to 269) the boss gets HP 500, ATK 14, DEF 1, LCK 5 and gold 200.
		bossSc.statSc.SetStat(GetMonsterHP(id) * 10, GetMonsterAtk(id) * 2, GetMonsterDef(id), 5, GetMonsterGold(id) * 10);
		bossSc.SetOrder(-100);
		bossSc.chSpr.SetSprite("boss" + bossManagerSc.bossNum);
		bossSc.UpdateHP();
		enemyList.Add(bossSc);
		enemyLocationList[slot] = -100;
		bossManagerSc.thisBossSc = bossSc;
		bossManagerSc.isBossSummoned = true;
	}
	
	Transform Prop(string sprite, float x, float y = 0){
		Transform tf = csObjectPool.Inst.GetSprite();
		tf.parent = null;
		tf.position = new Vector3(x, y, 0);
		tf.GetComponent<tk2dSprite>().SetSprite(sprite);
		tf.gameObject.SetActive(true);
		props.Add(tf);
		return tf;
	}
	
	public void SpawnGround(){
		// Ground and light go into props too, so RemoveLocation hides them once they fall behind.
		Prop("ground", row, -1);
	}
	public void SpawnLight(){
		Prop("light", row, 2);
	}
	
	public Transform GetEnemy(){
		for(int i = 0; i < enemyPool.size; i++){
			// Reuses the first inactive pooled enemy; otherwise clones enemyPrefab inactive, and
			// Fill activates it after setting its stats.
			if(!enemyPool[i].gameObject.activeSelf) return enemyPool[i];
		}
		GameObject go = Instantiate(enemyPrefab) as GameObject;
		go.SetActive(false);
		enemyPool.Add(go.transform);
		return go.transform;
	}
	
	// Monster tables grow with the distance: one id every 90 m.
	int GetMonsterID(){
		// Integer division: row 0 to 89 gives id 0, 90 to 179 id 1.
		return row / 90;
	}
	/// <summary>
	/// At id 0: HP 20, ATK 3, DEF 0, gold 10.
	/// </summary>
	public int GetMonsterHP(int id){ return 20 + id * 15; }
	public int GetMonsterAtk(int id){ return 3 + id * 2; }
	public int GetMonsterDef(int id){ return id / 2; }
	public int GetMonsterGold(int id){ return 10 + id * 5; }
	
	public void ReplaceLocation(int order){
		int i = enemyLocationList.IndexOf(order);
		// An order that is not found leaves every slot as it is.
		if(i >= 0) enemyLocationList[i] = 0;
	}
	public void RemoveEnemy(csEnemy enemy){
		enemyList.Remove(enemy);
	}
}
