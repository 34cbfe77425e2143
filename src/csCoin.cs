/*
 * Floats a coin up 2 units over 0.5 seconds each time it is enabled, then deactivates it so it can
 * be enabled again.
 */
using UnityEngine;

public class csCoin : MonoBehaviour {
	
	GameObject go;
	Transform tf;
	tk2dSprite tkSpr;
	void Awake(){
		tf = transform;
		tkSpr = GetComponent<tk2dSprite>();
		go = gameObject;
	}
	
	void SetSprite(int i){
		tkSpr.spriteId = i;
	}
	void SetSprite(string i){
		tkSpr.SetSprite(i);
	}
	
	void OnEnable(){
		LeanTween.moveY(go,tf.position.y+2,0.5f).setOnComplete(End);
	}
	void End(){
		gameObject.SetActive(false);
	}
}
