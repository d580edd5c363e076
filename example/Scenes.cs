/*
 * The three scenes, built in code in place of Unity's scene files: which scripts share an object,
 * what their inspector fields point at, which objects are inactive at load, and which method each
 * button calls. Names given to Click are the names the start's tap command takes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes registered with the engine. Each builder starts with a fresh
/// SceneBuilder, which empties the static tap, slider, trigger and overlay tables left by the
/// previous scene, so only the loaded scene's controls can be tapped.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set while the game scene is built and read by Position's setup, which runs during that same
    /// build. They keep the last game scene's highlights after another scene loads, until the next
    /// game build replaces them.
    /// </summary>
    private static GameObject[] numberHighlights, outsideHighlights;

    /// <summary>
    /// Must run before the engine loads any of these names; the console's start calls it just
    /// before loading SceneIntro.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("SceneIntro", BuildIntro);
        Engine.RegisterScene("SceneMenu", BuildMenu);
        Engine.RegisterScene("SceneGame", BuildGame);
    }

    private static void BuildIntro()
    {
        var b = new SceneBuilder();
        var intro = b.Make("intro");
        // Fields assigned in a setup are no longer null when WireAll runs, so wiring leaves them
        // alone and fills only the script's other empty public fields.
        b.Script<IntroScript>(intro, s =>
        {
            s.logoDallefen = b.Text("logo", intro, "[logo]");
            s.splash = b.Text("splash", intro, "[splash]");
        });
        b.Script<PlayerController>(intro);
        b.WireAll();
    }

    private static void BuildMenu()
    {
        var b = new SceneBuilder();
        // Sharing it as game makes every still-empty field called game point at this one object;
        // the Menu helper also sets that field in each button's setup.
        var game = b.Share("game", b.Make("game"));
        var menu = b.Script<MenuController>(game);
        b.Script<PlayerController>(game);
        b.Script<MenuNewChipsController>(game);
        game.AddComponent<AudioSource>().playOnAwake = true;

        // mainMenu is made at the root and the four main buttons become its children, so while it
        // is inactive they are not activeInHierarchy and tap refuses them.
        var mainMenu = b.Shared("mainMenu", null);
        Menu(b, game, "play", b.Shared("btnPlay", mainMenu), s => s.PressedPlay());
        Menu(b, game, "instructions", b.Shared("btnInstructions", mainMenu), s => s.PressedInstructions());
        Menu(b, game, "sounds", b.Shared("btnSounds", mainMenu), s => s.PressedSounds());
        Menu(b, game, "about", b.Shared("btnAbout", mainMenu), s => s.PressedAbout());
        // Back, yes and no are made at the root, so whether they can be tapped does not follow
        // mainMenu's state.
        Menu(b, game, "back", b.Shared("btnBack", null), s => s.PressedBack());
        Menu(b, game, "yes", b.Shared("btnYes", null), s => s.PressedYes());
        Menu(b, game, "no", b.Shared("btnNo", null), s => s.PressedNo());
        // Shared returns the btnPlay made above and ignores the null parent, which matters only on
        // first creation; if this line ran before the Menu calls, btnPlay would be made at the
        // root instead of under mainMenu.
        b.Share("playBtnText", b.Text("playText", b.Shared("btnPlay", null), "Play"));
        b.Share("btnSoundsText", b.Text("soundsText", b.Shared("btnSounds", null), string.Empty));
        b.Share("objVersionText", b.Text("version", b.Shared("about", null), string.Empty));
        // The inner call runs first: it makes instructions at the root, then the scroll view under
        // it, then the text under the scroll view.
        b.Share("objInstructionsText", b.Text("instructionsText", b.Shared("objInstructionsScrollView", b.Shared("instructions", null)), string.Empty));
        // The three question texts are not shared, so no field receives them. They all print as
        // question in show and are told apart only by which dialog is active.
        b.Text("question", b.Shared("exitQuestion", null), "Exit the game?");
        b.Text("question", b.Shared("resumeQuestion", null), "Resume the saved game?");
        b.Text("question", b.Shared("deleteProgressQuestion", null), "Delete your progress and start a new game?");

        var newChips = b.Shared("objNewChips", mainMenu);
        b.Share("objNewChipsCounterText", b.Text("newChipsIn", newChips, string.Empty));
        b.Share("objNoInternetInfo", b.Text("noInternet", newChips, "No internet connection"));
        b.Button<RewardedVideoButtonScript>("video", b.Shared("objRewardedVideoBtn", newChips), s => s.PressedBtnRewardedVideo(), s => s.game = game);
        // Shared with a null parent returns the video button made just above, so the icon is its
        // child and is hidden along with it.
        b.Button<RewardedVideoIconScript>("videoIcon", b.Make("rewardedVideoIcon", b.Shared("objRewardedVideoBtn", null)), s => s.PressedRewardedVideoIcon(), s => s.game = game);
        b.WireAll();
    }

    /// <summary>
    /// Used by both the menu and the game scene. The script's game field is set in the setup,
    /// before the click is recorded in Buttons under tapName.
    /// </summary>
    private static void Menu(SceneBuilder b, GameObject game, string tapName, GameObject button, Action<MenuButtonsScript> click) =>
        b.Button(tapName, button, click, s => s.game = game);

    private static void Game(SceneBuilder b, GameObject game, string tapName, GameObject button, Action<GameButtonsScript> click) =>
        b.Button(tapName, button, click, s => s.game = game);

    /// <summary>
    /// Makes a root object whose Image carries the colour; callers share it so that script fields
    /// of that name read the colour from it.
    /// </summary>
    private static GameObject Swatch(SceneBuilder b, string name, Color color)
    {
        var go = b.Make(name);
        go.AddComponent<Image>().color = color;
        return go;
    }

    /// <summary>
    /// Scripts are added first and wired last. The objects built in between are shared by name, and
    /// the final Wire and WireAll fill only fields that are still empty, so a non-null assignment
    /// made here is kept.
    /// </summary>
    private static void BuildGame()
    {
        var b = new SceneBuilder();
        var game = b.Share("game", b.Make("game"));
        var gameController = b.Script<GameController>(game);
        b.Script<PlayerController>(game);
        b.Script<LayoutScript>(game);
        b.Script<RouletteAnimationScript>(game);
        var chipsList = b.Script<ChipsListScript>(game);
        var statistics = b.Script<StatisticsScript>(game);
        var lastNumbers = b.Script<LastNumbersScript>(game);
        b.Script<DialogAnimationScript>(game);
        var options = b.Script<OptionsScript>(game);
        var pause = b.Script<PauseMenuController>(game);
        b.Script<DailyRewardScript>(game);
        b.Script<FreeSpinScript>(game);
        game.AddComponent<AudioSource>().playOnAwake = true;

        // Top and bottom controls
        var controlsUp = b.Shared("controlsUp", null);
        var controlsDown = b.Shared("controlsDown", null);
        b.Share("objBalance", b.Text("balance", controlsUp, string.Empty));
        // totalValue names the same balance text, so fields of either name point at one object.
        b.Share("totalValue", b.Shared("objBalance", null));
        b.Share("objBet", b.Text("bet", controlsUp, string.Empty));
        b.Share("objTextTotalChips", b.Text("totalChipsLabel", controlsUp, "Total chips"));
        b.Share("objTextBet", b.Text("betLabel", controlsUp, "Bet"));
        var dialogBalance = b.Shared("dialogBalance", controlsUp);
        b.Share("dialogBalanceValue", b.Text("chipsListBalance", dialogBalance, string.Empty));
        b.Share("dialogBetValue", b.Text("chipsListBet", dialogBalance, string.Empty));
        var btnPlay = b.Shared("btnPlay", controlsDown);
        Game(b, game, "spin", btnPlay, s => s.PressedPlay());
        var spinLight = b.Script<BtnSpinController>(btnPlay);
        // With a trigger on btnPlay, tapping spin takes two frames: the touch and ShowLight in the
        // first, then HideLight and PressedPlay in the second.
        b.Trigger(btnPlay, spinLight.ShowLight, spinLight.HideLight);
        // The start and end points sit 150 units left and right of the button centre, 300 apart,
        // as children of btnPlay.
        b.Script<ObjectGlowScript>(b.Make("spinShine", btnPlay), s =>
        {
            s.startPosition = b.Make("shineStart", btnPlay);
            s.startPosition.transform.localPosition = new Vector3(-150f, 0f, 0f);
            s.endPosition = b.Make("shineEnd", btnPlay);
            s.endPosition.transform.localPosition = new Vector3(150f, 0f, 0f);
        });
        Game(b, game, "chips", b.Shared("btnChips", controlsDown), s => s.PressedChips());
        Game(b, game, "rebet", b.Shared("btnRebet", controlsDown), s => s.PressedRebet());
        Game(b, game, "undo", b.Shared("btnUndo", controlsDown), s => s.PressedUndo());
        Game(b, game, "clear", b.Shared("btnClear", controlsDown), s => s.PressedClear());
        // Buttons made with Make are not entered in the shared table, so a field of the same name
        // would be wired to a separate new object rather than to these.
        Game(b, game, "double", b.Make("btnDouble", controlsDown), s => s.PressedDouble());
        Game(b, game, "pause", b.Make("btnPause", controlsUp), s => s.PressedPause());
        Game(b, game, "options", b.Make("btnOptions", controlsUp), s => s.PressedOptions());
        Game(b, game, "layout", b.Make("btnChangeLayout", controlsUp), s => s.PressedChangeLayout());
        // Sharing it as btn gives this button to every still-empty field named btn. The lucky
        // wheel's button controller sets its own btn before wiring, so it keeps btnSpin.
        var btnLuckyWheel = b.Share("btn", b.Make("btnLuckyWheel", controlsUp)); // FreeSpinScript.btn
        Game(b, game, "luckyWheel", btnLuckyWheel, s => s.PressedLuckyWheel());
        var freeSpinIn = b.Share("objFreeSpinIn", b.Text("freeSpinIn", btnLuckyWheel, "Free spin in"));
        b.Share("objTextFreeSpinTime", b.Text("freeSpinTime", freeSpinIn, string.Empty));
        b.Share("objSpinNow", b.Text("spinNow", btnLuckyWheel, "Spin now!"));
        // objGlow is made under the glow object and content under objGlow, raised 50 units. The
        // setup runs at once, so these fields are already filled before btnGlow is wired below.
        b.Script<GlowController>(b.Shared("btnGlow", btnLuckyWheel), s =>
        {
            s.objGlow = b.Make("objGlow", s.gameObject);
            s.content = b.Make("content", s.objGlow);
            s.content.transform.localPosition = new Vector3(0f, 50f, 0f);
        });
        // Listing center as local gives the glow script its own center object under btnGlow
        // instead of an object shared under that name. Wiring it here settles that before WireAll.
        b.Wire(b.Shared("btnGlow", null), "center");
        var statisticsPanel = b.Shared("statistics", null);
        var btnStatistics = b.Shared("btnStatistics", statisticsPanel);
        Game(b, game, "statistics", btnStatistics, s => s.PressedStatistics());
        var statisticsLight = b.Script<BtnStatisticsScript>(btnStatistics);
        b.Trigger(btnStatistics, statisticsLight.SetActive, statisticsLight.SetInactive);

        // Table: the 154 bet positions and their highlights
        var canvasLayout = b.Share("objCanvas", b.Shared("canvasLayout", null));
        // Index n holds the highlight for number n, with 0 using the Zero type; Position looks
        // them up by number.
        var highlightNumbers = Enumerable.Range(0, 37).Select(n => Highlight(b, "highlight" + n, canvasLayout, n == 0 ? LayoutHighlightScript.HighlightType.Zero : LayoutHighlightScript.HighlightType.Number)).ToArray();
        var highlightOutside = Enumerable.Range(0, 12).Select(i => Highlight(b, "highlightOutside" + i, canvasLayout, LayoutHighlightScript.HighlightType.GroupLine)).ToArray();
        // These static fields must be set before the first Position call, because its setup reads
        // them while the button is being made.
        numberHighlights = b.Share("highlightNumbers", highlightNumbers);
        outsideHighlights = b.Share("highlightOutsidePositions", highlightOutside);
        Position(b, game, "0", 0, -1, canvasLayout, s => { s.insideBet = Bets.InsideBet.OneNumber; s.number = 0; });
        for (int n = 1; n <= 36; n++)
        {
            int number = n;
            Position(b, game, n.ToString(), n, n, canvasLayout, s => { s.insideBet = Bets.InsideBet.OneNumber; s.number = number; });
        }
        // Horizontal and vertical splits share the split prefix and are told apart only by the
        // part of the tap name taken from the enum value's name.
        Positions<Bets.TwoNumbersHorizontal>(b, game, "split", Bets.ID_TWO_NUMBERS_HORIZONTAL_1_2, canvasLayout, (s, v) => { s.insideBet = Bets.InsideBet.TwoNumbers; s.twoNumbers = Bets.TwoNumbers.Horizontal; s.twoNumbersHorizontal = v; });
        Positions<Bets.TwoNumbersVertical>(b, game, "split", Bets.ID_TWO_NUMBERS_VERTICAL_1_4, canvasLayout, (s, v) => { s.insideBet = Bets.InsideBet.TwoNumbers; s.twoNumbers = Bets.TwoNumbers.Vertical; s.twoNumbersVertical = v; });
        Positions<Bets.ThreeNumbers>(b, game, "street", Bets.ID_THREE_NUMBERS_1_2_3, canvasLayout, (s, v) => { s.insideBet = Bets.InsideBet.ThreeNumbers; s.threeNumbers = v; });
        Positions<Bets.FourNumbers>(b, game, "corner", Bets.ID_FOUR_NUMBERS_1_2_4_5, canvasLayout, (s, v) => { s.insideBet = Bets.InsideBet.FourNumbers; s.fourNumbers = v; });
        Positions<Bets.SixNumbers>(b, game, "line", Bets.ID_SIX_NUMBERS_1_2_3_4_5_6, canvasLayout, (s, v) => { s.insideBet = Bets.InsideBet.SixNumbers; s.sixNumbers = v; });
        Positions<Bets.Trio>(b, game, "trio", Bets.ID_TRIO_0_1_2, canvasLayout, (s, v) => { s.insideBet = Bets.InsideBet.Trio; s.trio = v; });
        Position(b, game, "first-four", Bets.ID_FIRST_FOUR, -1, canvasLayout, s => s.insideBet = Bets.InsideBet.FirstFour);
        // Position adds the outside highlight at the field id minus ID_DOWN_BET_1_TO_18, so for
        // every outside id that index must stay within the 12 highlights made above.
        Outside(b, game, "1to18", Bets.OutsideBet.Bet1To18, Bets.ID_DOWN_BET_1_TO_18, canvasLayout);
        Outside(b, game, "even", Bets.OutsideBet.BetEven, Bets.ID_DOWN_BET_EVEN, canvasLayout);
        Outside(b, game, "red", Bets.OutsideBet.BetRed, Bets.ID_DOWN_BET_RED, canvasLayout);
        Outside(b, game, "black", Bets.OutsideBet.BetBlack, Bets.ID_DOWN_BET_BLACK, canvasLayout);
        Outside(b, game, "odd", Bets.OutsideBet.BetOdd, Bets.ID_DOWN_BET_ODD, canvasLayout);
        Outside(b, game, "19to36", Bets.OutsideBet.Bet19To36, Bets.ID_DOWN_BET_19_TO_36, canvasLayout);
        Outside(b, game, "1st12", Bets.OutsideBet.Bet1st12, Bets.ID_UP_BET_1ST_12, canvasLayout);
        Outside(b, game, "2nd12", Bets.OutsideBet.Bet2nd12, Bets.ID_UP_BET_2ND_12, canvasLayout);
        Outside(b, game, "3rd12", Bets.OutsideBet.Bet3rd12, Bets.ID_UP_BET_3RD_12, canvasLayout);
        Outside(b, game, "2to1-1", Bets.OutsideBet.Bet2To1Left, Bets.ID_RIGHT_BET_2_TO_1_BOTTOM, canvasLayout);
        Outside(b, game, "2to1-2", Bets.OutsideBet.Bet2To1Center, Bets.ID_RIGHT_BET_2_TO_1_MIDDLE, canvasLayout);
        Outside(b, game, "2to1-3", Bets.OutsideBet.Bet2To1Right, Bets.ID_RIGHT_BET_2_TO_1_TOP, canvasLayout);
        // The chip template is made inactive at the root, so neither show nor tap ever finds it.
        // It is shared as prefabChip with an Image and a ChipItemScript already on it.
        var prefabChip = b.Share("prefabChip", b.Make("chip", null, false));
        prefabChip.AddComponent<Image>();
        prefabChip.AddComponent<ChipItemScript>();
        b.Share("layoutOpacityNormal", Swatch(b, "opacityNormal", new Color(1f, 1f, 1f, 1f)));
        b.Share("layoutOpacityLow", Swatch(b, "opacityLow", new Color(1f, 1f, 1f, 0.5f)));
        b.Share("layoutOpacityVeryLow", Swatch(b, "opacityVeryLow", new Color(1f, 1f, 1f, 0.25f)));
        b.Share("totalRedColor", Swatch(b, "red", new Color(1f, 0f, 0f, 1f)));
        // The array goes to every still-empty GameObject[] field named objBgColor, in the order
        // green, red, black, which is the same order as the winning-number backgrounds.
        b.Share("objBgColor", new[] { Swatch(b, "green", new Color(0f, 0.5f, 0f)), Swatch(b, "red", new Color(0.8f, 0f, 0f)), Swatch(b, "black", new Color(0f, 0f, 0f)) });

        // Chips list
        var chipsTable = b.Share("chipsList", b.Shared("objChipsTable", null));
        // Each chip taps as chip plus its label; for example, index 7 is chip10K. All three arrays
        // are sized from this list, so adding a label adds one chip with its two lights.
        string[] chipNames = { "10", "25", "50", "100", "500", "1000", "5000", "10K", "25K", "50K", "100K", "500K" };
        chipsList.objChips = new GameObject[chipNames.Length];
        chipsList.objChipsLight = new GameObject[chipNames.Length];
        chipsList.objChipsLight2 = new GameObject[chipNames.Length];
        for (int i = 0; i < chipNames.Length; i++)
        {
            // id copies i, so the setup stores this chip's index. The light is made before the
            // button, so objChipsLight[id] is already filled when the setup reads it.
            int id = i;
            var chip = chipsList.objChips[i] = b.Make("chip" + chipNames[i], chipsTable);
            chipsList.objChipsLight[i] = b.Make("light", chip);
            chipsList.objChipsLight2[i] = b.Make("selected", chip);
            b.Button<ChipInListScript>("chip" + chipNames[i], chip, s => s.SelectChip(), s => { s.game = game; s.chipId = id; s.highlight = chipsList.objChipsLight[id]; });
        }

        // Last numbers strip and statistics dialog
        var strip = b.Share("lastNumbers", b.Shared("lastNumbersWindow", canvasLayout));
        // The strip gets SHOWED_NUMBERS_COUNT plus one slots, each with its own text. Assigning
        // the arrays here keeps Wire from giving these fields its default three-object arrays.
        lastNumbers.objNumber = Enumerable.Range(0, LastNumbers.SHOWED_NUMBERS_COUNT + 1).Select(i => b.Make("last" + i, strip)).ToArray();
        lastNumbers.objNumberValue = lastNumbers.objNumber.Select(n => b.Text("number", n, string.Empty)).ToArray();
        var statisticsDialog = b.Shared("objStatisticsDialog", null);
        var numbersGroup = b.Shared("numbersGroup", statisticsDialog);
        statistics.objNumber = Enumerable.Range(0, LastNumbers.TOTAL_NUMBERS_COUNT).Select(i => b.Make("statisticsNumber" + i, numbersGroup)).ToArray();
        statistics.objNumberValue = statistics.objNumber.Select(n => b.Text("number", n, string.Empty)).ToArray();
        b.Share("resultLastSpinValue", b.Text("lastSpinResult", statisticsDialog, string.Empty));
        b.Share("resultSessionValue", b.Text("sessionResult", statisticsDialog, string.Empty));

        // Where the camera looks at each table and at the wheel
        b.Shared("objCenterClassicLayout", null);
        // These are the anchors for the views: the classic table at the origin, the French one 10
        // units up, and the wheel 18 units to the right. The camera starts at z -10.
        b.Shared("objCenterFrenchLayout", null).transform.position = new Vector3(0f, 10f, 0f);
        b.Shared("objCenterRoulette", null).transform.position = new Vector3(18f, 0f, 0f);

        // Roulette
        var canvasRoulette = b.Shared("canvasRoulette", null);
        b.Shared("roulette", canvasRoulette);
        b.Shared("rouletteCross", canvasRoulette);
        b.Shared("ball", canvasRoulette);

        // Dialogs
        var winningNumber = b.Shared("dialogWinningNumber", null);
        b.Share("dialogWinningNumberValue", b.Text("winningNumber", winningNumber, string.Empty));
        b.Share("dialogWinningNumberBg", new[] { b.Make("green", winningNumber), b.Make("red", winningNumber), b.Make("black", winningNumber) });
        var dialogWin = b.Shared("dialogWin", null);
        b.Shared("dialogWinShine", dialogWin);
        // Builds the Small and Great win dialogs from one pattern. Names such as
        // dialogWinSmallLabel1 and dialogWinGreatValue are shared so that fields of those names
        // find them. Small reads You win and Great reads Big win.
        foreach (string size in new[] { "Small", "Great" })
        {
            var dialog = b.Shared("dialogWin" + size, dialogWin);
            b.Shared("dialogWin" + size + "Stamp", dialog);
            b.Share("dialogWin" + size + "Label1", b.Text("label1", dialog, size == "Small" ? "You" : "Big"));
            b.Share("dialogWin" + size + "Label2", b.Text("label2", dialog, "win"));
            var labelValue = b.Shared("dialogWin" + size + "LabelValue", dialog);
            b.Share("dialogWin" + size + "Value", b.Text(size == "Small" ? "winValue" : "bigWinValue", labelValue, string.Empty));
            b.Shared("dialogWin" + size + "CompleteValue", labelValue);
        }
        var dialogLose = b.Shared("dialogLose", null);
        b.Share("dialogLoseValue", b.Text("loseValue", dialogLose, string.Empty));
        b.Shared("dialogLoseCompleteValue", dialogLose);
        var gameOver = b.Shared("dialogGameOver", null);
        b.Text("label", gameOver, "Game over");
        b.Share("objNewChipsValue", b.Text("newChipsValue", gameOver, string.Empty));
        b.Share("objNewChipsTime", b.Text("newChipsTime", gameOver, string.Empty));
        var dialogNewChips = b.Shared("dialogNewChips", null);
        b.Text("label", dialogNewChips, "New chips!");
        b.Share("dialogNewChipsChip", Enumerable.Range(0, 5).Select(i => b.Make("chip" + i, dialogNewChips)).ToArray());
        var shade = b.Shared("shadow2", null);
        // Tapping shade calls CloseDialogs. The shade is also an overlay that lets itself through,
        // so it stays tappable while it is the top active overlay.
        b.Button<BlurListenerScript>("shade", shade, s => s.CloseDialogs(), s => s.game = game);

        var newChipsInfo = b.Shared("newChipsInfo", controlsUp);
        b.Script<NewChipsInfoScript>(newChipsInfo, s => s.game = game);
        // Listing the two names as local gives NewChipsInfoScript its own plain objects under
        // newChipsInfo instead of the game-over texts shared under those names.
        b.Wire(newChipsInfo, "objNewChipsValue", "objNewChipsTime");

        var piggyBank = b.Make("piggyBank", controlsUp);
        var piggy = b.Script<PiggyBankScript>(piggyBank, s => s.game = game);
        piggy.piggyBankBtn = b.Make("piggyBankBtn", piggyBank);
        piggy.piggyBankBalance = b.Text("piggyBankBalance", piggy.piggyBankBtn, string.Empty);
        // The piggy bank uses Click directly with no button script, so the tap calls
        // BreakPiggyBank on the PiggyBankScript.
        b.Click("piggyBank", piggy.piggyBankBtn, () => piggy.BreakPiggyBank());

        // Options and quit dialog
        var panel = b.Share("canvasOptions", b.Shared("options", null));
        // Share returns the object, so each CanvasGroup goes on the shared label object: alpha 1
        // on labelActive and 0.5 on labelInactive.
        b.Share("labelActive", b.Make("labelActive")).AddComponent<CanvasGroup>().alpha = 1f;
        b.Share("labelInactive", b.Make("labelInactive")).AddComponent<CanvasGroup>().alpha = 0.5f;
        Tab(b, "settings", "labelGameSettings", "contentGameSettings", panel, () => options.PressedGameSettings());
        Tab(b, "rules", "labelRules", "contentRules", panel, () => options.PressedRules());
        Tab(b, "support", "labelSupport", "contentSupport", panel, () => options.PressedSupport());
        // contentGameSettings was made under the options panel by the first Tab call, so both
        // sliders can be reached only while the panel and that content are active.
        options.sliderMusicVolume = b.Make("musicVolume", b.Shared("contentGameSettings", null)).AddComponent<Slider>();
        options.sliderSoundsVolume = b.Make("soundsVolume", b.Shared("contentGameSettings", null)).AddComponent<Slider>();
        // The slide command sets the slider's value and then calls these handlers, both within one
        // frame.
        b.Slider("music", options.sliderMusicVolume, () => options.SetMusicVolume());
        b.Slider("sound", options.sliderSoundsVolume, () => options.SetSoundsVolume());
        b.Share("instructionsContent", b.Text("rulesText", b.Shared("instructionsScrollView", b.Shared("contentRules", null)), string.Empty));
        b.Share("contentSupportVersion", b.Text("version", b.Shared("contentSupport", null), string.Empty));
        b.Click("optionsClose", b.Make("btnCloseOptions", panel), () => options.CloseOptions());
        b.Click("optionsQuit", b.Make("btnQuit", panel), () => options.PressedBtnQuit());
        var dialogQuit = b.Shared("dialogQuit", null);
        var quitContent = b.Shared("dialogQuitContent", dialogQuit);
        b.Text("question", quitContent, "Quit the game?");
        Game(b, game, "quitYes", b.Make("btnYes", quitContent), s => s.PressedYes());
        Game(b, game, "quitNo", b.Make("btnNo", quitContent), s => s.PressedNo());

        // Pause menu, inactive until the game pauses
        var pauseCanvas = gameController.pauseMenuCanvas = b.Make("pauseMenuCanvas", null, false);
        // Every pause control lives under the inactive pause canvas, so none can be tapped until
        // something activates it.
        pause.pauseMenu = b.Make("pauseMenu", pauseCanvas);
        pause.instructions = b.Make("instructions", pauseCanvas);
        pause.quitToMenuQuestion = b.Make("quitToMenuQuestion", pauseCanvas);
        b.Text("question", pause.quitToMenuQuestion, "Quit to the menu?");
        pause.objInstructionsScrollView = b.Make("scrollView", pause.instructions);
        pause.objInstructionsText = b.Text("instructionsText", pause.objInstructionsScrollView, string.Empty);
        pause.btnResume = b.Make("btnResume", pause.pauseMenu);
        pause.btnInstructions = b.Make("btnInstructions", pause.pauseMenu);
        pause.btnSounds = b.Make("btnSounds", pause.pauseMenu);
        pause.btnSoundsText = b.Text("soundsText", pause.btnSounds, string.Empty);
        pause.btnQuitToMenu = b.Make("btnQuitToMenu", pause.pauseMenu);
        pause.btnBack = b.Make("btnBack", pauseCanvas);
        pause.btnYes = b.Make("btnYes", pauseCanvas);
        pause.btnNo = b.Make("btnNo", pauseCanvas);
        // Each pause button gets its own tap name; a repeated name would replace the earlier entry
        // in Buttons.
        Menu(b, game, "resume", pause.btnResume, s => s.PressedResume());
        Menu(b, game, "pauseInstructions", pause.btnInstructions, s => s.PressedInstructions());
        Menu(b, game, "pauseSounds", pause.btnSounds, s => s.PressedSounds());
        Menu(b, game, "quitToMenu", pause.btnQuitToMenu, s => s.PressedQuitToMenu());
        Menu(b, game, "pauseBack", pause.btnBack, s => s.PressedBack());
        Menu(b, game, "pauseYes", pause.btnYes, s => s.PressedYes());
        Menu(b, game, "pauseNo", pause.btnNo, s => s.PressedNo());

        // Daily reward
        var daily = b.Shared("dailyReward", null);
        // Shared under the plain name content, so any script field called content that is still
        // empty at wiring gets this object. The glow and tab scripts set theirs beforehand.
        var dailyContent = b.Shared("content", daily);
        b.Share("label", b.Text("dailyRewardLabel", daily, "Daily reward"));
        b.Share("comeBack", b.Text("comeBack", daily, "Come back tomorrow for more!"));
        var rewards = game.GetComponent<DailyRewardScript>();
        rewards.shadow = b.Make("dailyRewardShadow", daily);
        rewards.itemDay = Enumerable.Range(1, 15).Select(day => b.Make("day" + day, dailyContent)).ToArray();
        rewards.itemLight = rewards.itemDay.Select(d => b.Make("light", d)).ToArray();
        rewards.stateClaimed = rewards.itemDay.Select(d => b.Text("claimed", d, "claimed")).ToArray();
        rewards.stateNormal = rewards.itemDay.Select(d => b.Make("normal", d)).ToArray();
        rewards.stateActive = rewards.itemDay.Select(d => b.Text("today", d, "today")).ToArray();
        rewards.itemWarpingLight = rewards.itemDay.Select(d => b.Make("warpingLight", d)).ToArray();
        rewards.particles = b.Make("dailyRewardParticles", daily).AddComponent<ParticleSystem>();
        // Day i+1 taps as day plus i+1 and stores id i, so day1 has id 0 and day15 has id 14.
        for (int i = 0; i < 15; i++)
        {
            int id = i;
            b.Text("label", rewards.itemDay[i], "Day " + (i + 1));
            b.Button<DailyRewardItemScript>("day" + (i + 1), rewards.itemDay[i], s => s.PressedItem(), s => { s.game = game; s.id = id; });
        }

        // Lucky wheel, inactive at load
        var luckyWheel = b.Share("luckyWheel", b.Make("luckyWheel", null, false));
        luckyWheel.AddComponent<AudioSource>();
        // The dialog is shared under two names. As an overlay it takes taps only once its inactive
        // parent, luckyWheel, is activated.
        var luckyDialog = b.Share("luckyWheelContent", b.Shared("dialogLuckyWheel", luckyWheel));
        var wheel = b.Make("wheel", luckyDialog);
        var btnSpin = b.Make("btnSpin", wheel);
        b.Script<LuckyWheelController>(luckyWheel, s => { s.game = game; s.luckyWheel = wheel; s.btnSpin = btnSpin; s.shadow2 = b.Make("luckyWheelShadow", luckyDialog); });
        b.Script<LuckyWheelAnimationScript>(luckyWheel, s => s.luckyWheel = wheel);
        var luckyDialogWin = b.Make("dialogWin", luckyDialog);
        b.Script<LuckyWheelDialogScript>(luckyWheel, s =>
        {
            s.dialogWin = luckyDialogWin;
            s.dialogWinShine = b.Make("dialogWinShine", luckyDialogWin);
            s.dialogWinSmall = b.Make("dialogWinSmall", luckyDialogWin);
            s.dialogWinSmallStamp = b.Make("dialogWinSmallStamp", s.dialogWinSmall);
            s.dialogWinSmallLabel1 = b.Text("label1", s.dialogWinSmall, "You");
            s.dialogWinSmallLabel2 = b.Text("label2", s.dialogWinSmall, "win");
            s.dialogWinSmallLabelValue = b.Make("dialogWinSmallLabelValue", s.dialogWinSmall);
            s.dialogWinSmallValue = b.Text("luckyWinValue", s.dialogWinSmallLabelValue, string.Empty);
            s.partSystemWin = b.Make("luckyWinParticles", luckyDialogWin);
        });
        // The spin tap reaches PressedBtnLuckySpin only while the wheel root is active, because
        // btnSpin sits under it.
        var spinButton = b.Script<LuckyWheelButtonController>(luckyWheel, s => s.btn = btnSpin);
        b.Click("luckySpin", btnSpin, () => spinButton.PressedBtnLuckySpin());
        b.Script<WheelLightsScript>(b.Make("wheelLights", wheel), s => s.lights = Enumerable.Range(0, 16).Select(i => b.Make("light" + i, wheel)).ToArray());
        // Any still-empty shadow2 field on the wheel's scripts gets its own object under
        // luckyWheel instead of the shade shared as shadow2. The controller's shadow2 is already
        // set in its setup.
        b.Wire(luckyWheel, "shadow2");

        // Tutorial
        var tutorial = b.Shared("tutorial", null);
        // The setup runs at once, so the four arrows get their TutorialArrowScript under tutorial
        // before wiring. btnSpin and the chip list point at the table's own objects.
        var tutorialScript = b.Script<TutorialScript>(tutorial, s =>
        {
            s.shadow = b.Make("tutorialShadow", tutorial);
            s.btnSpin = btnPlay;
            s.chipsListContent = chipsList.objChips;
            foreach (var arrow in new[] { "arrowBtnChips", "arrowChipsList", "arrowPositionRed", "arrowBtnSpin" })
                b.Script<TutorialArrowScript>(b.Shared(arrow, tutorial));
        });
        Game(b, game, "tutorialChips", b.Shared("btnChipsNew", tutorial), s => s.PressedChips());
        Game(b, game, "tutorialSpin", b.Shared("btnSpinNew", tutorial), s => s.PressedPlay());
        // With makeChild false, the position script goes on positionRed itself and the name stays
        // out of Table, so show lists tutorialRed among the plain taps.
        Position(b, game, "tutorialRed", Bets.ID_DOWN_BET_RED, -1, b.Shared("positionRed", tutorial), s => { s.betType = Bets.BetType.OutsideBet; s.outsideBet = Bets.OutsideBet.BetRed; }, false);

        // What each overlay lets through, bottom to top
        b.Overlay(gameController.shadow = b.Make("shadow", game), controlsUp, controlsDown);
        // Overlays added later take priority, because Reachable uses the last active one. While
        // the shade is on top, only the shade, the chip table and the statistics dialog take taps;
        // any active overlay later in the list, such as the pause canvas, overrides it.
        b.Overlay(shade, shade, chipsTable, statisticsDialog);
        // Under the tutorial shadow only the tutorial's objects and the chip table can be tapped,
        // so table positions other than tutorialRed are refused.
        b.Overlay(tutorialScript.shadow, tutorial, chipsTable);
        // Each remaining overlay lets through only its own contents, in rising priority up to the
        // quit dialog.
        b.Overlay(daily, daily);
        b.Overlay(luckyDialog, luckyDialog);
        b.Overlay(pauseCanvas, pauseCanvas);
        b.Overlay(panel, panel);
        b.Overlay(dialogQuit, dialogQuit);

        // Decorations
        var decorations = b.Make("decorations", canvasLayout);
        b.Script<GlowScript>(b.Make("glow", decorations));
        b.Script<SimpleAnimationScript>(b.Make("sparkle", decorations));

        // Wiring game first means any name first met on its scripts is made under game and then
        // shared, so later objects with fields of the same name reuse it instead of creating one
        // under themselves.
        b.Wire(game);
        // WireAll visits game again, but fields that are already filled are skipped, so only what
        // is still empty gets a value.
        b.WireAll();
    }

    private static GameObject Highlight(SceneBuilder b, string name, GameObject parent, LayoutHighlightScript.HighlightType type)
    {
        var go = b.Make(name, parent);
        go.AddComponent<LayoutHighlightScript>().currentHighlightType = type;
        return go;
    }

    /// <summary>
    /// Makes the tap target, records it in Table when it is a new child, places plain numbers on
    /// the grid and builds the highlight list. The caller's setup runs last, so it can change
    /// anything set here.
    /// </summary>
    private static void Position(SceneBuilder b, GameObject game, string tapName, int field, int number, GameObject parent, Action<LayoutPositionScript> setup, bool makeChild = true)
    {
        var go = makeChild ? b.Make(tapName, parent) : parent;
        if (makeChild) SceneBuilder.Table.Add(tapName);
        // Numbers fill columns of three, 60 units apart. For 14: column 13/3 = 4 and row 13%3 = 1,
        // giving x 240 and y 60. Number 1 sits at the origin and 36 at x 660, y 120.
        if (number > 0) go.transform.localPosition = new Vector3((number - 1) / 3 * 60f, (number - 1) % 3 * 60f, 0f);
        b.Button<LayoutPositionScript>(tapName, go, s => s.PlaceChipOnPosition(), s =>
        {
            s.game = game;
            // Each number 0 to 36 that Bets.IsSelectedFieldNumber accepts for the field adds its
            // number highlight. Field ids from ID_DOWN_BET_1_TO_18 upward also add the outside
            // highlight at the field id minus that id.
            s.highlightedObject = Enumerable.Range(0, 37).Where(n => Bets.IsSelectedFieldNumber(field, n)).Select(n => numberHighlights[n])
                .Concat(field >= Bets.ID_DOWN_BET_1_TO_18 ? new[] { outsideHighlights[field - Bets.ID_DOWN_BET_1_TO_18] } : new GameObject[0]).ToArray();
            setup(s);
        });
    }

    /// <summary>
    /// Skips each enum's first value. The tap name drops the first four characters of the value's
    /// name and turns underscores into hyphens. The field id is firstField plus the value's integer
    /// minus one, so a value of 1 maps to firstField itself.
    /// </summary>
    private static void Positions<T>(SceneBuilder b, GameObject game, string kind, int firstField, GameObject parent, Action<LayoutPositionScript, T> setup) where T : struct, Enum
    {
        foreach (T value in Enum.GetValues<T>().Skip(1))
            Position(b, game, kind + "-" + value.ToString().Substring(4).Replace('_', '-'), firstField + Convert.ToInt32(value) - 1, -1, parent, s => setup(s, value));
    }

    private static void Outside(SceneBuilder b, GameObject game, string tapName, Bets.OutsideBet bet, int field, GameObject parent) =>
        Position(b, game, tapName, field, -1, parent, s => { s.betType = Bets.BetType.OutsideBet; s.outsideBet = bet; });

    private static void Tab(SceneBuilder b, string tapName, string label, string content, GameObject panel, Action click)
    {
        var tab = b.Shared(label, panel);
        tab.AddComponent<CanvasGroup>();
        b.Script<OptionsButtonsScript>(tab, s => s.content = b.Shared(content, panel));
        b.Click(tapName, tab, click);
    }
}
