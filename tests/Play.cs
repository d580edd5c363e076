using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scenes that the start builds with the start's own commands, in a save folder of its
/// own, and notes every error and exception the game logs.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "roulette-tests", Guid.NewGuid().ToString("N"));
    public readonly List<string> Errors = new List<string>();

    /// <summary>True once the game has called Application.Quit.</summary>
    public bool Quit { get; private set; }

    public Play()
    {
        Directory.CreateDirectory(Folder);
        Application.persistentDataPath = Folder;
        Application.logMessageReceived += Log;
        Application.quitting += Quitting;
        GameController.paused = false;
        UnityEngine.Random.InitState(7);
    }

    private void Quitting() => Quit = true;

    private void Log(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception) Errors.Add(condition);
    }

    public string Scene => SceneManager.GetActiveScene().name;

    public Play Start()
    {
        GameConsole.Start(Folder);
        return this;
    }

    /// <summary>Saves the data as set, then starts again from the intro into the menu.</summary>
    public Play ToMenu(Action<PlayerController.PlayerData> setup)
    {
        setup(PlayerController.Data);
        PlayerController.Save();
        return Start().Do("wait 8");
    }

    /// <summary>From the intro to the menu, then into the game (resuming a saved one) with the saved data set as given (no tutorial, today's reward claimed).</summary>
    public Play ToGame(Action<PlayerController.PlayerData> setup = null)
    {
        Start().Do("wait 8");
        PlayerController.Data.tutorial = false;
        PlayerController.Data.dailyRewardLastDate = DateTime.Now.Ticks;
        PlayerController.Data.dailyRewardClaimed = true;
        setup?.Invoke(PlayerController.Data);
        PlayerController.Save();
        Do("tap play", "wait 0.5");
        if (CanTap("yes")) Do("tap yes", "wait 0.5");
        return Do("wait 0.5");
    }

    public Play Do(params string[] commands)
    {
        foreach (string command in commands) GameConsole.Run(command);
        return this;
    }

    /// <summary>Waits a tenth of a second at a time until the condition holds, at most the given seconds.</summary>
    public bool WaitUntil(Func<bool> condition, float seconds)
    {
        for (float waited = 0f; waited < seconds; waited += 0.1f)
        {
            if (condition()) return true;
            Do("wait 0.1");
        }
        return condition();
    }

    public GameObject Object(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    /// <summary>The text of the active object of that name, or null when none shows.</summary>
    public string Text(string name) =>
        Engine.Objects.Where(o => o.name == name && o.activeInHierarchy && o.TryGetComponent<Text>(out _)).Select(o => o.GetComponent<Text>().text).FirstOrDefault();

    public bool Shown(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);

    public bool CanTap(string name) => GameConsole.CanTap(name);

    public void Dispose()
    {
        Application.logMessageReceived -= Log;
        Application.quitting -= Quitting;
        GameController.paused = false;
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
