/*
 * Shop tests: each sets gold or gems, clicks a purchase or level-up through Run, then checks saved
 * values, labels and, for refusals, the info message and refusal sound via Refused. Restart writes
 * a level or limit to the save and starts again, so the shop opens from that state.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    void Refused(string message)
    {
        Assert.Equal(message, Label("info"));
        Assert.Contains("[speaker] sfx7", Log);
    }

    [Fact]
    public void HeroLevelUpSpendsGoldByItsFormulaAndRefusesPoorOrMaxedHeroes()
    {
        Start();
        Restart(csWords.LEVEL + 0, 5);
        // Level 5 costs 190 gold and level 6 costs 240: 240 - 190 leaves 50, and the new level
        // shows hp 150, atk 17 and sprite 1.
        Assert.Equal("190 gold", Label("heroCost"));
        Assert.Equal("0", Game.playerSc.chSpr.spriteName);
        Data.gold = 240;
        Run("click csPlayer LevelUpBtn");
        Assert.Equal("50", Label("gold"));
        Assert.Equal(50, Data.GetInt(csWords.GOLD));
        Assert.Equal(6, Data.GetInt(csWords.LEVEL + 0));
        Assert.Equal("[FFFF00]lv[-] : 6", Label("heroLevel"));
        Assert.Equal("[FFFF00]hp[-] : 150", Label("heroHp"));
        Assert.Equal("[FFFF00]atk[-] : 17", Label("heroAtk"));
        Assert.Equal("240 gold", Label("heroCost"));
        Assert.Equal("1", Game.playerSc.chSpr.spriteName);

        Run("click csPlayer LevelUpBtn");
        Refused("Not enough gold");
        Assert.Equal(50, (int)Data.gold);
        // Level 150 is the cap: even with a million gold the button refuses with max level.
        Restart(csWords.LEVEL + 0, 150);
        Data.gold = 1000000;
        Run("click csPlayer LevelUpBtn");
        Refused("max level");
    }

    [Fact]
    public void SkillLevelUpRaisesItsPowerAndRefusesWithoutGold()
    {
        Start();
        Assert.Equal("[FFFF00]power[-] : 20", Label("skillPower"));
        Data.gold = 60;
        // The first skill level costs 50 (60 leaves 10) and doubles power from 20 to 40; the next
        // costs 95, more than the 10 left.
        Run("click csSkillManager LevelUpBtn");
        Assert.Equal(10, Data.GetInt(csWords.GOLD));
        Assert.Equal("[FFFF00]power[-] : 40", Label("skillPower"));
        Assert.Equal("95 gold", Label("skillCost"));
        Run("click csSkillManager LevelUpBtn");
        Refused("Not enough gold");
        Assert.Equal(2, Data.GetInt(csWords.SKILL_LEVEL + 0));
    }

    [Fact]
    public void HelpersAreHiredAndLevelledForGemsWithinTheirLimits()
    {
        Start();
        Data.gem = 100;
        Run("click csNPCManager NPCSelect 1");
        Assert.Equal("HIRE", Label("helperButton"));
        Assert.Equal("50 gem", Label("helperCost"));
        Assert.False(GameObject.Find("helper1").activeSelf);
        // Helper 1 has a single level: hiring it for 50 gems shows it at atk 9 and its cost as
        // max, and a further click spends nothing and plays sfx7.
        Run("click csNPCManager NPCLevelup 1");
        Assert.Equal(50, Data.GetInt(csWords.GEM));
        Assert.True(GameObject.Find("helper1").activeSelf);
        Assert.Equal("[FFFF00]atk[-] : 9", Label("helperAtk"));
        Assert.Equal("max", Label("helperCost"));
        Run("click csNPCManager NPCLevelup 1");
        Assert.Equal(50, Data.GetInt(csWords.GEM));
        Assert.Contains("[speaker] sfx7", Log);

        // Helper 0 begins at level 1: 10 gems take it to level 2 at 0.667 clicks per second, and
        // the next level costs 20.
        Run("click csNPCManager NPCLevelup 0");
        Assert.Equal(40, Data.GetInt(csWords.GEM));
        Assert.Equal(2, Data.GetInt(csWords.NPC_LEVEL + 0));
        Assert.Equal("[FFFF00]cps[-] : 0.667", Label("helperRate"));
        Assert.Equal("20 gem", Label("helperCost"));
        Data.gem = 5;
        Run("click csNPCManager NPCLevelup 0");
        Refused("Not enough gem");
        Assert.Equal(2, Data.GetInt(csWords.NPC_LEVEL + 0));
    }

    [Fact]
    public void AngelMaxesOutAtLevelSeven()
    {
        Start();
        Restart(csWords.NPC_LEVEL + 0, 7);
        Data.gem = 10000;
        Assert.Equal("max", Label("helperCost"));
        // At level 7 the cost reads max and a click spends none of the 10000 gems.
        Run("click csNPCManager NPCLevelup 0");
        Assert.Equal(10000, (int)Data.gem);
    }

    [Fact]
    public void ARingIsSelectedLevelledUpToItsLimitAndWorn()
    {
        Start();
        // RING_GET marks a new ring; opening the ring window hides the marker and clears the flag.
        Data.Set(csWords.RING_GET, true);
        Data.Set(csWords.RING_LIMIT + 3, 2);
        Restart(csWords.RING_LIMIT + 1, 3);
        Assert.True(GameObject.Find("ringNew").activeSelf);
        Run("click csRing WindoBtn");
        Assert.False(GameObject.Find("ringNew").activeSelf);
        Assert.False(Data.GetBool(csWords.RING_GET));

        // Ring 2 has no limit saved here, so selecting it leaves the level label empty.
        Run("click csRing Select 2");
        Assert.Equal("", Label("ringLevel"));
        Data.gold = 100;
        // Ring 1, with a limit of 3, costs 10 gold for its first level and shows 30 for the next;
        // once at 3 the extra click refuses with max level.
        Run("click csRing Select 1", "click csRing LevelUpBtn");
        Assert.Equal(90, Data.GetInt(csWords.GOLD));
        Assert.Equal("[FFFF00]lv[-] : 2", Label("ringLevel"));
        Assert.Equal("30 gold", Label("ringCost"));
        Run("click csRing LevelUpBtn", "click csRing LevelUpBtn");
        Refused("max level");
        Assert.Equal(3, Data.GetInt(csWords.RING_LEVEL + 1));
        // Wearing ring 1 at level 3 shows atk 10; raising its limit to 4 and levelling gives 11,
        // and levelling the unworn ring 3 then the hero gives 13.
        Run("click csRing Equip");
        Assert.Equal(1, Data.GetInt(csWords.RING));
        Assert.Equal("[FFFF00]atk[-] : 10", Label("heroAtk"));
        Assert.Equal("ring1", GameObject.Find("ringWorn").GetComponent<UISprite>().spriteName);
        Data.gold = 1000;
        Data.Set(csWords.RING_LIMIT + 1, 4);
        Run("click csRing LevelUpBtn");
        Assert.Equal("[FFFF00]atk[-] : 11", Label("heroAtk"));
        Run("click csRing Select 3", "click csRing LevelUpBtn", "click csPlayer LevelUpBtn");
        Assert.Equal("[FFFF00]atk[-] : 13", Label("heroAtk"));
    }

    [Fact]
    public void ANecklaceIsLevelledAndWornLikeARing()
    {
        Start();
        Data.Set(csWords.NECK_LIMIT + 1, 2);
        Restart(csWords.NECK_LIMIT + 3, 2);
        Data.gold = 100;
        // Necklace 3 levelled once for 10 gold and worn gives hp 110; levelling necklace 1 and
        // then the hero gives 120.
        Run("click csNecklace Select 3", "click csNecklace LevelUpBtn", "click csNecklace Equip");
        Assert.Equal(90, Data.GetInt(csWords.GOLD));
        Assert.Equal(3, Data.GetInt(csWords.NECK));
        Assert.Equal("[FFFF00]hp[-] : 110", Label("heroHp"));
        Data.gold = 1000;
        Run("click csNecklace Select 1", "click csNecklace LevelUpBtn", "click csPlayer LevelUpBtn");
        Assert.Equal("[FFFF00]hp[-] : 120", Label("heroHp"));
        // Gold is zeroed in the save before the restart, so the first level-up of necklace 3 at
        // limit 5 is refused, and with gold it brings hp to 125.
        Data.Set(csWords.GOLD, 0);
        Restart(csWords.NECK_LIMIT + 3, 5);
        Run("click csNecklace LevelUpBtn");
        Refused("Not enough gold");
        Data.gold = 1000;
        Run("click csNecklace LevelUpBtn");
        Assert.Equal("[FFFF00]hp[-] : 125", Label("heroHp"));
    }

    [Fact]
    public void PotionsAreBoughtForGems()
    {
        Start();
        Data.gem = 8;
        // From 8 gems one of each potion leaves 1, which buys no second skill potion.
        Run("click csItemManager BuyHPPotion", "click csItemManager BuySKPotion");
        Assert.Equal(1, Data.GetInt(csWords.GEM));
        Assert.Equal("1", Label("gem"));
        Assert.Equal("1", Label("hpPotions"));
        Assert.Equal("1", Label("skillPotions"));
        Run("click csItemManager BuySKPotion");
        Refused("Not enough gem");
        Assert.Equal("1", Label("skillPotions"));
    }
}
