/*
 * Holds a UIInput reference and exposes a public Enter method with an empty body.
 */
using UnityEngine;

public class csCoupon : MonoBehaviour {
	
	public UIInput mInput;
	
	// Start //
	void Start () {
	
	}
	
	public void Enter(){
	}
}
