/*
 * Moves the player tile by tile and resolves what each tap meets, from a coroutine that Start
 * launches and that runs once per frame until game over. In town a tap on a collider tagged "Tap"
 * steps forward and adds a spawn row. In battle each tap, or the isClicked flag, calls Act, which
 * reads the head of spawnSc.enemyLocationList to run, open a chest, collect a golden knight part
 * or attack. An attack is a chain of LeanTween callbacks (trigger, OnAttack or OnBossAttack,
 * OnOwnMark, ResetAttack), and the ATTACK state blocks new attacks until it ends. Collecting all
 * five parts starts the FEVER state, which ends once the player is more than gkDistance past its
 * start or a boss is next.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

public class csMove : MonoBehaviour
{
    /// <summary>
    /// Only the label adds this offset, so a moveX of 7 is shown as "20m".
    /// </summary>
    private const int moveXoffset = 13;
    private const string tapStr = "Tap";
    private const string meterStr = "m";
    private const string collectMethod = "Collect";
    private const int gkDistance = 222;

    #region Variables
    /// <summary>
    /// One flag per entry of goldenKnightParts, set by CallGoldenKnight and cleared together by
    /// TurnOffGK.
    /// </summary>
    private bool[] isCollectGoldenKnightParts = new bool[5];
    #endregion
    private int moveX;
    private int goldenKnightStartMoveX;
    private float atkTime = .03f;
    private float backTime = 0.05f;
    private float runTime = .1f;
    private LeanTweenType atkEase = LeanTweenType.easeSpring;
    

    #region References
    private csPlayer playerSc;
    private csSpawn spawnSc;
    private csGaugeManager gaugeSc;
    private csSkillManager skillSc;
    private csBossManager bossSc;
    private GameObject camGo;
    public tk2dSprite[] goldenKnightParts;
    public UILabel moveXLbl;
    #endregion
    /// <summary>
    /// Set from outside; Move clears it before acting, so one set flag yields one action.
    /// </summary>
    [HideInInspector]
    public bool isClicked;
    /// <summary>
    /// Every write through this property refreshes the label and runs the boss check. Awake writes
    /// the field directly, so no check runs for the starting position.
    /// </summary>
    public int MoveX
    {
        get
        {
            return moveX;
        }
        set
        {
            moveX = value;
            DisplayMoveX();
            bossSc.BossCheck(moveX);
        }
    }
    void Awake()
    {
        camGo = GameObject.FindWithTag("MainCamera");
        spawnSc = GetComponent<csSpawn>();
        gaugeSc = GetComponent<csGaugeManager>();
        playerSc = GameObject.FindWithTag("Player").GetComponent<csPlayer>();
        skillSc = GetComponent<csSkillManager>();
        bossSc = GetComponent<csBossManager>();
        // The starting distance is the character's x truncated to an int, which keeps moveX in
        // world units for the tweens in ForwardPlayer.
        moveX = (int)playerSc.chTf.position.x;
    }
    void Start()
    {
        DisplayMoveX();
        StartCoroutine("Move");
    }
    
    void DisplayMoveX()
    {
        moveXLbl.text = (moveX + moveXoffset).ToString() + meterStr;
    }
    /// <summary>
    /// The order of checks matters: game over ends the coroutine, a WAIT UI pauses it without
    /// reading input, and FEVER skips touch reading so that only isClicked drives it.
    /// </summary>
    IEnumerator Move()
    {
        while(true)
        {
            if(csGameController.Inst.gState == csGameController.GAME_STATE.OVER)
                break;
            if(csGameController.Inst.uState == csGameController.UI_STATE.WAIT)
            {
                yield return null;
                continue;
            }
            if(playerSc.uState == csUnit.UNIT_STATE.FEVER)
            {
                // With a start of 100 the form ends when moveX reaches 323, the first value more
                // than 222 past the start.
                if(moveX - goldenKnightStartMoveX > gkDistance)
                {
                    TurnOffGK();
                }
                if(isClicked)
                {
                    isClicked = false;
                    GoldenKnightAttack();
                    Act();
                }
                yield return null;
                continue;
            }
            switch(csGameController.Inst.gState)
            {
                case csGameController.GAME_STATE.TOWN:
                    if(Input.touchCount > 0)
                    {
                        // Each touch that began this frame is tested separately, so two fingers on
                        // the Tap collider give two steps.
                        for(int i = 0; i < Input.touchCount; i++)
                        {
                            Touch t = Input.GetTouch(i);
                            if(t.phase == TouchPhase.Began)
                            {
                                Vector2 vec = UICamera.mainCamera.ScreenToWorldPoint(t.position);
                                Collider2D col = Physics2D.OverlapPoint(vec);
                                if(col && col.tag.Equals(tapStr))
                                {
                                    ForwardPlayer();
                                    spawnSc.PlusRow();
                                }
                            }
                        }
                    }
                    break;
                case csGameController.GAME_STATE.BATTLE:
                    if(Input.touchCount > 0)
                    {
                        for(int i = 0; i < Input.touchCount; i++)
                        {
                            Touch t = Input.GetTouch(i);
                            if(t.phase == TouchPhase.Began)
                            {
                                Vector2 vec = UICamera.mainCamera.ScreenToWorldPoint(t.position);
                                Collider2D col = Physics2D.OverlapPoint(vec);
                                TouchCheck(col);
                            }
                        }
                    }
                    if(isClicked)
                    {
                        csGameController.Inst.ClickNum++;
                        isClicked = false;
                        Act();
                    }
                    break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// ClickNum counts every touch that begins, whether it hits or misses; only a hit on the Tap
    /// collider acts.
    /// </summary>
    private void TouchCheck(Collider2D col)
    {
        csGameController.Inst.ClickNum++;
        if (col && col.tag.Equals(tapStr))
        {
            Act();
        }
    }

    /// <summary>
    /// Codes at the head of the location list are 0 for empty ground, -1 for a chest, -2 to -6 for
    /// golden knight parts 0 to 4 (-4 gives part 2), -100 for a boss, and any other value for an
    /// enemy. Every non-fighting code also steps forward, and every path adds skill time, even an
    /// attack ignored mid-swing.
    /// </summary>
    private void Act()
    {
        if(spawnSc.enemyLocationList[0] == 0)
        {
            RunOnTheBattleGround();
        }
        else if(spawnSc.enemyLocationList[0] == -1)
        {
            //item! 
            OpenChest();
            RunOnTheBattleGround();
        }
        else if(spawnSc.enemyLocationList[0] == -2)
        {
            CallGoldenKnight(0);
            RunOnTheBattleGround();
        }
        else if(spawnSc.enemyLocationList[0] == -3)
        {
            CallGoldenKnight(1);
            RunOnTheBattleGround();
        }
        else if(spawnSc.enemyLocationList[0] == -4)
        {
            CallGoldenKnight(2);
            RunOnTheBattleGround();
        }
        else if(spawnSc.enemyLocationList[0] == -5)
        {
            CallGoldenKnight(3);
            RunOnTheBattleGround();
        }
        else if(spawnSc.enemyLocationList[0] == -6)
        {
            CallGoldenKnight(4);
            RunOnTheBattleGround();
        }
        else if(spawnSc.enemyLocationList[0] == -100)
        {
            BossTrigger();
        }
        else
        {
            AttackTrigger();
        }
        gaugeSc.PlusSkillTime();
        
    }
    #region Golden Knight
    /// <summary>
    /// Assumes feverList[0] is the part object for this tile. It is told to Collect and removed,
    /// and then completion is checked.
    /// </summary>
    private void CallGoldenKnight(int i)
    {
        if (goldenKnightParts[i].color != Color.white)
        {
            goldenKnightParts[i].color = Color.white;
        }
        if (!isCollectGoldenKnightParts[i])
        {
            isCollectGoldenKnightParts[i] = true;
        }
        spawnSc.feverList[0].SendMessage(collectMethod, SendMessageOptions.DontRequireReceiver);
        spawnSc.feverList.Remove(spawnSc.feverList[0]);

        CheckGoldenKnight();

    }
    /// <summary>
    /// Skipped during FEVER so that parts taken then don't restart it. The form starts only when
    /// all five flags are set, and it saves moveX as the distance origin.
    /// </summary>
    private void CheckGoldenKnight()
    {
        if(playerSc.uState == csUnit.UNIT_STATE.FEVER)
            return;
        int num = 0;
        for (int i = 0; i < isCollectGoldenKnightParts.Length; i++)
        {
            if (isCollectGoldenKnightParts[i])
            {
                num++;
            }
        }
        if (num == isCollectGoldenKnightParts.Length)
        {
            playerSc.uState = csUnit.UNIT_STATE.FEVER;
            playerSc.aura.SetActive(true);
            goldenKnightStartMoveX = moveX;
            for (int i = spawnSc.enemyList.size - 1; i >= 0; i--)
            {
                // Entering the form clears every spawned enemy with a huge skill hit, back to
                // front, as DeathCheck takes each one off the list.
                spawnSc.enemyList[i].SkillDamage(99999999);
                spawnSc.enemyList[i].DeathCheck();
            }
        }
    }
    /// <summary>
    /// Looks one tile ahead: a positive code there means an enemy, so the head enemy is marked dead
    /// and removed without damage, while a boss code ends the form. Runs before Act in the same
    /// click.
    /// </summary>
    private void GoldenKnightAttack()
    {
        if(spawnSc.enemyLocationList[1] > 0)
        {
            spawnSc.enemyList[0].uState = csUnit.UNIT_STATE.DEATH;
            spawnSc.enemyList[0].DeathCheck();
        }
        else if(spawnSc.enemyLocationList[1] == -100)
        {
            TurnOffGK();
        }
    }
    
    /// <summary>
    /// Resets the player to IDLE and darkens and clears every part, so five new parts are needed to
    /// return to the form.
    /// </summary>
    private void TurnOffGK()
    {
        playerSc.aura.SetActive(false);
        playerSc.uState = csUnit.UNIT_STATE.IDLE;
        for (int i = 0; i < isCollectGoldenKnightParts.Length; i++)
        {
            goldenKnightParts[i].color = Color.black;
            isCollectGoldenKnightParts[i] = false;
        }
    }


    #endregion
    #region Attack Trigger
    /// <summary>
    /// The chest leaves chestList whether or not a key is held; UseKey decides whether it opens.
    /// </summary>
    private void OpenChest()
    {
        Transform chest = spawnSc.chestList[0];
        spawnSc.chestList.Remove(spawnSc.chestList[0]);
        csGameController.Inst.itemSc.UseKey(chest);

    }
    /// <summary>
    /// Both checks read moveX before the step. At moveX 60, ground and light both spawn because 60
    /// is a multiple of 3 and of 20, and then the player moves to 61.
    /// </summary>
    private void RunOnTheBattleGround()
    {
        if(moveX % 3 == 0)
        {
            spawnSc.SpawnGround();
        }
        if(moveX % 20 == 0)
        {
            spawnSc.SpawnLight();
        }
        ForwardPlayer();
        spawnSc.RemoveLocation();
    }
    
    /// <summary>
    /// The ATTACK guard drops taps while a swing is under way. The player lunges to local x 0.4 and
    /// the enemy to -0.4, and OnAttack runs when the player's tween ends.
    /// </summary>
    private void AttackTrigger()
    {
        if(playerSc.uState == csUnit.UNIT_STATE.ATTACK)return;
        playerSc.uState = csUnit.UNIT_STATE.ATTACK;
        LeanTween.moveLocalX(playerSc.rootGo, GetPlayerAttackLine(), atkTime).setEase(atkEase).setOnComplete(OnAttack);
        LeanTween.rotateLocal(playerSc.rootGo, Vector3.back * 15, atkTime).setEase(atkEase);
        LeanTween.moveLocalX(spawnSc.enemyList[0].rootGo, GetEnemyAttackLine(), atkTime).setEase(atkEase);
    }
    /// <summary>
    /// Unlike AttackTrigger, the boss only settles to local x 0, the player does not tilt, and
    /// OnBossAttack follows.
    /// </summary>
    private void BossTrigger()
    {
        if(playerSc.uState == csUnit.UNIT_STATE.ATTACK)return;
        playerSc.uState = csUnit.UNIT_STATE.ATTACK;
        LeanTween.moveLocalX(playerSc.rootGo, GetPlayerAttackLine(), atkTime).setEase(atkEase).setOnComplete(OnBossAttack);
        LeanTween.moveLocalX(spawnSc.enemyList[0].rootGo, 0, atkTime).setEase(atkEase);
    }
    /// <summary>
    /// Fires only when the gauge is at least 1. It hits every non-null enemy, then resets the gauge
    /// and clears the dead.
    /// </summary>
    private void SkillTrigger()
    {
        if(gaugeSc.SkillTime >= 1)
        {
            for(int i = 0; i < spawnSc.enemyList.size; i++)
            {
                if(spawnSc.enemyList[i] != null)
                    skillSc.SkillAttack(spawnSc.enemyList[i]);
            }
            csGameController.Inst.PlaySound(2);
            LeanTween.moveY(camGo, 1, backTime).setEase(LeanTweenType.easeShake);
            gaugeSc.SkillGuageInit();
            DeathCheck();
        }
    }
    /// <summary>
    /// Deals the same hit as SkillTrigger but with no gauge condition and no gauge reset.
    /// </summary>
    public void ActivateSkill()
    {
        for(int i = 0; i < spawnSc.enemyList.size; i++)
        {
            if(spawnSc.enemyList[i] != null)
                skillSc.SkillAttack(spawnSc.enemyList[i]);
        }
        csGameController.Inst.PlaySound(2);
        LeanTween.moveY(camGo, 1, backTime).setEase(LeanTweenType.easeShake);
        DeathCheck();
    }
    #endregion
    #region Move
    private void ForwardPlayer()
    {
        MoveX++;
        // Cancelling the running tween lets quick taps retarget chGo to the new absolute x instead
        // of stacking moves.
        LeanTween.cancel(playerSc.chGo);
        LeanTween.moveX(playerSc.chGo, moveX, runTime);

        csGameController.Inst.PlaySound(10);
    }

    private void BackwardPlayer()
    {
        MoveX--;

        LeanTween.cancel(playerSc.chGo);
        LeanTween.moveX(playerSc.chGo, moveX, runTime);
    }
    #endregion
    #region Attack
    /// <summary>
    /// Player and enemy each hit the other, both return to their marks, and OnOwnMark follows the
    /// player's return. Any exception stops the remaining steps and is shown in an Android message
    /// only in debug builds.
    /// </summary>
    void OnAttack()
    {
        try
        {
            csGameController.Inst.PlaySound(3);
            if(spawnSc.enemyList[0])
            {
                playerSc.Attack(spawnSc.enemyList[0]);
                spawnSc.enemyList[0].Attack(playerSc);
                LeanTween.moveLocalX(spawnSc.enemyList[0].rootGo, 0, backTime).setEase(atkEase);
            }
            SkillTrigger();
            LeanTween.moveLocalX(playerSc.rootGo, 0, backTime).setEase(atkEase).setOnComplete(OnOwnMark);
            LeanTween.rotateLocal(playerSc.rootGo, Vector3.zero, atkTime).setEase(atkEase);
            LeanTween.moveY(camGo, 1, backTime).setEase(LeanTweenType.easeShake);
        }
        catch(System.Exception e)
        {
            if(Debug.isDebugBuild)
            {
                AndroidMessage.Create("OnAttack", e.ToString());
            }
        }
    }

    void OnBossAttack()
    {
        try
        {
            csGameController.Inst.PlaySound(3);
            if(spawnSc.enemyList[0])
            {
                playerSc.Attack(spawnSc.enemyList[0]);
                spawnSc.enemyList[0].Attack(playerSc);
                LeanTween.moveLocalX(spawnSc.enemyList[0].rootGo, 0.25f, backTime).setEase(atkEase);
            }
            SkillTrigger();
            LeanTween.moveLocalX(playerSc.rootGo, 0, backTime).setEase(atkEase).setOnComplete(OnOwnMark);
            LeanTween.moveY(camGo, 1, backTime).setEase(LeanTweenType.easeShake);
        }
        catch(System.Exception e)
        {
            if(Debug.isDebugBuild)
            {
                AndroidMessage.Create("OnAttack", e.ToString());
            }
        }
    }

    /// <summary>
    /// The index advances only past IDLE units. A DEATH unit goes to its own DeathCheck and the
    /// same index is read again, so the loop ends only if that call takes the unit off enemyList
    /// and every other unit is IDLE.
    /// </summary>
    private void DeathCheck()
    {
        int i = 0;
        while(i < spawnSc.enemyList.size)
        {
            if(spawnSc.enemyList[i].uState == csUnit.UNIT_STATE.DEATH)
            {
                spawnSc.enemyList[i].DeathCheck();
            }
            else if(spawnSc.enemyList[i].uState == csUnit.UNIT_STATE.IDLE)
            {
                i++;
            }
        }
    }
    /// <summary>
    /// Clears the dead, then lifts the ATTACK state 0.01 s later through Invoke by name.
    /// </summary>
    void OnOwnMark()
    {
        DeathCheck();
        Invoke("ResetAttack", .01f);
    }

    void ResetAttack()
    {
        playerSc.uState = csUnit.UNIT_STATE.IDLE;
    }
    #endregion

    float GetPlayerAttackLine()
    {
        return 0.4f;
    }
    float GetEnemyAttackLine()
    {
        return -0.4f;
    }
}
