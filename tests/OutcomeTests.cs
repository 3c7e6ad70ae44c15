/*
 * Plays runs to their end and checks what follows: the fail box with its free or video revive, the
 * finish box with its reward and ad, the last level, the rating prompt, analytics events and the
 * banner. reachFinish times three taps by the role's x position and then waits for GameOverScene,
 * while play and reachBlock2 bring a run to its start or to a fail. Most checks count lines in the
 * captured log, so they depend on how many times each sound, event or ad line was written since
 * the test began.
 */
using comm;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OutcomeTests : GameTest
{
    // Jumps the three obstacles and runs until GameOverScene opens with its box shown.
    private static void reachFinish()
    {
        // Each tap is sent once the role passes the given x; after the third the run ends on its
        // own.
        until(() => role.position.x >= 20.5f);
        tap();
        until(() => role.position.x >= 56);
        tap();
        until(() => role.position.x >= 86);
        tap();
        until(() => Engine.sceneName == "GameOverScene");
        // The extra 1.2 seconds lets the result box open.
        wait(1.2f);
    }

    [Fact]
    public void failInTheFirstSectionRevivesFree()
    {
        play();
        // Without a tap the role passes 24.6 with the hint already gone, and then fails.
        until(() => role.position.x > 24.6f);
        Assert.False(shown("novice1"));
        until(() => shown("FailBox(Clone)"));
        Assert.Equal("die", anim);
        // One fail brings one m6 sound, two vibrate lines and one failLevel event for level 1.
        Assert.Equal(1, count("sound: m6"));
        Assert.Equal(2, count("vibrate"));
        Assert.Equal(1, count("failLevel level1"));
        wait(1.2f);
        // In the first section the revive is marked as free (spr_rest) rather than as a video.
        Assert.True(shown("spr_rest"));
        Assert.False(shown("spr_ad"));
        click("btn_ad");
        until(() => !shown("FailBox(Clone)"));
        // The free revive puts the role back at the origin point and sends free_revive.
        Assert.Equal(new Vector3(0, 0.5f, 0), role.position);
        Assert.Equal(1, count("event free_revive"));
        wait(0.5f);
        Assert.Equal("running", anim);

        // The second fail of the run shows an interstitial; back leaves it and the level.
        until(() => shown("FailBox(Clone)"));
        wait(1.2f);
        // The second fail shows exactly one interstitial; back returns to the menu and disposes
        // it.
        Assert.Equal(1, count("ad: interstitial shown"));
        click("btn_back");
        wait(1.2f);
        Assert.Equal("MainScene", Engine.sceneName);
        Assert.Equal(1, count("ad: interstitial disposed"));
        Assert.Equal(1, count("event fail_back"));
    }

    [Fact]
    public void laterSectionsNeedAWholeVideo()
    {
        play();
        reachBlock2();
        wait(1.2f);
        Assert.True(shown("spr_ad"));
        Assert.False(shown("spr_rest"));
        // The next video closes early, so the revive is not given.
        Shell.VideoAd.closeNextEarly = true;
        click("btn_ad");
        Button ad = Engine.all<Button>().Find(b => b.name == "btn_ad");
        // While the video plays the button is disabled, and one frame later it is enabled again.
        Assert.False(ad.interactable);
        Engine.frame();
        Assert.True(ad.interactable);
        wait(1.2f);
        Assert.True(shown("FailBox(Clone)"));
        // No revive_video event is sent when the video was not watched to the end.
        Assert.Equal(0, count("event revive_video"));
    }

    [Fact]
    public void finishAddsTheRewardAndUnlocksTheNextLevel()
    {
        play();
        reachFinish();
        // Finishing sends the m7 sound and finishLevel, shows +1, and has already moved the
        // selection to level 2.
        Assert.Equal(1, count("sound: m7"));
        Assert.Equal(1, count("finishLevel level1"));
        Assert.Equal("+1", text("txt_gold"));
        Assert.Equal(1, count("ad: interstitial shown"));
        Assert.Equal(2, GameData.selectTollData.level);
        // The video button doubles the shown reward from +1 to +2.
        click("btn_ad");
        Assert.Equal("+2", text("txt_gold"));
        Assert.Equal(1, count("event double_reward_video"));
        click("btn_close");
        wait(1.2f);
        Assert.Equal(1, count("ad: interstitial disposed"));
        Assert.Equal("MainScene", Engine.sceneName);
        start();
        // After a restart gold reads 2, so the doubled reward was stored, and level 2 is unlocked.
        Assert.Equal("2", text("txt_gold"));
        Assert.Equal("Level 2", text("txt_level"));
        Assert.Equal(2, GameData.Userinfo.Level);

        // Closing the box released its interstitial; the next finish shows a fresh one.
        play();
        reachFinish();
        // The second finish raises the interstitial count to two.
        Assert.Equal(2, count("ad: interstitial shown"));
    }

    [Fact]
    public void lastLevelKeepsItsSelectionAndNextReplaysIt()
    {
        // At level 6 the selection stays at 6 after finishing, and btn_next loads GameScene for
        // level 6 again.
        GameData.Userinfo.Level = 6;
        GameData.SaveUserinfo();
        start();
        click("btn_start");
        wait(1.2f);
        click("btn_next");
        until(() => GameScene.Instance.startGo);
        reachFinish();
        Assert.Equal(6, GameData.selectTollData.level);
        Assert.Equal(6, GameData.Userinfo.Level);
        click("btn_next");
        wait(1.2f);
        Assert.Equal("GameScene", Engine.sceneName);
        Assert.Equal("Level 6", text("txt_lv"));
    }

    [Fact]
    public void guideAsksForARatingFromLevel3()
    {
        // Entering the game at level 2 asks for no rating; at level 3 it asks once.
        GameData.Userinfo.Level = 2;
        GameData.SaveUserinfo();
        start();
        enterGame();
        Assert.Equal(0, count("ad: rating dialog"));
        GameData.Userinfo.Level = 3;
        GameData.SaveUserinfo();
        start();
        enterGame();
        Assert.Equal("Level 3", text("txt_lv"));
        Assert.Equal(1, count("ad: rating dialog"));
    }

    [Fact]
    public void analyticsSendsTheMenuEventsOnceWhereMarked()
    {
        // A second start still leaves first_open counted once.
        start();
        Assert.Equal(1, count("event first_open"));
        click("btn_shop");
        wait(1.2f);
        Assert.Equal(1, count("event shop_open"));
        // Exactly 2 gold covers the price of 2; the buy sends Buy_2 and one purchase line with
        // price 2 and amount 1.
        GameData.Userinfo.gold = 2;
        click("btn_buy");
        Assert.Equal(1, count("event Buy_2"));
        Assert.Equal(1, count("buy 2 price 2 amount 1"));
        click("btn_close");
        wait(2.2f);
        enterGame();
        Assert.Equal(1, count("event start_click"));
        Assert.Equal(1, count("startLevel level1"));
    }

    [Fact]
    public void bannerShowsEachTimeItLoads()
    {
        // Two loads give two banner shown lines, one per load.
        AdManager.initBanner();
        AdManager.initBanner();
        Assert.Equal(2, count("ad: banner shown"));
    }
}
