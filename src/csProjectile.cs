/*
 * Moves a pooled projectile right at 30 world units per second and deactivates it, which frees it
 * for the pool, on an enemy hit or once it is 15 or more units from the player horizontally.
 */
using UnityEngine;
using System;
using System.Collections;

public class csProjectile : MonoBehaviour {
	const int sec = 1;
	const float speed = 30.0f;
	const string enemyTagStr = "Enemy";
	
	float casheSpeed;
	
	GameObject ptGo;
	Transform ptTf;
	bool isCritical;
	int dmg;
	void Awake () {
		ptGo = gameObject;
		ptTf = transform;
	}
	void OnEnable () {
		// Deactivation stops this coroutine, so each reuse starts a fresh check, run once a
		// second.
		StartCoroutine("HideCheck");
	}
	IEnumerator HideCheck () {
		while (true) {
			yield return new WaitForSeconds(sec);
			float range = Mathf.Abs(csGameController.Inst.playerSc.chTf.position.x - ptTf.position.x);
			if (range >= 15.0f) {
				ptGo.SetActive(false);
				break;
			}
		}
	}
	void Update () {
		casheSpeed = Time.deltaTime * speed;
		ptTf.Translate(Vector3.right * casheSpeed, Space.World);
	}
	void SetDmg (int dmg) {
		this.dmg = dmg;
	}
	void SetCritical (bool cri) {
		isCritical = cri;
	}
	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag.Equals(enemyTagStr)) {
            csGameController.Inst.PlaySound(11);
			// Applies the stored damage and critical flag to the first entry of csSpawn's enemy
			// list.
			csSpawn.Inst.enemyList[0].Damage(dmg, isCritical);
			csSpawn.Inst.enemyList[0].DeathCheck();
			ptGo.SetActive(false);
		}
	}
}
