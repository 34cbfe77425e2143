/*
 * Tracks the player's HP potions, skill potions and keys, sells potions for gems, spends them in
 * play, and turns opened chests into random rewards. Each count change goes through a helper that
 * also rewrites the matching UILabel, so the number on screen follows the field. UseKey hides a
 * chest and calls DropItem at its position, which shows a pooled coin with a reward sprite and
 * credits a potion or, through AddItem, a ring or necklace level that SaveProgress later writes to
 * csData.
 */
using UnityEngine;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public class csItemManager : MonoBehaviour
{
    private const int hpPotion = 6;
    private const int skPotion = 46;
    private const int jaru = 47;
    private const string setSpriteStr = "SetSprite";

    //ui
    public UILabel hpPotionQLbl;
    public UILabel skPotionQLbl;
    public UILabel keyQLbl;

    //Variables
    private ObscuredInt casheRingID = -1;
    private ObscuredInt casheNeckID = -1;
	private ObscuredInt numOfHPPotion ;
	private ObscuredInt numOfSKPotion ;
    private ObscuredInt numOfKey ;

    //references
    private csPlayer playerSc;
    private csRing ringSc;
    private csNecklace neckSc;


    /// <summary>
    /// Later methods use these three references without null checks, so a csPlayer, csRing and
    /// csNecklace must exist in the scene when Awake runs.
    /// </summary>
    void Awake()
    {
        playerSc = FindObjectOfType<csPlayer>();
        ringSc = FindObjectOfType<csRing>();
        neckSc = FindObjectOfType<csNecklace>();
    }

    /// <summary>
    /// Buying costs 4 gems. With 3 gems the check fails and nothing changes. With 10 gems the total
    /// drops to 6, is saved under csWords.GEM and shown, and then one potion is added.
    /// </summary>
    public void BuyHPPotion()
    {
        int cost = 4;
        if (cost > csData.Inst.gem)
        {
            csGameController.Inst.ShowInfoMessege("Not enough gem");
            csGameController.Inst.PlaySound(7);
            return;
        }
        csData.Inst.gem -= cost;
        csData.Inst.Set(csWords.GEM, csData.Inst.gem);
        csGameController.Inst.GemUpdate();
        AddHPpotion(1);
    }
   
    public void BuySKPotion()
    {
        int cost = 3;
        if (cost > csData.Inst.gem)
        {
            csGameController.Inst.ShowInfoMessege("Not enough gem");
            csGameController.Inst.PlaySound(7);
            return;
        }
        csData.Inst.gem -= cost;
        csData.Inst.Set(csWords.GEM,csData.Inst.gem);
        csGameController.Inst.GemUpdate();
        AddSKpotion(1);
    }


    /// <summary>
    /// Does nothing after game over and only plays a sound when no potion is left. Otherwise a
    /// pooled particle is parented to the character so it follows the player, one potion is spent,
    /// and the player heals.
    /// </summary>
    public void UsePotion()
    {
        if (csGameController.Inst.gState == csGameController.GAME_STATE.OVER) return;
        if (numOfHPPotion <= 0)
        {
            csGameController.Inst.PlaySound(7);
            return;
        }
        Transform tf = csObjectPool.Inst.GetParticle(1);
        tf.parent = playerSc.chTf;
        tf.localPosition = Vector3.zero;
        tf.gameObject.SetActive(true);
        csGameController.Inst.PlaySound(9);
        AddHPpotion(-1);
        playerSc.HealPotion();
        csAnalytics.Inst.AddPotionNum();
    }
    public void UseSkill()
    {
        if (csGameController.Inst.gState == csGameController.GAME_STATE.OVER) return;
        if (numOfSKPotion <= 0)
        {
            csGameController.Inst.PlaySound(7);
            return;
        }
        AddSKpotion(-1);
        csGameController.Inst.moveSc.ActivateSkill();
    }

    public void AddKey()
    {
        numOfKey++;
        keyQLbl.text = numOfKey.ToString();
    }

    /// <summary>
    /// Receives the chest transform from the battle code. With no key it returns silently and
    /// leaves the chest visible; otherwise it hides the chest, spends a key and drops a reward
    /// where the chest stood.
    /// </summary>
    public void UseKey(Transform tf)
    {
        if (numOfKey <= 0) return;
        csGameController.Inst.PlaySound(6);
        GameObject go = tf.gameObject;
        go.SetActive(false);
        numOfKey--;
        keyQLbl.text = numOfKey.ToString();
        DropItem(tf.position);
    }
    /// <summary>
    /// One roll in [0,1] picks the reward: below 0.25 (25%) a ring or necklace level, 0.25 to 0.45
    /// (20%) a skill potion, and the rest (55%) an HP potion. A roll of 0.3 gives a skill potion.
    /// </summary>
    public void DropItem(Vector3 pos)
    {
        Transform tf = csObjectPool.Inst.GetCoin();
        tf.position = pos;
        tf.gameObject.SetActive(true);
        float rand = Random.Range(0f, 1f);
        if (rand < 0.25f)
        {
            tf.SendMessage(setSpriteStr, jaru, SendMessageOptions.DontRequireReceiver);
            AddItem();
        }
        else if (rand < 0.45f)
        {
            tf.SendMessage(setSpriteStr, skPotion, SendMessageOptions.DontRequireReceiver);
            AddSKpotion(1);
        }
        else
        {
            tf.SendMessage(setSpriteStr, hpPotion, SendMessageOptions.DontRequireReceiver);
            AddHPpotion(1);
        }
    }


    private void AddHPpotion(int num)
    {
        numOfHPPotion += num;
        hpPotionQLbl.text = numOfHPPotion.ToString();
    }
    private void AddSKpotion(int num)
    {
        numOfSKPotion += num;
        skPotionQLbl.text = numOfSKPotion.ToString();
    }

    /// <summary>
    /// The integer overload of Random.Range excludes its upper bound, so the first roll is 0 or 1,
    /// giving ring or necklace at even odds. A second roll then raises slot 0 below 0.45, slot 1
    /// below 0.78, and slot 2 otherwise.
    /// </summary>
    private void AddItem()
    {
        int rand = UnityEngine.Random.Range(0, 2);
        switch(rand)
        {
            case 0:
                //ring
                csData.Inst.isRing = true;
		        float jaruRand = UnityEngine.Random.Range(0f, 1f);
                if(jaruRand < 0.45f)
                {
                    ringSc.ringLvls[0]++;
                }
		        else if(jaruRand < 0.78f)
                {
                    ringSc.ringLvls[1]++;
                }
                else 
                {
                    ringSc.ringLvls[2]++;
                }
                break;
            case 1:
                 //neck
                 csData.Inst.isNeck = true;
		         jaruRand = UnityEngine.Random.Range(0f, 1f);
                 if(jaruRand < 0.45f)
                 {
                     neckSc.neckLvls[0]++;
                 }
                 else if(jaruRand < 0.78f)
                 {
                     neckSc.neckLvls[1]++;
                 }
                 else
                 {
                     neckSc.neckLvls[2]++;
                 }
                 break;
        }
    }

    /// <summary>
    /// Keys join the prefix with 1 to 5, so RING_LIMIT + 1 stores ringLvls[0]; both level arrays
    /// need at least five entries.
    /// </summary>
    public void SaveProgress()
    {
        for(int i = 1; i <= 5; i++)
        {
            csData.Inst.Set(csWords.RING_LIMIT + i, ringSc.ringLvls[i - 1]);
            csData.Inst.Set(csWords.NECK_LIMIT + i, neckSc.neckLvls[i - 1]);
        }
    }

    /// <summary>
    /// Each case returns a base plus step times i for i from 0 to lvl-1. Case 1 at lvl 3 gives 10 +
    /// 0 + 20 + 40 = 70, and lvl 0 or less returns the base alone.
    /// </summary>
    private int NeckCost(int lvl)
    {
        switch(casheNeckID)
        {
            case 1:
                int total = 10;
                for(int i = 0; i < lvl; i++)
                {
                    total += (i * 20);
                }
                return total;
            case 2:
                total = 5;
                for(int i = 0; i < lvl; i++)
                {
                    total += (i * 23);
                }
                return total;
            case 3:
                total = 10;
                for(int i = 0; i < lvl; i++)
                {
                    total += (i * 10);
                }
                return total;
            default:
                return 0;
        }
    }
}
