/*
 * Keeps persistent player data in ObscuredPrefs under a singleton that survives scene loads. Awake
 * sets the prefs key and the language, then runs numbered default steps. Start loads cached values
 * and counts launches.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
public class csData : MonoBehaviour {
	
	static csData inst = null;
	/// <summary>
	/// Falls back to a scene search when Awake has not run yet.
	/// </summary>
	public static csData Inst { get { if(inst == null) inst = FindObjectOfType(typeof(csData)) as csData; return inst; } }
	
	public ObscuredInt gold;
	public ObscuredInt gem;
	public ObscuredInt maxLimitLevel = 150;
	
	public float adTime;
	public float bonusTime;
	
	float mscVol;
	public float MscVol{
		get{return mscVol;}
		// Clamps to [0, 1] before saving: 1.4 is stored as 1 and -0.2 as 0.
		set{
			mscVol = value;
			if(mscVol <= 0) mscVol = 0;
			else if(mscVol >= 1) mscVol = 1;
			Set(csWords.MUSIC_VOL, mscVol);
		}
	}
	
	float sfxVol;
	public float SfxVol{
		get{return sfxVol;}
		set{
			sfxVol = value;
			if(sfxVol <= 0) sfxVol = 0;
			else if(sfxVol >= 1) sfxVol = 1;
			Set(csWords.SFX_VOL, sfxVol);
		}
	}
	
	
	[HideInInspector]
	public bool isReviewed = false;
	[HideInInspector]
	public bool isSFXMute = false;
	[HideInInspector]
	public bool isMscMute =false;
	[HideInInspector]
	public bool isRing;
	[HideInInspector]
	public bool isNeck;
	[HideInInspector]
	public int playTime;
	// Awake //
	void Awake(){
		inst = this;
		DontDestroyOnLoad(gameObject);
		
		// Awake sets this key before any prefs are read, so later reads use it.
		ObscuredPrefs.SetNewCryptoKey(SystemInfo.deviceUniqueIdentifier);
		
		if(Application.systemLanguage == SystemLanguage.Korean)
			Linguist.Inst.SetLanguage(LanguageUID.KOREAN);
		else
			Linguist.Inst.SetLanguage(LanguageUID.ENGLISH);
		
		// The checks run in sequence, so each completed step unlocks the next in the same call. A
		// fresh install runs all four steps and ends at 4. A stored value of 2 runs only Default3
		// and Default4.
		if(GetInt("INITIALIZE") == 0){
			Set("INITIALIZE",1);
			Default1();
		}
		if(GetInt("INITIALIZE") == 1){
			Set("INITIALIZE",2);
			Default2();
		}
		if(GetInt("INITIALIZE") == 2){
			Set("INITIALIZE",3);
			Default3();
		}
		if(GetInt("INITIALIZE") == 3){
			Set("INITIALIZE",4);
			Default4();
		}
	}
	void Start(){
		gold = GetInt(csWords.GOLD);
		
		gem = GetInt(csWords.GEM);
		isReviewed = GetBool(csWords.RATE);
		
		isSFXMute = GetBool(csWords.SFX);
		// Writing the backing fields directly skips the clamping setters, so loading writes
		// nothing back.
		sfxVol = GetFloat(csWords.SFX_VOL);
		
		isMscMute = GetBool(csWords.MUSIC);
		mscVol = GetFloat(csWords.MUSIC_VOL);
		
		isRing = GetBool(csWords.RING_GET);
		isNeck = GetBool(csWords.NECK_GET);
		
		// Counts launches by saving the incremented value straight away.
		playTime = GetInt(csWords.PLAYTIMES);
		playTime++;
		Set(csWords.PLAYTIMES,playTime);
	}
	void Default1(){
		Set(csWords.LEVEL+0,1);
		Set(csWords.SKILL_LEVEL+0,1);
		Set(csWords.WEAPON_LEVEL+0,1);
		
		// Stores the first-run date and time as separate integer fields.
		DateTime time = DateTime.Now;
		Set(csWords.PRESENT_YEAR, time.Year);
		Set(csWords.PRESENT_MONTH, time.Month);
		Set(csWords.PRESENT_DAY, time.Day);
		Set(csWords.PRESENT_HOUR, time.Hour);
		Set(csWords.PRESENT_MINUTE, time.Minute);
	}
	void Default2(){
		Set(csWords.NPC_UNLOCK+0,true);
		Set(csWords.NPC_LEVEL+0,1);
	}
	void Default3(){
		Set(csWords.MUSIC_VOL, 1f);
		Set(csWords.SFX_VOL, 1f);
	}
	void Default4(){
		// Indices 1 to 5 get level 1. Index 0 is untouched.
		for(int i=1;i<6;i++){
			Set(csWords.RING_LEVEL+i,1);
			Set(csWords.NECK_LEVEL+i,1);
		}
	}
	
	public void Set(string key, int value){
		ObscuredPrefs.SetInt(key,value);
	}
	public void Set(string key, string value){
		ObscuredPrefs.SetString(key,value);
	}
	public void Set(string key, float value){
		ObscuredPrefs.SetFloat(key,value);
	}
	public void Set(string key, bool value){
		ObscuredPrefs.SetBool(key,value);
	}
	
	public int GetInt(string key){
		return ObscuredPrefs.GetInt(key);
	}
	public float GetFloat(string key){
		return ObscuredPrefs.GetFloat(key);
	}
	public string GetString(string key){
		return ObscuredPrefs.GetString(key);
	}
	public bool GetBool(string key){
		return ObscuredPrefs.GetBool(key);
	}
	public void Delete(string key){
		ObscuredPrefs.DeleteKey(key);
	}
}
