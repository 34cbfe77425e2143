using UnityEngine;

/// <summary>
/// Floating numbers: a pooled HUD label over a world point, coloured by type (0 hit, 1 critical,
/// 2 skill or a hit on the hero), rising and then hiding itself.
/// </summary>
public class csHUDManager : MonoBehaviour {
	static csHUDManager inst;
	public static csHUDManager Inst { get { if(inst == null) inst = FindObjectOfType<csHUDManager>(); return inst; } }
	
	static readonly Color[] colors = {Color.white, new Color(1, 1, 0), new Color(1, 0, 0)};
	
	public void HUDUpdate(Vector3 worldPos, int type, int value){
		Transform tf = csObjectPool.Inst.GetHUD();
		UILabel lbl = tf.GetComponent<UILabel>();
		lbl.text = value.ToString();
		lbl.color = colors[type];
		// From the main camera's view of the point to the same spot under the UI camera.
		tf.position = UICamera.mainCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(worldPos));
		GameObject go = tf.gameObject;
		go.SetActive(true);
		LeanTween.moveY(go, tf.position.y + 0.5f, 0.5f).setOnComplete(() => go.SetActive(false));
	}
}
