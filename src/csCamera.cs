/*
 * Follows the player with SmoothDamp at offset (1, 1, -10), only while the player is NORMAL or
 * FEVER. In any other state the camera holds still.
 */
using UnityEngine;

public class csCamera : MonoBehaviour {
	
	
	public csPlayer playerSc;
	
	Transform camTf;
	
	float speed = 0.03f;
	
	Vector3 destiVec = Vector3.zero;
	/// <summary>
	/// Carried by ref across frames so SmoothDamp can keep its speed continuous. speed is the
	/// smooth time in seconds.
	/// </summary>
	Vector3 velocity = Vector3.zero;
	Vector3 offsetVec = new Vector3(1, 1, -10);
	
	
	// Awake //
	void Awake(){
		camTf = transform;
	}
	// Update //
	void Update(){
		if(playerSc.uState != csUnit.UNIT_STATE.NORMAL && playerSc.uState != csUnit.UNIT_STATE.FEVER)	return;
		camTf.position = Vector3.SmoothDamp(camTf.position, GetPosition(), ref velocity, speed);
	}
	Vector3 GetPosition(){
		destiVec = playerSc.chTf.position + offsetVec;
		return destiVec;
	}
}
