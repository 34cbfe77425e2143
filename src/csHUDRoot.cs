using UnityEngine;

/// <summary>
/// Marks the parent of the HUD numbers; it must wake before csObjectPool fills its HUD pool.
/// </summary>
public class csHUDRoot : MonoBehaviour {
	public static Transform hudRoot;
	void Awake(){
		hudRoot = transform;
	}
}
