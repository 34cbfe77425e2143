/*
 * Component with an empty Awake, so attaching it does nothing at runtime.
 */
using UnityEngine;

public class csOnlyForAndroid : MonoBehaviour {
	void Awake () {
	}
}
