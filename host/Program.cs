// The start: plays the Unity player's part. Registers the scenes and prefabs, loads LogoScene, then
// reads one command a line from standard input: wait S, click NAME [N], press, release, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Saves go to the folder GAME_SAVE_DIR names, else outside the repo.
        string saves = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
        if (!string.IsNullOrEmpty(saves))
        {
            Application.persistentDataPath = saves;
        }
        Scenes.register();
        SceneManager.LoadScene("LogoScene");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                for (int i = 0, n = (int)Math.Round(seconds / Engine.FRAME); i < n; i++)
                {
                    Engine.frame();
                }
            }
            else if (words[0] == "click" && words.Length >= 2)
            {
                click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
            }
            else if (line.Trim() == "press")
            {
                Engine.press();
            }
            else if (line.Trim() == "release")
            {
                Engine.release();
            }
            else if (line.Trim() == "show")
            {
                show();
            }
            else
            {
                Console.WriteLine("commands: wait S | click NAME [N] | press | release | show");
            }
        }
    }

    private static void click(string name, int n)
    {
        List<Button> buttons = Engine.all<Button>().FindAll(b => b.name == name);
        if (buttons.Count < n)
        {
            Console.WriteLine("no button " + name + (n > 1 ? " " + n : ""));
        }
        else if (!buttons[n - 1].interactable)
        {
            Console.WriteLine(name + " can't be clicked");
        }
        else
        {
            buttons[n - 1].onClick.Invoke();
        }
    }

    private static void show()
    {
        Console.WriteLine("scene " + Engine.sceneName);
        foreach (GameObject root in Engine.roots.ToArray())
        {
            show(root.transform, "");
        }
        foreach (string label in GUI.labels)
        {
            Console.WriteLine("label " + label);
        }
        if (RoleManager.Instance != null)
        {
            RoleAnim anim = RoleManager.Instance.roledata.transform.GetChild(0).GetComponent<RoleAnim>();
            Console.WriteLine("role " + RoleManager.Instance.transform.position + " " + anim.playName);
        }
    }

    private static void show(Transform t, string path)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        path += t.name;
        Text text = t.GetComponent<Text>();
        if (text != null)
        {
            Console.WriteLine("text " + path + ": " + text.text);
        }
        Button button = t.GetComponent<Button>();
        if (button != null)
        {
            Console.WriteLine("button " + path + (button.interactable ? "" : " (can't be clicked)"));
        }
        for (int i = 0; i < t.childCount; i++)
        {
            show(t.GetChild(i), path + "/");
        }
    }
}
