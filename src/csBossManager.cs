/*
 * Runs scripted boss encounters. BossCheck compares moveX against a fixed table of exact values. A
 * match records a boss number and a repeat count, shows the danger message and sets isBoss. While
 * isBoss stays true, every BossCheck call runs BossMove, which waits until slot 1 of the spawner's
 * enemyLocationList holds -100, runs that boss's one-time action and then spends one repeat per
 * qualifying call pushing the front enemy back. Init ends the encounter.
 */
using UnityEngine;
using System;

public class csBossManager : MonoBehaviour {
	
	public UILabel bossLvlLbl;
	public tk2dSprite bossBtnSpr;
	public GameObject bossBtn;
	
	private csSpawn spawnSc;
	/// <summary>
	/// Scratch vector that SetStructVector overwrites before each use as a local position.
	/// </summary>
	Vector3 structVec = Vector3.zero;
	[HideInInspector]
	public GameObject effectGo;
	public int bossNum;
	
	/// <summary>
	/// isBoss is set by PresetBoss and cleared only by Init. isBossAct makes each boss's opening
	/// action run once per encounter.
	/// </summary>
	public bool isBoss = false, isBossSummoned = false, isBossAct = false;
	public csBoss thisBossSc;
	
	private const string dangerStr = "danger";
	
	/// <summary>
	/// The number of pushbacks left. Each one is spent only on a call where slot 1 holds -100.
	/// </summary>
	private int repeat;
	// Awake //
	void Awake(){
		spawnSc = GetComponent<csSpawn>();
	}
	
	void PresetBoss(int n, int r){
		bossNum = n;
		repeat = r;
		isBoss = true;
		csGameController.Inst.ShowInfoMessege(dangerStr);
	}
	
	/// <summary>
	/// Only exact matches trigger a boss, so a value that steps past 1013 without landing on it
	/// starts nothing. Once isBoss is true, later calls with any value still run BossMove. For
	/// example, 1013 gives boss 1 with 10 pushbacks.
	/// </summary>
	public void BossCheck(int moveX){
		if(moveX == 513){
			PresetBoss(0, 2);
		}else if(moveX == 1013){
			PresetBoss(1, 10);
		}else if(moveX == 2013){
			PresetBoss(2, 0);
		}else if(moveX == 3013){
			PresetBoss(3, 20);
		}else if(moveX == 5013){
			PresetBoss(4, 0);
		}else if(moveX == 7013){
			PresetBoss(5, 0);
		}else if(moveX == 9013){
			PresetBoss(6, 25);
		}else if(moveX == 11013){
			PresetBoss(7, 0);
		}else if(moveX == 13013){
			PresetBoss(8, 1);
		}else if(moveX == 15013){
			PresetBoss(9, 25);
		}else if(moveX == 17013){
			PresetBoss(10, 0);
		}else if(moveX == 19013){
			PresetBoss(11, 45);
		}else if(moveX == 21013){
			PresetBoss(12, 0);
		}else if(moveX == 23013){
			PresetBoss(13, 0);
		}else if(moveX == 25013){
			PresetBoss(14, 10);
		}else if(moveX == 27013){
			PresetBoss(15, 0);
		}else if(moveX == 29013){
			PresetBoss(16, 0);
		}else if(moveX == 31013){
			PresetBoss(17, 0);
		}else if(moveX == 100000){
			PresetBoss(100000, 0);
		}
		if(isBoss){
			BossMove();
		}
	}
	
	void SetStructVector(float x,float y, float z){
		structVec.x = x;
		structVec.y = y;
		structVec.z = z;
	}
	
