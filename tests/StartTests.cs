/*
 * Checks that after the logo scene the main menu shows 0 gold and level 1, shows the first level
 * and role models, and plays m1 once.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void logoSceneOpensTheMainMenu()
    {
        Assert.Equal("MainScene", Engine.sceneName);
        Assert.Equal("0", text("txt_gold"));
        Assert.Equal("Level 1", text("txt_level"));
        Assert.Equal(1, count("music: m1"));
        Assert.True(shown("level1(Clone)"));
        Assert.True(shown("role1(Clone)"));
    }
}
