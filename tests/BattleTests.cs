/*
 * Battle scenarios played end to end through the GameTest helpers: each test starts a fresh game,
 * walks into battle with ToBattle, places enemies with Enemy or chests with Chest, drives input
 * through Run and then checks hit points, labels, pooled objects and the console log. Random
 * outcomes such as drops and chest loot are pinned by Roll, which reseeds Random, so it must be
 * called just before the step that draws.
 */
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    [Fact]
    public void AHiredHelperShootsEveryNinthClickAndHitsTheFrontEnemy()
    {
        Start();
        Data.gem = 50;
        Run("click csNPCManager NPCLevelup 1");
        ToBattle();
        csEnemy enemy = Enemy();
        int hp = enemy.statSc.CHP;
        // Assigning ClickNum is what fires the hired helper: at 8 the projectile pool is still
        // empty, and setting 9 puts a shot in it.
        Game.ClickNum = 8;
        Assert.Null(csObjectPool.Inst.projectileList[0].pooledObjects.size > 0 ? "shot" : null);
        Game.ClickNum = 9;
        Transform shot = csObjectPool.Inst.projectileList[0].pooledObjects[0];
        float x = shot.position.x;
        Run("wait 0.1");
        Assert.True(shot.position.x > x);
        Run("wait 0.3");
        Assert.False(shot.gameObject.activeSelf);
        // Nine damage matches the atk 9 that the shop shows for helper 1 once it is hired.
        Assert.Equal(hp - 9, (int)enemy.statSc.CHP);
        Assert.Contains("[speaker] sfx11", Log);
    }

    [Fact]
    public void TheAngelClicksByItsLevelsGap()
    {
        Start();
        ToBattle();
        // The angel's next click falls between 1.9 and 2.1 seconds after entering battle, so the
        // 0.2 second window holds exactly one.
        int clicks = Game.ClickNum;
        Run("wait 1.9");
        Assert.Equal(clicks, Game.ClickNum);
        Run("wait 0.2");
        Assert.Equal(clicks + 1, Game.ClickNum);
    }

    [Fact]
    public void TapsRunOnEmptyGroundAndExchangeBlowsWithAnEnemy()
    {
        Start();
        ToBattle();
        csEnemy enemy = Enemy();
        enemy.statSc.LCK = Game.playerSc.statSc.LCK = 0;
        Assert.Equal("21m", Label("distance"));
        // The enemy starts one slot ahead of the front, so the first tap still advances a metre
        // and brings it to slot 0.
        Run("tap");
        Assert.Equal("22m", Label("distance"));
        Assert.Equal((int)enemy.chTf.position.x, Road.enemyLocationList[0]);
        // The second tap stays at 22m and trades blows: enemy 35 to 25, hero 100 to 96, so the bar
        // shows 96/100 = 0.96 and the gauge holds 0.15.
        Run("tap");
        Assert.Equal("22m", Label("distance"));
        Assert.Equal(35 - 10, (int)enemy.statSc.CHP);
        Assert.Equal(100 - (5 - 1), (int)Game.playerSc.statSc.CHP);
        Assert.Equal(0.96f, Game.playerSc.hpBar.fillAmount);
        Assert.Contains(Host.Seen(), l => l.name == "hit" && l.text == "10");
        Assert.Equal(0.15f, Game.moveSc.GetComponent<csGaugeManager>().SkillTime, 3);
    }

    [Fact]
    public void AFullGaugeFiresTheSkillOnEveryEnemy()
    {
        Start();
        ToBattle();
        csEnemy far = Enemy(), near = Enemy();
        var gauge = Game.moveSc.GetComponent<csGaugeManager>();
        // Eighteen increments plus the taps fill the gauge; firing it resets SkillTime to 0 and
        // deals 20 to both enemies, while only the near one also takes the tap's 10.
        for (int i = 0; i < 18; i++) gauge.PlusSkillTime();
        Run("tap", "tap");
        Assert.Equal(0f, gauge.SkillTime);
        Assert.Equal(35 - 10 - 20, (int)near.statSc.CHP);
        Assert.Equal(35 - 20, (int)far.statSc.CHP);
    }

    [Fact]
    public void AKilledEnemyDropsAGemAKeyOrGoldAndScores()
    {
        Start();
        ToBattle();
        // The thresholds split one roll: below 0.01 drops a gem, 0.01 up to 0.058 a key, anything
        // higher 15 gold, and the three kills score 3.
        Kill(Enemy(), r => r < 0.01f);
        Assert.Equal("1", Label("gem"));
        Kill(Enemy(), r => r >= 0.01f && r < 0.058f);
        Assert.Equal("1", Label("keys"));
        Kill(Enemy(), r => r >= 0.058f);
        Assert.Equal("15", Label("gold"));
        Assert.Equal("3", Label("score"));
        Assert.Equal(0, Road.enemyLocationList[1]);
    }

    static void Kill(csEnemy enemy, System.Func<float, bool> roll)
    {
        // 1000 is far above the 35 hp seen here; Roll comes after the damage and before
        // DeathCheck, so the drop is drawn from the seeded state.
        enemy.SkillDamage(1000);
        Roll(roll);
        enemy.DeathCheck();
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void AChestOpensWithAKeyAndGivesLoot()
    {
        Start();
        ToBattle();
        Transform chest = Chest();
        Run("tap");
        Assert.True(chest.gameObject.activeSelf);
        Assert.Equal(0, Road.chestList.size);

        Game.DropKey(Vector3.zero);
        chest = Chest();
        // A roll under 0.25 gives a ring or a necklace, and one of 0.45 or above gives a health
        // potion; the first opening spends the dropped key.
        Roll(r => r < 0.25f);
        Run("tap");
        Assert.False(chest.gameObject.activeSelf);
        Assert.Equal("0", Label("keys"));
        Assert.True(Data.isRing || Data.isNeck);
        Game.DropKey(Vector3.zero);
        Chest();
        Roll(r => r >= 0.45f);
        Run("tap");
        Assert.Equal("1", Label("hpPotions"));
    }

    static Transform Chest()
    {
        Transform chest = new GameObject("chest").transform;
        Road.chestList.Add(chest);
        // Slot value -1 is the chest marker in enemyLocationList, as -100 marks a boss and -2
        // downward mark golden knight parts in these tests.
        Road.enemyLocationList[0] = -1;
        return chest;
    }

    [Fact]
    public void FiveGoldenKnightPartsClearEveryEnemyUntilTheFeverEnds()
    {
        Start();
        ToBattle();
        Enemy(); Enemy(); Enemy();
        for (int i = 0; i < 5; i++)
        {
            Road.enemyLocationList[i] = -2 - i;
            Road.feverList.Add(new GameObject("part").transform);
        }
        // Four taps collect parts 0 to 3, lighting them white while part 4 stays black; the fifth
        // tap starts the fever.
        Run("tap 4");
        Assert.Equal(Color.white, Game.moveSc.goldenKnightParts[3].color);
        Assert.Equal(Color.black, Game.moveSc.goldenKnightParts[4].color);
        int enemies = Road.enemyList.size;
        Assert.True(enemies >= 3);
        Run("tap");
        Assert.Equal(csUnit.UNIT_STATE.FEVER, Game.playerSc.uState);
        Assert.True(Game.playerSc.aura.activeSelf);
        // The fever clears every enemy on the road, so the score equals the count taken just
        // before it.
        Assert.Equal(enemies.ToString(), Label("score"));
        int start = Game.moveSc.MoveX;
        Run("wait 9");
        Assert.Equal(csUnit.UNIT_STATE.IDLE, Game.playerSc.uState);
        Assert.False(Game.playerSc.aura.activeSelf);
        // Nine seconds on, the fever has ended: the hero is IDLE, the aura off, the parts black
        // again, and MoveX has grown by 223 or 224.
        Assert.InRange(Game.moveSc.MoveX - start, 223, 224);
        Assert.Equal(Color.black, Game.moveSc.goldenKnightParts[0].color);
    }

    [Fact]
    public void PotionsHealAndCastTheSkillAndAreRefusedWhenNoneAreLeft()
    {
        Start();
        Data.gem = 11;
        Run("click csItemManager BuyHPPotion", "click csItemManager BuyHPPotion", "click csItemManager BuySKPotion");
        ToBattle();
        csEnemy enemy = Enemy();
        Game.playerSc.statSc.CHP = 50;
        // With 2 HP and 1 skill potions bought: 50 + 30 = 80 hp, and the skill takes the enemy
        // from 35 to 15.
        Run("click csItemManager UsePotion", "click csItemManager UseSkill");
        Assert.Equal(80, (int)Game.playerSc.statSc.CHP);
        Assert.Equal(15, (int)enemy.statSc.CHP);
        // The wait lets the next use through; 80 + 30 is capped at 100, and a use with none left
        // plays the refusal sound sfx7 and heals nothing.
        Run("wait 0.4", "click csItemManager UsePotion");
        Assert.Equal(100, (int)Game.playerSc.statSc.CHP);
        Assert.Equal(1f, Game.playerSc.hpBar.fillAmount);
        Assert.Equal("0", Label("hpPotions"));
        Run("wait 0.4");
        ClearLog();
        Run("click csItemManager UsePotion");
        Assert.Contains("[speaker] sfx7", Log);
        Assert.Equal(100, (int)Game.playerSc.statSc.CHP);
    }

    [Fact]
    public void BossesArmOnlyAtTheirDistances()
    {
        Start();
        ToBattle();
        // Of the two distances only 513 arms a boss, which shows danger; the next tap places it in
        // slot 8 as -100.
        Boss.BossCheck(514);
        Assert.False(Boss.isBoss);
        Boss.BossCheck(513);
        Assert.True(Boss.isBoss);
        Assert.Equal("danger", Label("info"));
        Run("tap");
        Assert.Equal(-100, Road.enemyLocationList[8]);
        Assert.True(Boss.isBossSummoned);
    }

    [Fact]
    public void TheFirstBossIsKnockedBackTwiceHurtsOverTimeAndItsDeathEndsTheEncounter()
    {
        Start();
        Restart(csWords.LEVEL + 0, 100);
        ToBattle();
        // The boss is tracked by its -100 marker; a tap that moves it to a higher slot counts as a
        // knockback, and starting at 9 keeps its first appearance in slot 8 from counting.
        int knockBacks = 0, slot = 9;
        while (!Boss.isBoss) Run("tap");
        while (Boss.isBoss)
        {
            Run("tap");
            int now = Road.enemyLocationList.IndexOf(-100);
            if (now > slot) knockBacks++;
            slot = now;
        }
        Assert.Equal(2, knockBacks);
        Assert.True(Game.playerSc.statSc.CHP < Game.playerSc.statSc.MHP);
        Assert.False(Boss.thisBossSc.gameObject.activeSelf);
        Assert.Equal(-1, Road.enemyLocationList.IndexOf(-100));
        Assert.False(Boss.isBossSummoned);
    }

    [Fact]
    public void LosingAllHpEndsTheGameAndSavesTheRun()
    {
        Start();
        ToBattle();
        Enemy();
        Data.gold = 30;
        Data.gem = 2;
        Game.ScoreUpdate(1);
        Game.playerSc.ringSc.ringLvls[0] = 2;
        Data.isNeck = true;
        Game.playerSc.statSc.CHP = 1;
        Run("tap 2");
        Assert.Equal(csGameController.GAME_STATE.OVER, Game.gState);
        // Saving waits: right after death the saved gold is still 0, and a second later the run's
        // values are written, with ringLvls[0] stored under RING_LIMIT + 1.
        Assert.Equal(0, Data.GetInt(csWords.GOLD));
        Run("wait 1");
        Assert.Equal(30, Data.GetInt(csWords.GOLD));
        Assert.Equal(2, Data.GetInt(csWords.GEM));
        Assert.Equal(1, Data.GetInt(csWords.HIGHEST));
        Assert.Equal(2, Data.GetInt(csWords.RING_LIMIT + 1));
        Assert.True(Data.GetBool(csWords.NECK_GET));
        Assert.Equal("GAME OVER 1 / 22m", Label("gameOver"));
        Assert.Contains("[analytics] Level : 1 | 9 | 0/0/0/0/10/20/0", Log);
        Run("tap");
        Assert.Equal("22m", Label("distance"));
    }
}