	/// <summary>
	/// On the first call that finds -100 at index 1, boss 0 fires a laser, applies DotDamage(0.075,
	/// 1) and pushes back. FallBack then clears index 1, so the next pushback waits until -100
	/// returns there. Bosses 4, 7, 10 and 12 do nothing here.
	/// </summary>
	void BossMove(){
		switch (bossNum){
		case 0:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					Laser();
					thisBossSc.DotDamage(0.075f, 1);
				}
				if(repeat>0){
					repeat--;
					FallBack(6,0.2f);
				}
			}
			break;
		case 1:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					thisBossSc.DotDamage(0.25f, 2);
				}
				if(repeat>0){
					repeat--;
					FallBack(3,0.1f);
				}
			}
			break;
		case 2:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					ParticleOnPos("Particle/boss_flame",-1.25f,0.46f);
					thisBossSc.DotDamage(0.1f, 2);
				}
			}
			break;
		case 3:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					thisBossSc.DotDamage(0.5f, 20);
				}
				if(repeat>0){
					repeat--;
					FallBack(3,0.1f);
				}
			}
			break;
		case 4:
			break;
		case 5:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					thisBossSc.DotDamage(1, 35);
				}
			}
			break;
		case 6:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					ParticleOnPos("Particle/boss_electricityBolt", 0.3f, 0.6f);
					thisBossSc.DotDamage(1f, 40);
				}
				if(repeat>0){
					repeat--;
					FallBack(3,0.1f);
				}
			}
			break;
		case 8:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					thisBossSc.DotDamage(0.1f, 3);
				}
				if(repeat>0){
					repeat--;
					FallBack(6,0.2f);
					SummonFollower("1088",145);
				}
			}
			break;
		case 9:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					thisBossSc.DotDamage(0.3f, 7);
				}
				if(repeat>0){
					repeat--;
					FallBack(3,0.1f);
				}
			}
			break;
		case 11:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					thisBossSc.DotDamage(0.1f, 11);
				}
				if(repeat>0){
					repeat--;
					FallBack(5,0.15f);
				}
			}
			break;
		case 12:
			break;
		case 13:
			if(spawnSc.enemyLocationList[1] == -100){
				// The damage scales with the player's maximum HP. For example, 1000 × 0.033 = 33.
				if(!isBossAct){
					isBossAct = true;
					thisBossSc.DotDamage(1f, 
						Mathf.RoundToInt(csGameController.Inst.playerSc.statSc.MHP * 0.033f));
				}
			}
			break;
		case 14:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					thisBossSc.DotDamage(0.35f, 25);
				}
				if(repeat>0){
					repeat--;
					FallBack(3,0.1f);
				}
			}
			break;
		case 15:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					spawnSc.enemyList[0].statSc.ATK += 17;
				}
			}
			break;
		case 16:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					Laser1();
					thisBossSc.DotDamage(0.1f, 17);
				}
			}
			break;
		case 17:
			if(spawnSc.enemyLocationList[1] == -100){
				if(!isBossAct){
					isBossAct = true;
					thisBossSc.DotDamage(0.1f, 33);
					spawnSc.enemyList[0].statSc.ATK += 33;
					ParticleOnPos("Particle/boss_firebreath", -1.63f, 1.44f);
				}
			}
			break;
		case 100000:
			if(spawnSc.enemyLocationList[7] == -100){
				if(!isBossAct){
					isBossAct = true;
					KillPlayerBall();
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Loads the prefab by resource path, attaches it to the front enemy and records it in
	/// effectGo. Each call replaces the previous reference, so Init hides only the latest effect.
	/// </summary>
	void ParticleOnPos(string str, float x, float y){
		GameObject go = Instantiate(Resources.Load(str)) as GameObject;
		Transform tf = go.transform;
		tf.parent = spawnSc.enemyList[0].chTf;
		SetStructVector(x,y,0);
		tf.localPosition = structVec;
		effectGo = go;
	}
	
	void Laser(){
		Transform tf = csObjectPool.Inst.GetSprite();
		tf.parent = spawnSc.enemyList[0].chTf;
		SetStructVector(-0.2f,0.6f,0);
		tf.localPosition = structVec;
		
		tk2dSprite tSpr = tf.GetComponent<tk2dSprite>();
		tSpr.SetSprite(9);
		GameObject go = tf.gameObject;
		
		effectGo = go;
		LeanTween.scaleX(go,100,1);
	}
	/// <summary>
	/// The second sprite is a child of the first, so it inherits the first sprite's 65° turn and
	/// its x-scale tween to 3.6, on top of its own 12° tilt.
	/// </summary>
	void Laser1(){
		Transform tf = csObjectPool.Inst.GetSprite();
		tf.parent = spawnSc.enemyList[0].chTf;
		SetStructVector(0.046f,2.23f,0);
		tf.localPosition = structVec;
		
		tk2dSprite tSpr = tf.GetComponent<tk2dSprite>();
		tSpr.SetSprite(9);
		tSpr.scale = new Vector3(1f,0.2f,1f);
		GameObject go = tf.gameObject;
		
		effectGo = go;
		Transform tf1 = csObjectPool.Inst.GetSprite();
		tf1.parent = tf;
		SetStructVector(-0.019f,0.145f,0);
		tf1.localPosition = structVec;
		
		tf1.localEulerAngles = Vector3.forward * 12;
		tSpr = tf1.GetComponent<tk2dSprite>();
		tSpr.scale = new Vector3(1f,0.2f,1f);
		tSpr.SetSprite(9);
		
		
		tf.localEulerAngles = Vector3.forward * 65;
		LeanTween.scaleX(go,3.6f,0.1f);
	}
	
	/// <summary>
	/// Cancels the front enemy's running tweens, then slides it to GetRow()-7+back. BossMove calls
	/// this only after seeing -100 at index 1, so IndexOf always finds a match. The marker moves to
	/// index back+1. For example, back 6 puts it at index 7.
	/// </summary>
	void FallBack(int back, float t){
		LeanTween.cancel(spawnSc.enemyList[0].chGo);
		LeanTween.moveLocalX(spawnSc.enemyList[0].chGo,spawnSc.GetRow()-7+back,t).setEase(LeanTweenType.easeInOutQuad);
		spawnSc.enemyLocationList[spawnSc.enemyLocationList.IndexOf(-100)] = 0;
		
		spawnSc.enemyLocationList[back+1] = -100;
	}
	
	/// <summary>
	/// The fireball is placed 1.44 above the enemy and then reparented to the player. Setting
	/// parent keeps its world position, so tweening the local position to zero makes it travel onto
	/// the player. KillPlayer is invoked after the same 0.5 seconds.
	/// </summary>
	void KillPlayerBall(){
		GameObject go = Instantiate(Resources.Load("Particle/boss_fireball")) as GameObject;
		Transform tf = go.transform;
		tf.parent = spawnSc.enemyList[0].chTf;
		tf.localPosition = Vector3.up * 1.44f;
		tf.parent = csGameController.Inst.playerSc.chTf;
		LeanTween.moveLocal(go,Vector3.zero,0.5f);
		Invoke("KillPlayer",0.5f);
		go.SetActive(true);
		effectGo = go;
	}
	
	void KillPlayer(){
		csGameController.Inst.playerSc.PerfectDamage(999999999);
	}
	
	/// <summary>
	/// Inserting at index 0 makes the summon the front enemy that FallBack and the effects use.
	/// Writing slot 1 replaces any -100 marker there.
	/// </summary>
	public void SummonFollower(string look, int id){
		Transform tfe = spawnSc.GetEnemy();
		tfe.position = Vector2.right * (spawnSc.GetRow()-7);
		csEnemy scSumEnemy = tfe.GetComponent<csEnemy>();
		spawnSc.enemyList.Insert(0,scSumEnemy);
		spawnSc.enemyLocationList[1] = spawnSc.GetRow()-7;
		scSumEnemy.chSpr.SetSprite(look);
		scSumEnemy.SetOrder(spawnSc.GetRow()-7);
		scSumEnemy.statSc.SetStat(spawnSc.GetMonsterHP(id), spawnSc.GetMonsterAtk(id), spawnSc.GetMonsterDef(id), 5, spawnSc.GetMonsterGold(id));
		scSumEnemy.chGo.SetActive(true);
	}
	
	
	
	/// <summary>
	/// Leaves repeat and thisBossSc unchanged. With isBoss false, BossCheck stops calling BossMove
	/// until the next match.
	/// </summary>
	public void Init(){
		if(effectGo)
			effectGo.SetActive(false);
		bossNum = 0;
		isBoss = false; isBossAct = false; isBossSummoned = false;
	}
}
