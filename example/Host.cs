// The engine's part that a player's hands and eyes would take: boots the game and runs one typed command at a
// time, with the frames it asks for.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Host
{
    /// <summary>A fresh engine with the scenes registered, MainMenu loaded and its first frame run.</summary>
    public static void Boot(RuntimePlatform platform, string prefsPath)
    {
        Engine.Reset();
        Engine.Platform = platform;
        Engine.PrefsPath = prefsPath;
        Scenes.Register();
        Engine.LoadScene("MainMenu");
        Engine.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>Runs one command; false once the game is to end. Only what a player could do is done.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (command)
        {
            case "":
                return true;
            case "click":
            case "hold":
            case "release":
                Press(command, argument);
                return true;
            case "key":
                Engine.SpaceKey(true);
                Engine.Frame();
                Engine.SpaceKey(false);
                Engine.Frame();
                return true;
            case "touch":
                Engine.Touch(TouchPhase.Began);
                Engine.Frame();
                Engine.Touch(TouchPhase.Ended);
                Engine.Frame();
                return true;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0:
                Frames((int)Math.Round(seconds * 60));
                return true;
            case "show":
                Show();
                return true;
            case "ad" when Enum.TryParse(argument, true, out ShowResult result) && Enum.IsDefined(result):
                Engine.NextAd(result);
                return true;
            case "quit":
                return false;
            default:
                Engine.Out.WriteLine("unknown command: " + line.Trim());
                return true;
        }
    }

    static void Press(string command, string name)
    {
        GameObject go = Engine.SceneObjects().FirstOrDefault(o => o.name == name);
        var selectable = go?.GetComponent<Selectable>();
        if (selectable == null)
            Engine.Out.WriteLine("no button or toggle named '" + name + "' here");
        else if (command == "release" && selectable is Button released)
            Engine.Hold(released, false);
        else if (!go.activeInHierarchy || !selectable.interactable)
            Engine.Out.WriteLine("'" + name + "' can't be pressed now");
        else if (command == "click" && selectable is Toggle toggle)
            toggle.isOn = !toggle.isOn;
        else if (command == "click" && selectable is Button button)
            button.onClick.Invoke();
        else if (command == "hold" && selectable is Button held)
            Engine.Hold(held, true);
        else
            Engine.Out.WriteLine("'" + name + "' can't be " + (command == "click" ? "clicked" : "held"));
        // A second frame lets a scene that the first one loaded start.
        Frames(command == "click" ? 2 : 1);
    }

    /// <summary>The screen: each active object that is drawn, one a line.</summary>
    static void Show()
    {
        foreach (GameObject go in Engine.SceneObjects().Where(o => o.activeInHierarchy))
        {
            string what = go.GetComponent<Text>() is Text text ? "\"" + text.text + "\""
                : go.GetComponent<Slider>() is Slider slider ? "value " + slider.value.ToString("0.##", CultureInfo.InvariantCulture)
                : go.GetComponent<Toggle>() is Toggle toggle ? (toggle.isOn ? "on" : "off")
                : go.GetComponent<Button>() is Button button ? (button.interactable ? "button" : "button, not interactable")
                : go.GetComponent<SpriteRenderer>()?.sprite is Sprite sprite ? "sprite " + sprite.name
                : null;
            if (what != null) Engine.Out.WriteLine(go.name + " " + go.transform.position + " " + what);
        }
    }
}
