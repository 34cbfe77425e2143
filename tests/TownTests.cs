/*
 * Tests for the town screen, run through the GameTest harness. Start and Restart boot the game,
 * and Data holds the saved progress. Label reads on-screen text, and Run feeds scripted input such
 * as taps, touches and waits. Log is searched for warnings and audio cues. Each test starts the
 * game itself; the UI culture and the string dictionary file are shared, so tests that change them
 * put them back in finally blocks.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class TownTests : GameTest
{
    [Fact]
    public void FirstStartSetsDefaultsAndTheNextStartReadsProgressBack()
    {
        // On a first start, per-slot defaults are written, INITIALIZE reads 4 and playTime is 1;
        // the later restart makes playTime 2, so each start counts one play.
        Start();
        Assert.Equal(1, Data.GetInt(csWords.LEVEL + 0));
        Assert.Equal(1, Data.GetInt(csWords.SKILL_LEVEL + 0));
        Assert.Equal(1, Data.GetInt(csWords.WEAPON_LEVEL + 0));
        Assert.True(Data.GetBool(csWords.NPC_UNLOCK + 0));
        Assert.Equal(1, Data.GetInt(csWords.NPC_LEVEL + 0));
        Assert.Equal(1f, Data.GetFloat(csWords.SFX_VOL));
        Assert.Equal(1, Data.GetInt(csWords.NECK_LEVEL + 5));
        Assert.Equal(4, Data.GetInt("INITIALIZE"));
        Assert.Equal(1, Data.playTime);

        Data.Set(csWords.GEM, 7);
        Data.Set(csWords.LEVEL + 0, 3);
        Data.Set(csWords.MUSIC, true);
        Data.MscVol = 0.4f;
        // Values written before the restart come back: the gold passed here and the gem set above
        // show on the labels, and MUSIC set to true reads back as isMscMute.
        Restart(csWords.GOLD, 120);

        Assert.Equal(2, Data.playTime);
        Assert.Equal("120", Label("gold"));
        Assert.Equal("7", Label("gem"));
        Assert.Equal(0.4f, Data.MscVol);
        Assert.True(Data.isMscMute);
        Assert.Equal(3, (int)Game.playerSc.statSc.LEVEL);
    }

    [Fact]
    public void LanguageFollowsTheSystemCulture()
    {
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            // ko-KR selects Korean; fr-FR has no language of its own here and falls back to
            // English.
            CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
            Start();
            Assert.Equal(LanguageUID.KOREAN, Linguist.Inst.currentLanguage);
            Assert.Equal("게임 오버", Linguist.Inst.GetString(StringUID.GAME_OVER));
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Start();
            Assert.Equal(LanguageUID.ENGLISH, Linguist.Inst.currentLanguage);
            Assert.Equal("GAME OVER", Linguist.Inst.GetString(StringUID.GAME_OVER));
        }
        finally { CultureInfo.CurrentUICulture = culture; }
    }

    [Fact]
    public void UnknownAndRepeatedStringsAreWarnedAndSkipped()
    {
        string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Text", "StringDictionary.xml");
        string kept = File.ReadAllText(file);
        try
        {
            // The comment node is ignored, and lower-case gem is rejected as an unknown StringUID.
            // The second ENGLISH and the second GEM entry are rejected as duplicates, so the first
            // value, Gem, stays. KLINGON is warned as an unknown language, and COIN, never
            // defined, throws on lookup.
            File.WriteAllText(file, "<DICTIONARY><!-- note --><gem><ENGLISH>x</ENGLISH></gem>"
                + "<GEM><ENGLISH>Gem</ENGLISH><ENGLISH>Again</ENGLISH><KLINGON>q</KLINGON></GEM>"
                + "<GEM><ENGLISH>Second</ENGLISH></GEM></DICTIONARY>");
            Start();
            Assert.Equal("Gem", Linguist.Inst.GetString(StringUID.GEM, LanguageUID.ENGLISH));
            Assert.Contains("StringUID gem specified in the stringTable is an invalid", Log);
            Assert.Contains("StringUID GEM specified in the stringTable is already defined", Log);
            Assert.Contains("LanguageUID ENGLISH specified in the stringTable for variable GEM is already defined", Log);
            Assert.Contains("LanguageUID KLINGON specified", Log);
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Linguist.Inst.GetString(StringUID.COIN));
        }
        finally { File.WriteAllText(file, kept); }
    }

    [Fact]
    public void ATapStepsTheHeroOneUnitAndATouchOffTheTapAreaDoesNothing()
    {
        Start();
        // The distance label starts at 13m; one tap adds one metre and puts the hero at x 1.
        Assert.Equal("13m", Label("distance"));
        Run("tap");
        Assert.Equal("14m", Label("distance"));
        Assert.Equal(1f, Game.playerSc.chTf.position.x);
        // Touches at y 460 and y -10 fall outside the tap area, so neither distance nor state
        // changes.
        Run("touch 400 460", "touch 400 -10");
        Assert.Equal("14m", Label("distance"));
        Assert.Equal(csGameController.GAME_STATE.TOWN, Game.gState);
    }

    [Fact]
    public void TheShopsOpenInTheirBoxesAndLeavingTheHelperBoxStartsTheBattle()
    {
        Start();
        Run("tap 3");
        Assert.Equal(0f, Game.charaPanel.localPosition.y);
        Assert.Contains(Host.Seen(), l => l.name == "heroCost");
        Run("tap");
        // A panel is open at y 0 and parked off screen at y 1000.
        Assert.Equal(1000f, Game.charaPanel.localPosition.y);
        Assert.DoesNotContain(Host.Seen(), l => l.name == "heroCost");
        Run("tap 2");
        Assert.Equal(0f, Game.helperPanel.localPosition.y);
        Assert.Contains(Host.Seen(), l => l.name == "helperCost");
        Assert.Equal(csGameController.GAME_STATE.TOWN, Game.gState);
        ClearLog();
        // Closing the helper box is what switches to BATTLE and starts the battle music.
        Run("tap");
        Assert.Equal(1000f, Game.helperPanel.localPosition.y);
        Assert.Equal(csGameController.GAME_STATE.BATTLE, Game.gState);
        Assert.Contains("bgm battle", Log);
        int x = Game.moveSc.MoveX;
        // After 2.1 seconds of battle, MoveX has advanced by exactly one.
        Run("wait 2.1");
        Assert.Equal(x + 1, Game.moveSc.MoveX);
    }
}
