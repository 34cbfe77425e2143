/*
 * A helper unit that attacks on player taps. SetNPC loads its animation, projectile point and
 * stats, and for ids 1 to 3 it subscribes to the controller's click event. After that, every
 * atkNum-th click fires a pooled projectile carrying damage and a critical flag.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csNPC : csUnit
{
    private const string setDmgStr = "SetDmg";
    private const string setCriStr = "SetCritical";

    private Transform projectilePoint;
    private Animation anim;

    public int npcID;
    public ObscuredInt atkNum;

    protected override void Awake()
    {
        base.Awake();
    }
    protected override void Start()
    {
        base.Start();
    }

    public void SetNPC()
    {
        anim = GetComponent<Animation>();
        projectilePoint = chTf.Find("Body/point");
        statSc.SetNPCStat(npcID);
        if (npcID == 1 || npcID == 2 || npcID == 3)
        {
            csGameController.Inst.addEventListener(csGameController.clickEvent, OnClickIncrease);
        }
    }

    /// <summary>
    /// LCK is compared to a roll from 0 to 100, so it acts as a percent chance. With ATK 30 a
    /// critical deals 45, otherwise 30.
    /// </summary>
    protected override int GetAtk(ref bool critical)
    {
        float rawDmg = statSc.ATK;
        float r = UnityEngine.Random.Range(0f, 100f);
        if (r < statSc.LCK)
        {
            critical = true;
            rawDmg *= 1.5f;
        }
        return Mathf.RoundToInt(rawDmg);
    }

    void OnClickIncrease()
    {
        // csNPCManager gives ids 1 to 3 an atkNum of 9, 10 or 11, so id 1 fires from projectile
        // pool 0 when ClickNum is 9, 18 and so on.
        int projectileID = npcID - 1; //projectile list index
        if (csGameController.Inst.ClickNum % atkNum == 0)
        {
            Transform tf = csObjectPool.Inst.GetProjectile(projectileID);
            tf.position = projectilePoint.position;
            tf.gameObject.SetActive(true);

            bool critical = false;
            int dmg = GetAtk(ref critical);

            anim.Play();
            tf.SendMessage(setDmgStr, dmg, SendMessageOptions.DontRequireReceiver);
            tf.SendMessage(setCriStr, critical, SendMessageOptions.DontRequireReceiver);
        }
    }
}
