/*
 * Tests for the game's services, read mostly from the console log that GameTest captures: music
 * and sound, the camera and flying drops, ads, analytics, push rewards, sharing and the debug
 * simulation. ClearLog runs before any step whose log alone should be checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void MusicPlaysUnlessMutedAndItsVolumeStepsWithinZeroAndOne()
    {
        Start();
        Assert.Contains("[speaker] bgm town at volume 1.0", Log);
        // Volume stays within 0 and 1 in steps of 0.2: up from 1 stays 1, one step down gives 0.8,
        // and five more stop at 0 rather than going below.
        Run("click csMusic VolumeUp");
        Assert.Equal(1f, Data.GetFloat(csWords.MUSIC_VOL));
        Run("click csMusic VolumeDown");
        Assert.Equal(0.8f, Data.GetFloat(csWords.MUSIC_VOL), 4);
        Assert.Equal(0.8f, Game.mscVolBarSpr.fillAmount, 4);
        for (int i = 0; i < 5; i++) Run("click csMusic VolumeDown");
        Assert.Equal(0f, Data.MscVol);
        Assert.Equal(0f, Data.GetFloat(csWords.MUSIC_VOL));
        ClearLog();
        // MUSIC set to true mutes music on the next start, so no bgm line appears even in battle.
        Data.Set(csWords.MUSIC, true);
        host.Start();
        ToBattle();
        Assert.DoesNotContain("bgm", Log);
    }

    [Fact]
    public void SoundsTakeAFreeChannelAndAreDroppedWhenAllAreBusyOrMuted()
    {
        Start();
        var sound = Object.FindObjectOfType<csSoundManager>();
        // After the wait and a cleared log, sounds 0 to 3 play and sound 4 finds every channel
        // busy, so FindChannel gives -1.
        Run("wait 0.4");
        ClearLog();
        for (int i = 0; i < 5; i++) Game.PlaySound(i);
        Assert.Contains("sfx3", Log);
        Assert.DoesNotContain("sfx4", Log);
        Assert.Equal(-1, sound.FindChannel());
        // A channel is still busy right after a stop and resume 0.2 seconds apart, and free 0.2
        // seconds later.
        sound.StopSound();
        Run("wait 0.2");
        sound.ResumeSound();
        Assert.Equal(-1, sound.FindChannel());
        Run("wait 0.2");
        Assert.Equal(0, sound.FindChannel());
        sound.StopSound();
        Run("wait 0.4", "click csSoundManager ResumeSound");
        ClearLog();
        Game.PlaySound(3);
        Assert.Contains("sfx3", Log);
        Run("click csSoundManager VolumeDown");
        Assert.Equal(0.8f, Game.sfxVolBarSpr.fillAmount, 4);
        ClearLog();
        Game.PlaySound(0);
        Assert.Contains("sfx0 at volume 0.8", Log);
        Data.isSFXMute = true;
        Run("wait 0.4");
        ClearLog();
        Game.PlaySound(1);
        Assert.Equal("", Log);
    }

    [Fact]
    public void TheCameraFollowsTheHeroAndDropsFlyAndAreReused()
    {
        Start();
        ToBattle();
        csEnemy enemy = Road.enemyList[0];
        while (enemy.gameObject.activeSelf) Run("tap");
        Transform coin = csObjectPool.Inst.coinList.pooledObjects[0];
        Assert.Equal("gold", coin.GetComponent<tk2dSprite>().spriteName);
        Assert.Equal(enemy.chTf.position.x, coin.position.x);
        Assert.True(coin.position.y > 0);
        Run("tap 3");
        // After three taps the camera sits about one unit ahead of the hero, and the coin has been
        // put away.
        Assert.Equal(Game.playerSc.chTf.position.x + 1, Camera.main.transform.position.x, 1);
        Assert.False(coin.gameObject.activeSelf);
        int coins = csObjectPool.Inst.coinList.pooledObjects.size;
        Vector3 drop = new Vector3(5, 0, 0);
        Game.DropCoin(40, drop);
        // A DropCoin of 40 shows as a sprite at the drop point with no csCoin on it, which flies
        // to the coin destination within 0.6 seconds and then hides.
        Transform flying = Engine.All<tk2dSprite>().Single(s => s.transform.position == drop && !s.GetComponent<csCoin>()).transform;
        Vector3 desti = csCoinDestination.Inst.GetDesti();
        Run("wait 0.6");
        Assert.False(flying.gameObject.activeSelf);
        Assert.Equal(desti, flying.position);
        Game.DropGem(Vector3.zero);
        // DropGem reuses the inactive pooled coin instead of growing the pool, switching its
        // sprite to redgem.
        Assert.Equal(coins, csObjectPool.Inst.coinList.pooledObjects.size);
        Assert.Equal("redgem", coin.GetComponent<tk2dSprite>().spriteName);
    }

    [Fact]
    public void AdsCycleTheBannerReloadInterstitialsAndPayForWatchedVideos()
    {
        Start();
        Assert.Contains("banner 1 shown", Log);
        // The first banner goes after 60 seconds, and the second shows only after a further 61.
        Run("wait 60");
        Assert.Contains("banner 1 gone", Log);
        Assert.DoesNotContain("banner 2", Log);
        Run("wait 61");
        Assert.Contains("banner 2 shown", Log);
        ClearLog();
        Run("click csAdManager ShowInterstitialAd");
        Assert.Contains("interstitial shown and closed", Log);
        Assert.Contains("interstitial loaded", Log);
        Assert.True(csAdManager.Inst.isCloseReady);
        Assert.True(csAdManager.Inst.GetReadyToReward());
        Run("click csAdManager ShowAd rewardedVideoZone");
        Assert.Equal(25, Data.GetInt(csWords.GEM));
        Assert.Equal("25", Label("gem"));
        Assert.Equal("+25", Label("award"));
    }

    [Fact]
    public void TheRefusedLicenceAndThePlaysTalliesReachAnalyticsOutsideDebugBuilds()
    {
        Start();
        Assert.Contains("[analytics] LICENSE | CHECK | NOT_LICENSED", Log);
        Data.gem = 10;
        // One purchase of each potion, one use of each, a kill rolled to drop gold and a gem drop
        // fill the tallies; reloading the game scene zeroes the first four fields while the last
        // three stay.
        Run("click csItemManager BuyHPPotion", "click csItemManager BuySKPotion");
        csEnemy enemy = Enemy();
        Run("click csItemManager UsePotion", "click csItemManager UseSkill");
        enemy.SkillDamage(1000);
        Roll(r => r >= 0.058f);
        Road.enemyList[0].DeathCheck();
        Game.DropGem(Vector3.zero);
        csAnalytics.Inst.SendGameoverInfo();
        Assert.Contains("[analytics] Level : 1 | 0 | 1/15/1/1/10/20/0", Log);
        csAnalytics.Inst.SendErrorInfo("where", "what");
        Assert.Contains("[analytics] ERROR | where | what", Log);
        Scenes.Game();
        Run("wait 0.1");
        csAnalytics.Inst.SendGameoverInfo();
        Assert.Contains("| 0/0/0/0/10/20/0", Log);

        // In a debug build the licence is still requested, but no share, error or licence
        // analytics lines and no AdMob line are written.
        Debug.isDebugBuild = true;
        ClearLog();
        Start();
        csAnalytics.Inst.SendShare("NATIVE");
        csAnalytics.Inst.SendErrorInfo("a", "b");
        csAnalytics.Inst.SendGameoverInfo();
        Assert.Contains("[licence] request made", Log);
        Assert.DoesNotContain("[analytics] L", Log);
        Assert.DoesNotContain("[analytics] E", Log);
        Assert.DoesNotContain("[analytics] S", Log);
        Assert.DoesNotContain("AdMob", Log);
    }

    [Fact]
    public void APushRewardIsGrantedOnlyWhenItOpenedTheGame()
    {
        // A reward in the notification that opened the game is granted and shown; the same kind of
        // notification arriving while the game runs grants nothing.
        Start("gem=30");
        Assert.Equal(30, Data.GetInt(csWords.GEM));
        Assert.Equal("30", Label("gem"));
        Assert.Equal("+30", Label("award"));
        Assert.Null(GameObject.Find("push"));
        Restart(csWords.LEVEL + 0, 3);
        Run("notify gem=5");
        Assert.Equal("30", Label("gem"));
        host.Start("gold=50");
        Assert.Equal("150", Label("gold"));
        Assert.Equal(150, Data.GetInt(csWords.GOLD));
    }

    [Fact]
    public void SharingPaysOnceAndTwitterSignsInBeforePosting()
    {
        Start();
        Data.Set(csWords.HIGHEST, 42);
        Run("click csSocial NativeShare NATIVE");
        // The first native share pays 150 gems and hides its button; a second share still posts,
        // making two share lines, but pays nothing more.
        Assert.Equal(150, Data.GetInt(csWords.GEM));
        Assert.Equal("+150", Label("award"));
        Assert.False(GameObject.Find("NATIVE").activeSelf);
        Assert.Contains("[share] 0 Share #NonameKnight2", Log);
        Assert.Contains("My Best is 42", Log);
        Run("click csSocial NativeShare NATIVE");
        Assert.Equal(150, Data.GetInt(csWords.GEM));
        Assert.Equal(2, Log.Split("[share]").Length - 1);

        Assert.Equal("+150", Label("TWITTER"));
        // Posting needs the Twitter sign-in first, and the post is made once; a second
        // TwitterShare hides the button and reports the share to analytics.
        Run("click csSocial TwitterShare TWITTER", "click csSocial AutoPostWithTwitter");
        Assert.Contains("[twitter] signed in", Log);
        Assert.Equal(1, Log.Split("[twitter] posted").Length - 1);
        Run("click csSocial TwitterShare TWITTER");
        Assert.False(GameObject.Find("TWITTER").activeSelf);
        Assert.Contains("[analytics] SHARE | TWITTER | twitter", Log);
        host.Start();
        Assert.Null(GameObject.Find("NATIVE"));
        Run("click csSocial NativeShare NATIVE");
        Assert.Equal(3, Log.Split("[share]").Length - 1);
    }

    [Fact]
    public void TheDebugSimulationLogsHpUntilAMousePress()
    {
        Start();
        // The added simulation logs a start line and hp lines such as 0:99; after a tap the line
        // count stays the same for 0.5 seconds.
        Run("add csSimulation", "wait 0.2");
        Assert.Contains("start", Log);
        Assert.Contains("0:99", Log);
        Run("tap");
        int lines = Log.Split('\n').Length;
        Run("wait 0.5");
        Assert.Equal(lines, Log.Split('\n').Length);
    }
}
