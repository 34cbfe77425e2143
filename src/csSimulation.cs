/*
 * Logs a test run of HP draining one point per frame from 100, with a 3% chance each frame to heal
 * 25, capped at 100, until HP reaches 0 or the left mouse button is held.
 */
using System.Collections;
using UnityEngine;

public class csSimulation : MonoBehaviour {
	void Start () {
		StartCoroutine("Simulate");
	}
	
	IEnumerator Simulate () {
		Debug.Log("start");
		int hp = 100;
		for (int i = 0; i < int.MaxValue; i++) {
			hp--;
			float rnd = Random.Range(0.0f, 1.0f);
			if (rnd < 0.03f) {
				Debug.LogWarning("heal");
				hp += 25;
				if (hp > 100)	{hp = 100;}
			}
			Debug.Log(i + ":" + hp);
			if (hp <= 0) {break;}
			if (Input.GetMouseButton(0)) {break;}
			yield return null;
		}
	}
}
