/*
 * Does the engine's part for a player at a console: loads the first scene, runs the frames and
 * turns typed commands into taps, keys, slider moves and waits.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class GameConsole
{
    private static bool listening;

    /// <summary>True once the game has called Application.Quit or the player typed quit.</summary>
    public static bool Quit { get; private set; }

    public static void Start(string saveFolder)
    {
        if (saveFolder != null) Application.persistentDataPath = saveFolder;
        NetworkTools.PING_ADDRESS = "127.0.0.1";
        Quit = false;
        if (!listening)
        {
            Application.quitting += () => Quit = true;
            listening = true;
        }
        Scenes.Register();
        Engine.LoadScene("SceneIntro");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string argument = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "tap": Tap(argument); break;
            case "touch": Engine.Frame(() => Input.Touch(new Vector2(Screen.width / 2f, Screen.height / 2f))); break;
            case "key" when argument == "escape": Engine.Frame(() => Input.PressKey(KeyCode.Escape)); break;
            case "slide" when words.Length > 2: Slide(argument, float.Parse(words[2], CultureInfo.InvariantCulture)); break;
            case "wait": Wait(float.Parse(argument, CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            case "quit": Leave(); break;
            default: Console.WriteLine("Commands: tap NAME, touch, key escape, slide NAME VALUE, wait SECONDS, show, quit"); break;
        }
    }

    /// <summary>
    /// Clicks the button as its onClick would, in a frame that also counts as a touch on the screen;
    /// a button with press and release triggers gets the press in that frame, then the release and the click in the next.
    /// </summary>
    public static void Tap(string name)
    {
        if (!CanTap(name))
        {
            Console.WriteLine("Nothing called '" + name + "' can be tapped now.");
            return;
        }
        var button = SceneBuilder.Buttons[name];
        bool triggers = SceneBuilder.Triggers.TryGetValue(button.target, out var trigger);
        Engine.Frame(() =>
        {
            Input.Touch(new Vector2(Screen.width / 2f, Screen.height / 2f));
            if (triggers) trigger.press();
            else button.click();
        });
        if (triggers) Engine.Frame(() =>
        {
            trigger.release();
            button.click();
        });
    }

    public static bool CanTap(string name) => SceneBuilder.Buttons.TryGetValue(name, out var button) && Reachable(button.target);

    /// <summary>Sends the pause a phone sends when the player leaves the game, and ends the start.</summary>
    public static void Leave()
    {
        Engine.ApplicationPause(true);
        Quit = true;
    }

    private static void Slide(string name, float value)
    {
        if (!SceneBuilder.Sliders.TryGetValue(name, out var slider) || !Reachable(slider.slider.gameObject))
        {
            Console.WriteLine("No slider called '" + name + "' is shown now.");
            return;
        }
        Engine.Frame(() =>
        {
            slider.slider.value = value;
            slider.changed();
        });
    }

    public static void Wait(float seconds)
    {
        double end = Time.timeAsDouble + seconds;
        while (Time.timeAsDouble < end - 1e-6 && !Quit) Engine.Frame();
    }

    private static bool Reachable(GameObject go)
    {
        var top = SceneBuilder.Overlays.LastOrDefault(o => o.overlay.activeInHierarchy);
        return go.activeInHierarchy && (!go.TryGetComponent<Button>(out var button) || button.interactable)
            && (top.overlay == null || top.inside.Any(root => Inside(go.transform, root.transform)));
    }

    private static bool Inside(Transform transform, Transform root) =>
        transform != null && (transform == root || Inside(transform.parent, root));

    private static void Show()
    {
        foreach (var go in Engine.Objects)
            if (go.activeInHierarchy && go.TryGetComponent<Text>(out var text) && !string.IsNullOrEmpty(text.text))
                Console.WriteLine(go.name + ": " + text.text.Replace("\n", "\n    "));
        var taps = SceneBuilder.Buttons.Where(b => Reachable(b.Value.target)).Select(b => b.Key).ToArray();
        Console.WriteLine("tap: " + string.Join(" ", taps.Where(t => !SceneBuilder.Table.Contains(t))));
        int table = taps.Count(SceneBuilder.Table.Contains);
        if (table > 0) Console.WriteLine("tap on the table: " + table + " bet positions (0 to 36, split-A-B, street-A-B-C, corner-A-B-C-D, line-A-B-C-D-E-F, trio-0-1-2, trio-0-2-3, first-four, 1to18, 19to36, even, odd, red, black, 1st12, 2nd12, 3rd12, 2to1-1, 2to1-2, 2to1-3)");
        var sliders = SceneBuilder.Sliders.Where(s => Reachable(s.Value.slider.gameObject)).Select(s => s.Key + " " + s.Value.slider.value.ToString("0.00", CultureInfo.InvariantCulture)).ToArray();
        if (sliders.Length > 0) Console.WriteLine("slide: " + string.Join(", ", sliders));
    }
}
