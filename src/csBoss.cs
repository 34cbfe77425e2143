using UnityEngine;
using System.Collections;

/// <summary>
/// A boss: an enemy that can hurt the hero over time, and whose death ends the encounter.
/// </summary>
public class csBoss : csEnemy {
	
	public void DotDamage(float interval, int dmg){
		StartCoroutine(Dot(interval, dmg));
	}
	
	IEnumerator Dot(float interval, int dmg){
		while(true){
			yield return new WaitForSeconds(interval);
			if(uState == UNIT_STATE.DEATH || csGameController.Inst.gState == csGameController.GAME_STATE.OVER)
				break;
			csGameController.Inst.playerSc.PerfectDamage(dmg);
		}
	}
	
	protected override void Death(){
		base.Death();
		StopAllCoroutines();
		csGameController.Inst.moveSc.GetComponent<csBossManager>().Init();
	}
}
