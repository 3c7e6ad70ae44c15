/*
 * Checks the game's data layer on a freshly started game: a text lookup with an argument, the
 * default player record and its save and load, event counts sent to analytics, and the stored
 * vibration switch. Each test inherits GameTest, so it begins with an empty save folder and the
 * logo scene already run, and the log it reads holds all console output since then.
 */
using System.Collections.Generic;
using comm;
using utils;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void levelLabelFillsTheShippedText()
    {
        // The argument "3" must be placed into the text found under key 1; a raw or unfilled
        // string would fail.
        Assert.Equal("Level 3", Language.getMsgByKey(1, "3"));
    }

    [Fact]
    public void newPlayerIsSavedAndLoadedBack()
    {
        Assert.Equal(1, GameData.Userinfo.Level);
        Assert.Equal(0, GameData.Userinfo.gold);
        // A new record wears and owns only the first role of the shop list, whatever its id is.
        string first = DataCenter.dataCenter.getShopDataList()[0].roleid;
        Assert.Equal(first, GameData.Userinfo.skin);
        Assert.Equal(new List<string> { first }, GameData.Userinfo.skinlist);
        Assert.Equal(1, GameData.selectTollData.level);

        GameData.Userinfo.gold = 7;
        GameData.Userinfo.Level = 2;
        // Saving and then calling InitUserInfo means the values checked next come back through
        // storage.
        GameData.SaveUserinfo();
        GameData.InitUserInfo();
        Assert.Equal(7, GameData.Userinfo.gold);
        // Level 2 set on the record shows up as the tollgate level after loading.
        Assert.Equal(2, GameData.Userinfo.TollgateInfo.level);
    }

    [Fact]
    public void eventsFollowTheCountTable()
    {
        // Events 1 to 3 are sent after start; shop_open is counted twice because event 2 is sent
        // twice.
        umeng.UMeng.onEvent(1);
        umeng.UMeng.onEvent(2);
        umeng.UMeng.onEvent(2);
        umeng.UMeng.onEvent(3);
        // first_open (only = 1) went out when the menu opened, and never again.
        Assert.Equal(1, count("event first_open"));
        Assert.Equal(2, count("event shop_open"));
        Assert.Equal(3, count("analytics: event"));
    }

    [Fact]
    public void vibrationSwitchIsKeptAndSilencesTheDevice()
    {
        Assert.True(VibratorManage.getStatus());
        VibratorManage.setStatus(false);
        // init reads the switch again, so the false checked next must have been kept.
        VibratorManage.init();
        Assert.False(VibratorManage.getStatus());
        VibratorManage.startVi(20);
        // With the switch off, startVi writes no vibrate line to the log.
        Assert.DoesNotContain("vibrate", log.ToString());
    }
}
