/*
 * Maps this UI object's position to a world point on the main camera by converting through
 * viewport coordinates. The z value is set to 0 so it lies in the game plane.
 */
using UnityEngine;

public class csCoinDestination : MonoBehaviour {
	
	Transform tf;
	Vector3 vec;
	
	static csCoinDestination inst = null;
	public static csCoinDestination Inst { get { return inst; } }
	
	void Awake(){
		inst = this;
		tf = transform;
	}
	public Vector3 GetDesti(){
		
		vec = UICamera.mainCamera.WorldToViewportPoint(tf.position);
		vec = Camera.main.ViewportToWorldPoint(vec);
		vec.z = 0;
		return vec;
	}
}
