using UnityEngine;

/// <summary>
/// The skill gauge: every action adds a step, and csMove fires the skill once it is full.
/// </summary>
public class csGaugeManager : MonoBehaviour {
	const float step = 0.05f;
	public UISprite gaugeSpr;
	
	public float SkillTime { get; private set; }
	
	public void PlusSkillTime(){
		SkillTime = Mathf.Min(1f, SkillTime + step);
		gaugeSpr.fillAmount = SkillTime;
	}
	public void SkillGuageInit(){
		SkillTime = 0;
		gaugeSpr.fillAmount = 0;
	}
}
