using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, with a fresh save folder, and fails the test when a script
/// threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
        Console.SetOut(log);
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        Engine.exceptions = 0;
        Scenes.register();
        start();
    }

    public void Dispose()
    {
        Assert.True(Engine.exceptions == 0, log.ToString());
    }

    protected static void start()
    {
        SceneManager.LoadScene("LogoScene");
        wait(2);
    }

    protected static void wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.FRAME); i++)
        {
            Engine.frame();
        }
    }

    // Frames until done holds; each is called every frame.
    protected static void until(Func<bool> done, Action each = null)
    {
        for (int i = 0; i < 6000 && !done(); i++)
        {
            Engine.frame();
            each?.Invoke();
        }
        Assert.True(done());
    }

    // From the main menu through the novice guide and the guide box until the role runs.
    protected static void play()
    {
        enterGame();
        click("btn_next");
        until(() => GameScene.Instance.startGo);
    }

    protected static void tap()
    {
        Engine.press();
        wait(0.1f);
        Engine.release();
        Engine.frame();
    }

    // Jumps the hint's block and the gap, then runs into the block of the second section.
    protected static void reachBlock2(Action each = null)
    {
        until(() => role.position.x >= 20.5f, each);
        tap();
        until(() => role.position.x >= 56, each);
        tap();
        until(() => shown("FailBox(Clone)"), each);
    }

    // Through the novice guide into GameScene, with the guide box open.
    protected static void enterGame()
    {
        click("btn_start");
        wait(2.2f);
        click("btn_next");
        wait(1.2f);
    }

    protected static Transform find(string name)
    {
        return Engine.all<Transform>().Find(t => t.name == name);
    }

    protected static Transform role
    {
        get { return RoleManager.Instance.transform; }
    }

    protected static string anim
    {
        get { return RoleManager.Instance.roledata.transform.GetChild(0).GetComponent<RoleAnim>().playName; }
    }

    // The first shown button of that name.
    protected static void click(string name)
    {
        Button button = Engine.all<Button>().Find(b => b.name == name);
        Assert.True(button.interactable);
        button.onClick.Invoke();
    }

    protected static bool shown(string name)
    {
        return find(name) != null;
    }

    // How many times the log holds the text.
    protected int count(string s)
    {
        return Regex.Matches(log.ToString(), Regex.Escape(s)).Count;
    }

    protected static string text(string name)
    {
        return Engine.all<Text>().Find(t => t.name == name).text;
    }
}
