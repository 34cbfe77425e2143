/*
 * Runs the NPC helper window. Start activates each NPC whose unlock flag is saved and shows NPC
 * 0's stats. NPCSelect and NPCLevelup take the NPC id from the clicked object's name and read its
 * saved level. NPCLevelup then charges gems, saves the new level, and either unlocks and activates
 * the NPC or refreshes its stats. NPC 0 is capped at level 7 with values from csInfo, while NPCs 1
 * to 3 are capped at the player's level and cost 50 gems to hire and 25 per level after that.
 */
using UnityEngine;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public class csNPCManager : MonoBehaviour
{
    public csNPC[] npcs;

    public UILabel lvlLbl;
    public UILabel hpLbl;
    public UILabel atkLbl;
    public UILabel gdLbl;
    public UILabel btnLbl;
    public UILabel explainLbl;

    void Start()
    {
        for (int i = 0; i < npcs.Length; i++)
        {
            if (csData.Inst.GetBool(csWords.NPC_UNLOCK + i))
            {
                NPCActivate(i);
            }
        }
        NPCWindow();
    }

    /// <summary>
    /// Fills chTf and statSc before SetNPC, which uses both. npcID becomes the array index, so npcs
    /// must be ordered by id. Ids other than 1 to 3 get an atkNum of 0.
    /// </summary>
    private void NPCActivate(int id)
    {
        int num = 0;
        if (id == 1)
        {
            num = 9;
        }
        else if (id == 2)
        {
            num = 10;
        }
        else if (id == 3)
        {
            num = 11;
        }
        npcs[id].chTf = npcs[id].transform;
        npcs[id].statSc = npcs[id].GetComponent<csStat>();
        npcs[id].npcID = id;
        npcs[id].atkNum = num;
        npcs[id].SetNPC();
        npcs[id].gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows NPC 0 only. The label shows the reciprocal of the gap value as taps per second, so a
    /// gap of 0.5 shows "2.000".
    /// </summary>
    private void NPCWindow()
    {
        int id = 0;
        int lvl = csData.Inst.GetInt(csWords.NPC_LEVEL + id);
        bool isMax = false;
        if (lvl >= 7)
            isMax = true;
        lvlLbl.text = "[FFFF00]lv[-] : " + lvl.ToString();

        float tmp = csInfo.Inst.GetAngelGapValue(lvl);
        tmp = 1 / tmp;
        hpLbl.text = "[FFFF00]cps[-] : " + tmp.ToString("n3");
        atkLbl.text = string.Empty;
        explainLbl.text = tmp.ToString("n3") + " tap per sec";
        int gem = csInfo.Inst.GetAngelLevelupValue(lvl);
        gdLbl.text = isMax ? "max" : gem.ToString() + " gem";
    }

    #region Public
    public void NPCSelect(GameObject go)
    {
        // int.Parse throws on any name that is not a plain integer. Ids outside 0 to 3 leave the
        // stat labels as they were and show int.MaxValue as the cost.
        int num = int.Parse(go.name);

        int lvl = csData.Inst.GetInt(csWords.NPC_LEVEL + num);

        bool isMax = false;
        lvlLbl.text = "[FFFF00]lv[-] : " + lvl.ToString();
        int gem = int.MaxValue;


        float tmp = -1;
        if (num == 0)
        {
            if (lvl >= 7)
            {
                isMax = true;
            }
            tmp = csInfo.Inst.GetAngelGapValue(lvl);
            tmp = 1 / tmp;
            hpLbl.text = "[FFFF00]cps[-] : " + tmp.ToString("n3");
            atkLbl.text = string.Empty;
            explainLbl.text = tmp.ToString("n3") + " tap per sec";
            gem = csInfo.Inst.GetAngelLevelupValue(lvl);
        }
        else if (num == 1 || num == 2 || num == 3)
        {
            // For example, at player level 5 an NPC at level 5 shows "max".
            if (lvl >= csGameController.Inst.playerSc.statSc.LEVEL)
                isMax = true;
            if (num == 1)
                tmp = 9;
            else if (num == 2)
                tmp = 10;
            else if (num == 3)
                tmp = 11;
            // 1/9 shows "0.111 act per tap", one act every 9 taps, matching the atkNum that
            // NPCActivate gives NPC 1.
            tmp = 1 / tmp;
            hpLbl.text = "[FFFF00]apt[-] : " + tmp.ToString("n3");
            atkLbl.text = "[FFFF00]atk[-] : " + (lvl * 9).ToString();
            explainLbl.text = tmp.ToString("n3") + " act per tap";
            gem = lvl == 0 ? 50 : 25;
        }

        gdLbl.text = isMax ? "max" : gem.ToString() + " gem";
        btnLbl.text = lvl == 0 ? "HIRE" : "Level up";
    }

    /// <summary>
    /// The cap check runs before the cost check. For ids outside 0 to 3 the cost stays
    /// int.MaxValue, so the gem check always refuses. Gems are taken and saved before the level
    /// rises.
    /// </summary>
    public void NPCLevelup(GameObject go)
    {
        int num = int.Parse(go.name);
        int lvl = csData.Inst.GetInt(csWords.NPC_LEVEL + num);

        int gem = int.MaxValue;

        bool isMax = false;
        if (num == 0)
        {
            // angel
            if (lvl >= 7)
            {
                csGameController.Inst.PlaySound(7);
                return;
            }
            gem = csInfo.Inst.GetAngelLevelupValue(lvl);
        }
        else if (num == 1 || num == 2 || num == 3)
        {
            if (lvl >= csGameController.Inst.playerSc.statSc.LEVEL)
            {
                csGameController.Inst.PlaySound(7);
                return;
            }
            gem = lvl == 0 ? 50 : 25;
        }

        if (gem > csData.Inst.gem)
        {
            csGameController.Inst.ShowInfoMessege("Not enough gem");
            csGameController.Inst.PlaySound(7);
            return;
        }

        csData.Inst.gem -= gem;
        csData.Inst.Set(csWords.GEM, csData.Inst.gem);
        csGameController.Inst.GemUpdate();
        lvl += 1;

        csData.Inst.Set(csWords.NPC_LEVEL + num, lvl);
        lvlLbl.text = "[FFFF00]lv[-] : " + lvl.ToString();


        // Labels are rebuilt for the new level, so the cost shown is for the next step: hiring NPC
        // 1 pays 50, and then 25 appears.
        float tmp = -1;
        if (num == 0)
        {
            // angel
            if (lvl >= 7)
            {
                isMax = true;
            }
            tmp = csInfo.Inst.GetAngelGapValue(lvl);
            tmp = 1 / tmp;
            hpLbl.text = "[FFFF00]cps[-] : " + tmp.ToString("n3");
            atkLbl.text = string.Empty;
            explainLbl.text = tmp.ToString("n3") + " tap per sec";
            gem = csInfo.Inst.GetAngelLevelupValue(lvl);
        }
        else if (num == 1 || num == 2 || num == 3)
        {
            if (lvl >= csGameController.Inst.playerSc.statSc.LEVEL)
                isMax = true;
            if (num == 1)
                tmp = 9;
            else if (num == 2)
                tmp = 10;
            else if (num == 3)
                tmp = 11;
            tmp = 1 / tmp;
            hpLbl.text = "[FFFF00]apt[-] : " + tmp.ToString("n3");
            atkLbl.text = "[FFFF00]atk[-] : " + (lvl * 9).ToString();
            explainLbl.text = tmp.ToString("n3") + " act per tap";
            gem = lvl == 0 ? 50 : 25;
        }

        btnLbl.text = lvl == 0 ? "HIRE" : "Level up";
        gdLbl.text = isMax ? "max" : gem.ToString() + " gem";
        // The first purchase saves the unlock flag and activates the NPC; later purchases
        // recompute its stats.
        if (csData.Inst.GetBool(csWords.NPC_UNLOCK + num) == false)
        {
            csData.Inst.Set(csWords.NPC_UNLOCK + num, true);
            NPCActivate(num);
            npcs[num].chGo.SetActive(true);
        }
        else
        {
            npcs[num].statSc.SetNPCStat(num);
        }
    }

    /// <summary>
    /// Starts at index 1, so NPC 0 adds nothing, and only unlocked NPCs count.
    /// </summary>
    public int GetNpcTotalAtk()
    {
        int total = 0;
        for (int i = 1; i < npcs.Length; i++)
        {
            if (csData.Inst.GetBool(csWords.NPC_UNLOCK + i))
            {
                total += npcs[i].statSc.ATK;
            }
        }
        return total;
    }
    #endregion
}
