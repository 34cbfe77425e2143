/*
 * Adds a scaled amount to an obscured running score and shows it as a whole number.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csScoreManager : MonoBehaviour {
	public UILabel scoreLbl;

	ObscuredFloat score;

	public void ScoreUpdate (float scoreX) {
		// Adds raw*0.0001 but at least 1: 25000 adds 2.5, and 5000 adds 1.
		scoreX *= 0.0001f;
		if (scoreX <= 1.0f) {scoreX = 1.0f;}
		score += scoreX;
		scoreLbl.text = score.ToString("n0");
	}
	public int GetScore () {
		return Mathf.RoundToInt(score);
	}
}
