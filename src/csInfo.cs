using UnityEngine;

/// <summary>
/// Tables of the angel helper, indexed by its level 0..7 (7 is the top).
/// </summary>
public class csInfo : MonoBehaviour {
	static csInfo inst;
	public static csInfo Inst { get { if(inst == null) inst = FindObjectOfType<csInfo>(); return inst; } }
	
	// Seconds between the angel's clicks.
	static readonly float[] angelGap = {3f, 2f, 1.5f, 1f, 0.7f, 0.5f, 0.35f, 0.25f};
	// Gems to go from a level to the next.
	static readonly int[] angelLevelup = {10, 10, 20, 40, 80, 160, 320, 640};
	
	public float GetAngelGapValue(int lvl){
		return angelGap[lvl];
	}
	public int GetAngelLevelupValue(int lvl){
		return angelLevelup[lvl];
	}
}
