/*
 * End-to-end tests, one for each job a player does, each played through Play. Play starts the game
 * from the intro, sends console commands (tap, touch, wait, slide, key, quit), and then checks the
 * active scene, visible texts, PlayerController.Data, scheduled notifications and logged errors.
 * ToGame and ToMenu change the saved data before entering, so each test starts from a known
 * balance and state. Play seeds the random generator with a fixed value, so spin outcomes are the
 * same on every run. Payout rebuilds the expected winnings of a spin from the rules in Bets.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played through the scenes that the start builds, with its commands.</summary>
public class JobTests
{
    /// <summary>
    /// Returns what one chip on a field pays for a winning number, or 0 when the field does not
    /// cover it. J09 expects the balance to be the start, minus the stakes, plus the sum of these
    /// values.
    /// </summary>
    private static int Payout(int field, int chipValueId, int number) =>
        Bets.IsSelectedFieldNumber(field, number) ? Bets.GetWinValue(field, chipValueId) : 0;

    [Fact]
    public void J01_IntroFadesInItsLogoAndTapsSkipToTheMenu()
    {
        using var play = new Play();
        // After 1.2 s the logo should be more than half faded in.
        play.Start().Do("wait 1.2");
        Assert.True(play.Object("logo").GetComponent<CanvasGroup>().alpha > 0.5f);
        // The first touch only moves on to the splash, which is still in SceneIntro; the second
        // touch leads to the menu.
        play.Do("touch", "wait 1.8");
        Assert.True(play.Object("splash").GetComponent<CanvasGroup>().alpha > 0f);
        Assert.Equal("SceneIntro", play.Scene);
        play.Do("touch", "wait 1");
        Assert.Equal("SceneMenu", play.Scene);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J02_FirstRunWritesDefaultsAndLaterRunsLoadThem()
    {
        using var play = new Play();
        play.Start();
        // The first start writes save.gd with the defaults: the starting chips, and the tutorial
        // switched on.
        Assert.True(File.Exists(Path.Combine(play.Folder, "save.gd")));
        Assert.Equal(Chips.DEFAULT_CHIPS, PlayerController.Data.balance);
        Assert.True(PlayerController.Data.tutorial);
        PlayerController.Data.balance = 1234;
        PlayerController.Save();
        // Clearing Data makes the next Start read the file instead of reusing what is in memory.
        PlayerController.Data = null;

        play.Start();
        Assert.Equal(1234, PlayerController.Data.balance);

        string save = Path.Combine(play.Folder, "save.gd");
        byte[] bytes = File.ReadAllBytes(save);
        // Keeping only the first half of the bytes makes the save unreadable. The game should then
        // fall back to the defaults, still reach the menu, and write a save that loads again.
        File.WriteAllBytes(save, bytes.Take(bytes.Length / 2).ToArray());
        play.Start().Do("wait 8");
        Assert.Equal("SceneMenu", play.Scene);
        Assert.Equal(Chips.DEFAULT_CHIPS, PlayerController.Data.balance);
        Assert.True(PlayerController.Load());
    }

    [Fact]
    public void J02_LeavingTheGameSavesTheChipsOnTheTable()
    {
        using var play = new Play();
        // Taps 17 with the default chip and quits. The chip on the table should be saved, and
        // resuming restores a bet of 10.
        play.ToGame().Do("tap 17", "wait 1", "quit");
        Assert.True(PlayerController.Load());
        Assert.Equal(1, PlayerController.Data.savedCurrentChipsCount);
        play.ToGame().Do("wait 1");
        Assert.Equal(10, PlayerController.Data.bet);
        Assert.Empty(play.Errors);
    }

    [Theory]
    [InlineData("de-DE", true, "Töne an")]
    [InlineData("pt-BR", false, "Sons ligados")]
    [InlineData("pt-PT", false, "Sounds on")]
    [InlineData("ja-JP", false, "Sounds on")]
    public void J03_TheDeviceLanguagePicksTheTexts(string culture, bool german, string sounds)
    {
        // Both cultures are saved and restored in finally, so the changed culture cannot leak into
        // later tests.
        var (ui, current) = (CultureInfo.CurrentUICulture, CultureInfo.CurrentCulture);
        try
        {
            // Only de-DE selects German and only pt-BR selects Portuguese; pt-PT and ja-JP get the
            // English texts.
            CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo(culture);
            using var play = new Play();
            play.Start().Do("wait 8");
            Assert.Equal("SceneMenu", play.Scene);
            Assert.Equal(sounds, play.Text("soundsText"));
            Assert.Equal(german, PlayerController.Data.lang == (int)Language.German);
        }
        finally
        {
            CultureInfo.CurrentUICulture = ui;
            CultureInfo.CurrentCulture = current;
        }
    }

    [Fact]
    public void J04_PlayResumesOrStartsOverAfterTheQuestions()
    {
        using var play = new Play();
        // With a fresh save there is nothing to resume, so play goes straight into the game.
        play.Start().Do("wait 8", "tap play", "wait 1");
        Assert.Equal("SceneGame", play.Scene);

        // A saved game brings up the resume question. Answering no, then yes to deleting, starts a
        // new game with the default chips, replacing the 777.
        play.ToMenu(d => { d.savedGame = true; d.balance = 777; }).Do("tap play", "wait 0.5");
        Assert.Equal("Resume the saved game?", play.Text("question"));
        play.Do("tap no", "wait 0.5");
        Assert.Equal("Delete your progress and start a new game?", play.Text("question"));
        play.Do("tap yes", "wait 1");
        Assert.Equal("SceneGame", play.Scene);
        Assert.Equal(Chips.DEFAULT_CHIPS, PlayerController.Data.balance);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J04_MenuScreensSoundsAndExit()
    {
        using var play = new Play();
        play.Start().Do("wait 8");
        Assert.True(play.Object("game").GetComponent<AudioSource>().isPlaying);
        // Turning sounds off stops the music and writes the setting to disk, which the Load that
        // follows checks.
        play.Do("tap sounds");
        Assert.Equal("Sounds off", play.Text("soundsText"));
        Assert.False(play.Object("game").GetComponent<AudioSource>().isPlaying);
        Assert.True(PlayerController.Load());
        Assert.False(PlayerController.Data.sounds);
        play.Do("tap instructions", "wait 0.5");
        Assert.StartsWith("Place your chips", play.Text("instructionsText"));
        play.Do("tap back", "tap about", "wait 0.5");
        Assert.Equal("Version 1.0.0", play.Text("version"));
        // Back from about, then back from the menu, brings up the exit question.
        play.Do("tap back", "wait 0.5", "tap back", "wait 0.5");
        Assert.Equal("Exit the game?", play.Text("question"));
        play.Do("tap yes", "wait 0.5");
        Assert.True(play.Quit);
    }

    [Fact]
    public void J05_PlayIsLockedWithACountdownUntilTheNewChipsTime()
    {
        using var play = new Play();
        // A new-chips time ten minutes ahead keeps play from leaving the menu. The pattern allows
        // 10:00 or 9:5x, because a few seconds may pass before the text is read.
        play.Start().Do("wait 8").ToMenu(d => d.newChipsTime = DateTime.Now.AddMinutes(10).Ticks).Do("tap play", "wait 1");
        Assert.Equal("SceneMenu", play.Scene);
        Assert.Matches("^You get 10000 chips in (10:00|9:5[0-9])$", play.Text("newChipsIn"));

        // Moving the time to now should hide the countdown within half a second and unlock play.
        PlayerController.Data.newChipsTime = DateTime.Now.Ticks;
        play.Do("wait 0.5");
        Assert.False(play.Shown("newChipsIn"));
        play.Do("tap play", "wait 1");
        Assert.Equal("SceneGame", play.Scene);
    }

    [Fact]
    public void J06_OnlyChipsTheFreeBalanceCoversCanBeChosen()
    {
        using var play = new Play();
        // With 120 chips, the 500 chip cannot be chosen: the selection stays at 0 and the chip is
        // dimmed to 0.65 alpha. The 100 chip, id 3, can be chosen and closes the list.
        play.ToGame(d => d.balance = 120).Do("tap chips", "wait 0.5", "tap chip500", "wait 0.5");
        Assert.Equal(0, PlayerController.Data.selectedChipId);
        Assert.Equal(0.65f, play.Object("chip500").GetComponent<Image>().color.a, 2);
        play.Do("tap chip100", "wait 0.5");
        Assert.Equal(3, PlayerController.Data.selectedChipId);
        Assert.False(play.Shown("objChipsTable"));
    }

    [Fact]
    public void J07_ChipsGoOnEveryKindOfPositionUntilTheFundsRunOut()
    {
        using var play = new Play();
        play.ToGame(d => d.balance = 100);
        string[] positions = { "17", "split-17-18", "split-14-17", "street-16-17-18", "corner-17-18-20-21", "line-16-17-18-19-20-21", "trio-0-1-2", "first-four", "red", "2nd12" };
        // Ten positions with the default 10 chip use all 100, leaving a balance of 0.
        play.Do(positions.Select(p => "tap " + p).ToArray()).Do("wait 1");
        Assert.Equal(100, PlayerController.Data.bet);
        Assert.Equal("0", play.Text("balance"));

        // One more bet with no funds left should turn the balance text red and leave the bet at
        // 100.
        play.Do("tap 2to1-1");
        Assert.Equal(new Color(1f, 0f, 0f, 1f), play.Object("balance").GetComponent<Text>().color);
        play.Do("wait 1");
        Assert.Equal(100, PlayerController.Data.bet);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J09_SpinPaysTheBetsOnTheNumberTheBallFinds()
    {
        using var play = new Play();
        // Three 100 chips go on red, 17 and the first dozen, 300 in all. The tap on 5 during the
        // spin must not add a bet.
        play.ToGame(d => d.balance = 1000).Do("tap chips", "wait 0.5", "tap chip100", "wait 0.5", "tap red", "tap 17", "tap 1st12", "wait 0.5", "tap spin", "wait 2", "tap 5");
        // The winning number shows, hides, and then the win or lose dialog follows. The touch
        // dismisses it, and the long wait lets the table clear.
        Assert.True(play.WaitUntil(() => play.Shown("winningNumber"), 15));
        int number = int.Parse(play.Text("winningNumber"));
        Assert.True(play.WaitUntil(() => !play.Shown("winningNumber"), 5));
        Assert.False(play.Object("partSystemWinningNumber").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(play.WaitUntil(() => play.Shown("dialogWin") || play.Shown("dialogLose"), 5));
        play.Do("wait 4.3", "touch", "wait 20");

        int won = Payout(Bets.ID_DOWN_BET_RED, 3, number) + Payout(17, 3, number) + Payout(Bets.ID_UP_BET_1ST_12, 3, number);
        Assert.Equal(1000 - 300 + won, PlayerController.Data.balance);
        Assert.Equal(number, PlayerController.Data.lastNumbers[0]);
        Assert.Equal(number.ToString(), play.Text("number"));
        Assert.Equal(0, PlayerController.Data.bet);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J10_StatisticsShowTheLastNumbersAndResults()
    {
        using var play = new Play();
        play.ToGame(d =>
        {
            d.savedGame = true;
            d.lastNumbersCount = 2;
            d.lastNumbers[0] = 5;
            d.lastNumbers[1] = 0;
            d.resultLastSpin = -100;
        }).Do("wait 1.5", "tap statistics", "wait 0.5");
        // Reads every Text under the parent of the first statistics entry in child order, so the
        // last numbers are listed newest first.
        var numbers = play.Object("statisticsNumber0").transform.parent.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        Assert.Equal(new[] { "5", "0" }, numbers);
        Assert.Equal("-100", play.Text("lastSpinResult"));
        // The session result is 0, because this session has not had a spin yet.
        Assert.Equal("0", play.Text("sessionResult"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J11_GameOverBelowTenChipsThenNewChipsAfterTheTimer()
    {
        using var play = new Play();
        // Ten chips on 0 out of 15 leaves 5 after the seeded spin loses, which is below the ten
        // needed to play.
        play.ToGame(d => d.balance = 15).Do("tap 0", "wait 0.5", "tap spin");
        Assert.True(play.WaitUntil(() => play.Shown("dialogGameOver"), 40));
        // Game over sets a 15-minute wait for new chips and schedules the reminder notification.
        Assert.InRange(new TimeSpan(PlayerController.Data.newChipsTime - DateTime.Now.Ticks).TotalMinutes, 14.9, 15.1);
        Assert.Contains(NotificationManager.Scheduled.Values, n => n.EndsWith("Your new chips are waiting for you!"));
        play.Do("wait 5");
        Assert.Matches("^(15:00|14:5[0-9])$", play.Text("objNewChipsTime"));

        // Moving the time to now should pay NEW_CHIPS on top of the 5 left.
        PlayerController.Data.newChipsTime = DateTime.Now.Ticks;
        Assert.True(play.WaitUntil(() => PlayerController.Data.balance == 5 + Chips.NEW_CHIPS, 10));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J12_LuckyWheelSpinsStopsOnATapAndPaysItsWin()
    {
        using var play = new Play();
        play.ToGame().Do("tap luckyWheel", "wait 1");
        var lights = new System.Collections.Generic.HashSet<Sprite>();
        // Over 20 waits of 0.05 s, the first light should switch between exactly two sprites.
        for (int frame = 0; frame < 20; frame++) lights.Add(play.Do("wait 0.05").Object("light0").GetComponent<Image>().sprite);
        Assert.Equal(2, lights.Count);
        play.Do("tap luckySpin", "wait 0.7", "touch");
        Assert.True(play.WaitUntil(() => play.Shown("luckyWinValue"), 20));
        // The win is shown with thousands separators, so it is parsed with them and the invariant
        // culture.
        int win = int.Parse(play.Text("luckyWinValue"), NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
        play.Do("wait 2", "touch", "wait 0.7", "touch");
        Assert.True(play.WaitUntil(() => PlayerController.Data.balance == Chips.DEFAULT_CHIPS + win, 10));
        play.Do("wait 1");
        Assert.True(play.CanTap("chips"));
        play.Do("wait 7");

        Assert.False(play.Shown("luckyWheel"));
        Assert.Equal(Chips.DEFAULT_CHIPS + win, PlayerController.Data.balance);
        Assert.Matches("^(8:00:00|7:59:5[0-9])$", play.Text("freeSpinTime"));
        // After the spin, the next free spin is eight hours away, and a notification entry
        // starting with that delay is scheduled.
        Assert.Contains(NotificationManager.Scheduled.Values, n => n.StartsWith("0.08:00:00|") && n.EndsWith("Your free spin of the lucky wheel is ready!"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J13_DailyRewardOpensAndTodaysItemPays()
    {
        using var play = new Play();
        // An old reward date makes the daily reward due. Quitting and starting again makes the
        // game check it on entry.
        play.ToGame(d => d.dailyRewardLastDate = DateTime.MinValue.Ticks).Do("wait 1.5", "quit");
        play.Start().Do("wait 8", "tap play", "wait 0.5");
        if (play.CanTap("yes")) play.Do("tap yes", "wait 0.5");
        play.Do("wait 1.5");
        Assert.True(play.Shown("dailyReward"));
        Assert.Equal(0, PlayerController.Data.dailyRewardCounter);
        // Tapping another day's item must not claim the reward; only today's item, day1, pays
        // 1000.
        play.Do("tap day2", "wait 0.5");
        Assert.False(PlayerController.Data.dailyRewardClaimed);
        play.Do("tap day1", "wait 8");

        Assert.True(PlayerController.Data.dailyRewardClaimed);
        Assert.Equal(Chips.DEFAULT_CHIPS + 1000, PlayerController.Data.balance);
        Assert.False(play.Shown("dailyReward"));
        Assert.All(PlayerController.Data.notificationsIdDailyReward, id => Assert.True(NotificationManager.Scheduled.ContainsKey(id)));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J14_OptionsTabsVolumesAndQuit()
    {
        using var play = new Play();
        play.ToGame().Do("tap options", "wait 0.5", "tap support", "wait 0.5");
        Assert.Equal("Version 1.0.0", play.Text("version"));
        // Sliders set the volumes. Music is checked in the saved file, and sound on the click
        // source.
        play.Do("tap settings", "slide music 0.3", "slide sound 0.6", "tap optionsClose", "wait 0.5");
        Assert.True(PlayerController.Load());
        Assert.Equal(0.3f, PlayerController.Data.musicVolume);
        Assert.Equal(0.6f, play.Object("soundClick").GetComponent<AudioSource>().volume);

        // Escape opens the quit dialog; no closes it, and yes from the options quits.
        play.Do("key escape", "wait 0.5");
        Assert.Equal("Quit the game?", play.Text("question"));
        play.Do("tap quitNo", "wait 0.5");
        Assert.False(play.Shown("dialogQuit"));
        play.Do("tap options", "wait 0.5", "tap optionsQuit", "wait 0.5", "tap quitYes");
        Assert.True(play.Quit);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J17_TutorialLeadsThroughChipRedAndSpinThenEnds()
    {
        using var play = new Play();
        // Choosing chip10 moves the tutorial to step 2; the chip50, red and spin steps follow.
        play.Start().Do("wait 8", "tap play", "wait 2", "tap tutorialChips", "wait 1", "tap chip10", "wait 0.5");
        Assert.Equal(2, PlayerController.Data.tutorialStep);
        play.Do("tap chip50", "wait 1", "tap tutorialRed", "wait 0.5");
        Assert.Equal(50, PlayerController.Data.bet);
        play.Do("tap tutorialSpin");
        Assert.True(play.WaitUntil(() => !PlayerController.Data.tutorial, 40));
        play.Do("wait 1");

        // The seeded spin lands on red, so the 50 bet on red wins 50 and the tutorial ends.
        Assert.Equal(Bets.NumberColor.Red, Bets.GetNumberColor(PlayerController.Data.lastNumbers[0]));
        Assert.Equal(Chips.DEFAULT_CHIPS + 50, PlayerController.Data.balance);
        Assert.False(play.Shown("tutorial"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J18_PiggyBankShowsItsBalanceAndBreaksIntoTheBalance()
    {
        using var play = new Play();
        // Breaking the bank moves its 500 into the balance, empties it and leaves it untappable.
        play.ToGame(d => d.piggyBankBalance = 500);
        Assert.Equal("500", play.Text("piggyBankBalance"));
        play.Do("tap piggyBank", "wait 1");
        Assert.Equal(Chips.DEFAULT_CHIPS + 500, PlayerController.Data.balance);
        Assert.Equal(0, PlayerController.Data.piggyBankBalance);
        Assert.False(play.CanTap("piggyBank"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J19_TheShadeClosesTheChipsListAndStatistics()
    {
        using var play = new Play();
        // While the chip list is open, a tap on 17 places no bet; the shade closes the list.
        play.ToGame().Do("tap chips", "wait 0.5", "tap 17");
        Assert.True(play.Shown("objChipsTable"));
        Assert.Equal(0, PlayerController.Data.bet);
        play.Do("tap shade", "wait 0.5");
        Assert.False(play.Shown("objChipsTable"));
        play.Do("tap statistics", "wait 0.5");
        Assert.True(play.Shown("objStatisticsDialog"));
        play.Do("tap shade", "wait 0.5");
        Assert.False(play.Shown("objStatisticsDialog"));
        Assert.True(play.CanTap("spin"));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J21_DecorationsMoveEveryFrame()
    {
        using var play = new Play();
        play.Start().Do("wait 8", "tap play", "wait 3");
        Func<object>[] decorations =
        {
            () => play.Object("objLightCanvasGroup").GetComponent<CanvasGroup>().alpha,
            () => play.Object("glowNoMask").transform.localRotation,
            () => play.Object("sparkle").GetComponent<Image>().sprite,
            () => play.Object("arrowBtnChips").transform.localPosition,
        };
        // Each decoration gets its own set of seen values. Over 15 waits of 0.02 s, every set must
        // hold more than one value.
        var seen = decorations.Select(_ => new System.Collections.Generic.HashSet<object>()).ToArray();
        for (int frame = 0; frame < 15; frame++)
        {
            for (int i = 0; i < decorations.Length; i++) seen[i].Add(decorations[i]());
            play.Do("wait 0.02");
        }
        Assert.All(seen, values => Assert.True(values.Count > 1));
        Assert.False(play.Shown("objGlow"));
        // The glow starts hidden, appears within 6 s, then hides again within 3 s.
        Assert.True(play.WaitUntil(() => play.Shown("objGlow"), 6));
        Assert.True(play.WaitUntil(() => !play.Shown("objGlow"), 3));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J05_TheRewardedVideoGivesTheAwaitedChipsAtOnce()
    {
        using var play = new Play();
        play.Start().Do("wait 8").ToMenu(d =>
        {
            // While new chips are awaited, the video should move their time to now and save it, so
            // that entering the game pays them.
            d.newChipsTime = DateTime.Now.AddMinutes(10).Ticks;
            d.newChipsExpected = true;
            d.balance = 5;
        }).Do("tap video", "wait 0.5");
        Assert.True(PlayerController.Load());
        Assert.True(PlayerController.Data.newChipsTime <= DateTime.Now.Ticks);

        play.Do("tap play", "wait 1");
        Assert.Equal("SceneGame", play.Scene);
        Assert.True(play.WaitUntil(() => PlayerController.Data.balance == 5 + Chips.NEW_CHIPS, 10));
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J08_DoubleUndoClearAndRebetTheBets()
    {
        using var play = new Play();
        // 100 on 17 and 100 on red make 200, and each double then doubles the bet. The third
        // double would need 800 more than the 200 left, so the bet stays at 800.
        play.ToGame(d => d.balance = 1000).Do("tap chips", "wait 0.5", "tap chip100", "wait 0.5", "tap 17", "tap red", "tap double", "wait 1");
        Assert.Equal(400, PlayerController.Data.bet);
        play.Do("tap double", "wait 1");
        Assert.Equal(800, PlayerController.Data.bet);
        play.Do("tap double", "wait 1");
        Assert.Equal(800, PlayerController.Data.bet);
        play.Do("tap undo", "wait 1");
        Assert.Equal(400, PlayerController.Data.bet);
        play.Do("tap undo", "wait 1");
        Assert.Equal(200, PlayerController.Data.bet);
        // Undo steps back one double at a time. Clear empties the table and leaves undo
        // untappable.
        play.Do("tap clear", "wait 1");
        Assert.Equal(0, PlayerController.Data.bet);
        Assert.False(play.CanTap("undo"));

        // After a spin, rebet restores last round's 100 on 17.
        play.Do("tap 17", "wait 0.5", "tap spin", "wait 40", "tap rebet", "wait 1");
        Assert.Equal(100, PlayerController.Data.bet);

        // Fifteen 10 chips on black make 150. Double is expected to leave the bet at 150, and undo
        // removes a single 10.
        play.Do("tap clear", "tap chips", "wait 0.5", "tap chip10", "wait 0.5").Do(Enumerable.Repeat("tap black", 15).ToArray());
        play.Do("tap double", "wait 1");
        Assert.Equal(150, PlayerController.Data.bet);
        play.Do("tap undo", "wait 1");
        Assert.Equal(140, PlayerController.Data.bet);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J15_PauseStopsTheGameUntilResumedOrQuitToTheMenu()
    {
        using var play = new Play();
        play.ToGame().Do("tap 17");
        Assert.True(play.Object("game").GetComponent<AudioSource>().isPlaying);
        Assert.False(play.CanTap("resume"));
        // A spin tapped while paused is ignored, so the state stays Idle.
        play.Do("tap pause", "wait 0.5", "tap spin");
        Assert.True(GameController.paused);
        Assert.Equal(GameController.GameState.Idle, GameController.currentGameState);
        play.Do("tap pauseSounds", "tap pauseInstructions", "wait 0.5");
        Assert.False(PlayerController.Data.sounds);
        Assert.StartsWith("Place your chips", play.Text("instructionsText"));
        play.Do("tap pauseBack", "wait 0.5", "tap resume", "wait 0.5");
        Assert.False(GameController.paused);
        Assert.False(play.CanTap("resume"));

        play.Do("tap pause", "wait 0.5", "tap quitToMenu", "wait 0.5");
        Assert.Equal("Quit to the menu?", play.Text("question"));
        play.Do("tap pauseYes", "wait 0.5");
        Assert.Equal("SceneMenu", play.Scene);
        Assert.False(GameController.paused);
        Assert.Empty(play.Errors);
    }

    [Fact]
    public void J16_LayoutSwitchesBetweenTheClassicAndTheFrenchTable()
    {
        using var play = new Play();
        play.ToGame(d => d.balance = 1000).Do("tap chips", "wait 0.5", "tap chip500", "wait 0.5");
        var table = play.Object("canvasLayout").transform;
        var classic = table.position;
        // Switching the layout moves the table and keeps the chosen chip. Switching back returns
        // the table to exactly its first position.
        play.Do("tap layout", "wait 1");
        Assert.NotEqual(classic, table.position);
        Assert.Equal(3, PlayerController.Data.selectedChipId);
        play.Do("tap layout", "wait 1");
        Assert.Equal(classic, table.position);
        Assert.Empty(play.Errors);
    }
}
