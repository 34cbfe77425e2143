using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The game scene's hub: game and UI state, the HUD labels, drops, the town's shop panels and the
/// way from the town into battle and on to game over.
/// </summary>
public class csGameController : MonoBehaviour {
	public enum GAME_STATE {TOWN, BATTLE, OVER}
	public enum UI_STATE {NORMAL, WAIT, OVER}
	public const string clickEvent = "click";
	
	public static csGameController Inst;
	
	public GAME_STATE gState = GAME_STATE.TOWN;
	public UI_STATE uState = UI_STATE.NORMAL;
	
	public csPlayer playerSc;
	public csMove moveSc;
	public csSpawn spawnSc;
	public csItemManager itemSc;
	public csScoreManager scoreSc;
	public UISprite mscVolBarSpr, sfxVolBarSpr;
	public UILabel infoLbl, goldLbl, gemLbl, gameOverLbl, awardLbl;
	public UISprite awardSpr;
	public Transform charaPanel, helperPanel;
	
	csSoundManager soundSc;
	int clickNum;
	Dictionary<string, Action> listeners = new Dictionary<string, Action>();
	
	/// <summary>
	/// Taps in battle; every change is told to the listeners of clickEvent.
	/// </summary>
	public int ClickNum {
		get { return clickNum; }
		set {
			clickNum = value;
			Action listener;
			if(listeners.TryGetValue(clickEvent, out listener)) listener();
		}
	}
	
	void Awake(){
		Inst = this;
		soundSc = FindObjectOfType<csSoundManager>();
	}
	void Start(){
		GemUpdate();
		GoldUpdate();
		mscVolBarSpr.fillAmount = csData.Inst.MscVol;
		sfxVolBarSpr.fillAmount = csData.Inst.SfxVol;
	}
	
	public void addEventListener(string eventName, Action listener){
		Action old;
		listeners.TryGetValue(eventName, out old);
		listeners[eventName] = old + listener;
	}
	
	public void ShowInfoMessege(string text){
		infoLbl.text = text;
	}
	public void PlaySound(int id){
		soundSc.PlaySound(id, false, csData.Inst.SfxVol);
	}
	public void DisplayAward(string sprite, int amount){
		awardSpr.spriteName = sprite;
		awardLbl.text = "+" + amount;
	}
	public void GemUpdate(){
		gemLbl.text = csData.Inst.gem.ToString();
	}
	public void GoldUpdate(){
		goldLbl.text = csData.Inst.gold.ToString();
	}
	public void ScoreUpdate(float v){
		scoreSc.ScoreUpdate(v);
	}
	
	Transform PopCoin(string sprite, Vector3 pos){
		Transform tf = csObjectPool.Inst.GetCoin();
		tf.position = pos;
		tf.gameObject.SetActive(true);
		tf.SendMessage("SetSprite", sprite, SendMessageOptions.DontRequireReceiver);
		return tf;
	}
	public void DropGem(Vector3 pos){
		PopCoin("redgem", pos);
		csAnalytics.Inst.AddGemNum();
	}
	public void DropKey(Vector3 pos){
		PopCoin("key", pos);
		itemSc.AddKey();
	}
	public void DropCoin(float gold, Vector3 pos){
		PopCoin("gold", pos);
		// A second coin flies to the gold counter and hides there.
		Transform tf = csObjectPool.Inst.GetSprite();
		tf.parent = null;
		tf.position = pos;
		tf.GetComponent<tk2dSprite>().SetSprite("gold");
		GameObject go = tf.gameObject;
		go.SetActive(true);
		LeanTween.move(go, csCoinDestination.Inst.GetDesti(), 0.5f).setOnComplete(() => go.SetActive(false));
		csAnalytics.Inst.AddCoinNum((int)gold);
	}
	
	// 0 brings a panel into view, 1000 puts it away.
	public void CharaBox(float pos){
		charaPanel.localPosition = new Vector3(0, pos, 0);
	}
	public void HelperBox(float pos){
		helperPanel.localPosition = new Vector3(0, pos, 0);
	}
	
	public void StartToBattle(){
		gState = GAME_STATE.BATTLE;
		csMusic.Inst.ChangeBgm();
		FindObjectOfType<csAngel>().StartCoroutine("Clicker");
	}
	
	void BattleOver(){
		csData.Inst.Set(csWords.GOLD, csData.Inst.gold);
		csData.Inst.Set(csWords.GEM, csData.Inst.gem);
		int score = scoreSc.GetScore();
		if(score > csData.Inst.GetInt(csWords.HIGHEST)) csData.Inst.Set(csWords.HIGHEST, score);
		itemSc.SaveProgress();
		// Jewellery found on this run shows its "new" marker on the next start.
		csData.Inst.Set(csWords.RING_GET, csData.Inst.isRing);
		csData.Inst.Set(csWords.NECK_GET, csData.Inst.isNeck);
		csAnalytics.Inst.SendGameoverInfo();
		gameOverLbl.text = Linguist.Inst.GetString(StringUID.GAME_OVER) + " " + score + " / " + moveSc.moveXLbl.text;
	}
}
