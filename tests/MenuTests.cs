/*
 * Drives the main menu through its buttons and checks what each changes: the music and vibration
 * switches, the shop, the level select strip, and the start button that leads to GameScene.
 * Buttons are pressed by name through click, which asserts the button is interactable, and waits
 * let box animations settle. start() reloads the logo scene so a test can see whether a change
 * survived a fresh start. Item states are read back as one joined string by states, and the level
 * strip is found by strip.
 */
using System.Collections.Generic;
using comm;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void musicSwitchTurnsMusicAndSoundsOffAcrossStarts()
    {
        // btn_mopen turns music off: the log gets one stop line and sounds go off as well.
        click("btn_mopen");
        Assert.Equal(1, count("music stopped"));
        Assert.False(AudioManage.Instance.getSoundStatus());
        // After a fresh start the off switch is restored and m1 was not played again, so its count
        // stays at one from the first start.
        start();
        Assert.True(shown("btn_mclose"));
        Assert.False(shown("btn_mopen"));
        Assert.Equal(1, count("music: m1"));
        // Turning music back on plays m1 again, raising its count to two, and turns sounds back
        // on.
        click("btn_mclose");
        Assert.Equal(2, count("music: m1"));
        Assert.True(AudioManage.Instance.getSoundStatus());
        Assert.True(shown("btn_mopen"));
    }

    [Fact]
    public void vibrationSwitchIsKeptAcrossStarts()
    {
        // The vibration switch is restored from storage on start, and btn_vibclose turns vibration
        // back on.
        click("btn_vibopen");
        start();
        Assert.True(shown("btn_vibclose"));
        Assert.False(shown("btn_vibopen"));
        click("btn_vibclose");
        Assert.True(utils.VibratorManage.getStatus());
        Assert.True(shown("btn_vibopen"));
    }

    [Fact]
    public void shopSellsOnlyForEnoughGoldAndWearsOwnedRoles()
    {
        click("btn_shop");
        wait(2.2f);
        // Index 1 is the second item found; with a fresh save it is Ninja priced 2, and the second
        // Image found uses sprite role2.
        Assert.Equal("Ninja", Engine.all<Text>().FindAll(t => t.name == "txt_name")[1].text);
        Assert.Equal("2", Engine.all<Text>().FindAll(t => t.name == "txt_price")[1].text);
        Assert.Equal("role2", Engine.all<Image>()[1].sprite.name);

        // A fresh record has 0 gold, so the buy shows a message and the owned list keeps its
        // single role.
        click("btn_buy");
        Assert.Equal("Not enough gold", text("txt_info"));
        Assert.Single(GameData.Userinfo.skinlist);

        GameData.Userinfo.gold = 5;
        // With 5 gold and a price of 2 the buy leaves 3, wears the bought role at once and swaps
        // the model shown.
        click("btn_buy");
        wait(0.1f);
        Assert.Equal("3", text("txt_gold"));
        Assert.Equal("2", GameData.Userinfo.skin);
        Assert.True(shown("role2(Clone)"));
        Assert.False(shown("role1(Clone)"));

        // btn_use wears an owned role without spending gold.
        click("btn_use");
        wait(0.1f);
        Assert.Equal("1", GameData.Userinfo.skin);
        Assert.True(shown("role1(Clone)"));
        click("btn_close");
        wait(2.2f);
        Assert.True(shown("MainBox(Clone)"));
        // After a restart both gold and the owned list come back from storage, with the bought
        // role after the default one.
        start();
        Assert.Equal("3", text("txt_gold"));
        Assert.Equal(new[] { "1", "2" }, GameData.Userinfo.skinlist);
    }

    [Fact]
    public void levelSelectPicksAnUnlockedLevel()
    {
        // With level 2 unlocked, the first visit only checks that closing the select box returns
        // to the main box.
        GameData.Userinfo.Level = 2;
        click("btn_check");
        wait(2.2f);
        click("btn_close");
        wait(2.2f);
        Assert.True(shown("MainBox(Clone)"));

        click("btn_check");
        wait(2.2f);
        // The first btn_unlock found picks level 2 here, which sets the selection, swaps the level
        // model and opens the guide box.
        click("btn_unlock");
        wait(1.2f);
        Assert.Equal(2, GameData.selectTollData.level);
        Assert.True(shown("level2(Clone)"));
        Assert.False(shown("level1(Clone)"));
        Assert.True(shown("NoviceguideBox(Clone)"));
    }

    [Fact]
    public void startButtonShowsTheGuideUpToLevel5()
    {
        // At level 1 start passes through the guide box before the scene changes.
        click("btn_start");
        wait(2.2f);
        Assert.True(shown("NoviceguideBox(Clone)"));
        click("btn_next");
        wait(1.2f);
        Assert.Equal("GameScene", Engine.sceneName);

        // Saved as level 6, start reaches GameScene after 1.2 seconds without pressing btn_next.
        GameData.Userinfo.Level = 6;
        GameData.SaveUserinfo();
        start();
        click("btn_start");
        wait(1.2f);
        Assert.Equal("GameScene", Engine.sceneName);
    }

    [Fact]
    public void itemsShowOneStateEach()
    {
        // Level 3 unlocked and level 2 selected give unlock, select and lock states; each item
        // shows exactly one of the three.
        GameData.Userinfo.Level = 3;
        GameData.selectTollData = DataCenter.dataCenter.GetTollgateDataByLv(2);
        // Role 3 is added to the owned list without a buy, so its shop item shows use.
        GameData.Userinfo.skinlist.Add("3");
        click("btn_check");
        wait(1.2f);
        Assert.Equal("btn_unlock 1, img_select 2, btn_unlock 3, btn_lock 4, btn_lock 5, btn_lock 6", states("btn_lock", "btn_unlock", "img_select"));
        click("btn_close");
        wait(2.2f);
        click("btn_shop");
        wait(1.2f);
        // Runner worn, Ninja for sale, Robot owned.
        Assert.Equal("btn_choice, btn_buy, btn_use", states("btn_buy", "btn_use", "btn_choice"));
    }

    // The shown buttons of each item, with the level label under it.
    private static string states(params string[] buttons)
    {
        // Items are visited in the order Engine.all returns them and, inside each, in the order
        // the names are passed, so the result depends on both orders.
        List<string> list = new List<string>();
        foreach (Transform item in Engine.all<Transform>().FindAll(t => t.name.EndsWith("Item(Clone)")))
        {
            foreach (string name in buttons)
            {
                // Each item must have a child of every name given; Find returns null otherwise and
                // the next line throws.
                Transform b = item.Find(name);
                if (b.gameObject.activeSelf)
                {
                    // A shown button with children is read as having a Text first child, whose
                    // text follows a space, e.g. "btn_unlock 1".
                    list.Add(name + (b.childCount > 0 ? " " + b.GetChild(0).GetComponent<Text>().text : ""));
                }
            }
        }
        return string.Join(", ", list);
    }

    [Fact]
    public void stripScrollsOnlyPastTheThirdLevel()
    {
        // With level 3 selected the strip stays at x 0; with level 6 selected it moves to -2496,
        // the negative of its width.
        GameData.Userinfo.Level = 6;
        GameData.selectTollData = DataCenter.dataCenter.GetTollgateDataByLv(3);
        click("btn_check");
        wait(1.2f);
        Assert.Equal(0, strip().localPosition.x);
        click("btn_close");
        wait(2.2f);
        GameData.selectTollData = DataCenter.dataCenter.GetTollgateDataByLv(6);
        click("btn_check");
        wait(1.2f);
        Assert.Equal(-2496, strip().localPosition.x);
        Assert.Equal(2496, strip().sizeDelta.x);
    }

    private static RectTransform strip()
    {
        // Matched by name and parent name, so only the item_data under the checkpoint box is
        // returned.
        return (RectTransform)Engine.all<Transform>().Find(t => t.name == "item_data" && t.parent.name == "CheckpointBox(Clone)");
    }
}
