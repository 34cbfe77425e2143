/*
 * Tallies per-run activity (potion and skill uses, gem pickups, coins) and sends Google Analytics
 * events for game over, sharing, license checks and errors. Every send returns early in debug
 * builds. The counters reset to zero whenever the scene at build index 1 loads.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class csAnalytics : MonoBehaviour {

    private int numOfUsingPotion;
    private int numOfUsingSkill;
    
    private int numOfGem;
    private int numOfCoin;

    private static csAnalytics inst = null;
    /// <summary>
    /// Assigned in Awake without a scene lookup, so it is null before this object wakes, and a
    /// later instance replaces it.
    /// </summary>
    public static csAnalytics Inst {
        get {
            return inst;
        }
    }

    // Use this for initialization
    void Awake () {
        inst = this;
    }

    void Start() {
        SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();        
    }

    public void AddSkillNum() {
        numOfUsingSkill++;
    }

    public void AddPotionNum() {
        numOfUsingPotion++;
    }

    /// <summary>
    /// Counts calls, not gem amounts, while AddCoinNum adds the amount passed.
    /// </summary>
    public void AddGemNum() {
        numOfGem++;
    }

    public void AddCoinNum(int coin) {
        numOfCoin += coin;
    }

    public void SendShare(string str) {
        if (Debug.isDebugBuild) return;

        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("SHARE", str, str.ToLower());
    }

    public void SendGameoverInfo() {

        if (Debug.isDebugBuild) return;
        
        var skillMgr = FindObjectOfType <csSkillManager>();
        var npcMgr = FindObjectOfType <csNPCManager>(); 
        // Stat attack plus weapon attack, with the weapon value truncated to an int.
        int playerAtk = csGameController.Inst.playerSc.statSc.ATK + (int)csGameController.Inst.playerSc.weaponSc.weaponAtk;

        // Category is the player level and action is MoveX; the label joins gems, coins, potions,
        // skills, attack, skill power and NPC attack with slashes, e.g. 2 gems, 150 coins, 1
        // potion, 4 skills and attack 37 give "2/150/1/4/37/" followed by the two manager values.
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent(
                "Level : " + csGameController.Inst.playerSc.statSc.LEVEL.ToString(),
                csGameController.Inst.moveSc.MoveX.ToString(),
                numOfGem.ToString() + "/"
                + numOfCoin.ToString() + "/"
                + numOfUsingPotion.ToString() + "/"
                + numOfUsingSkill.ToString() + "/"
                + playerAtk.ToString() + "/"
                + skillMgr.GetSkillPower().ToString() + "/"
                + npcMgr.GetNpcTotalAtk().ToString()
                );
    }

    public void SendLisenceInfo(string str) {
        if (Debug.isDebugBuild) return;        

        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("LICENSE", "CHECK", str);
    }

    public void SendErrorInfo(string str1, string str2) {
        if (Debug.isDebugBuild) return;

        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("ERROR", str1, str2);
    }

    /// <summary>
    /// Only build index 1 resets the tallies, so each load of that scene starts a fresh count.
    /// </summary>
    void OnLevelWasLoaded(int level) {
        if (level == 1) {
            numOfUsingPotion = 0;
            numOfUsingSkill = 0;
            numOfGem = 0;
            numOfCoin = 0;
        }
    }
}
