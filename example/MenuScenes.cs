// The Loading and Menu scenes, built as the editor holds them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScenes
{
    /// <summary>The GameController with its SoundController and StoreManager; the first one is kept.</summary>
    public static GameController GameController()
    {
        // Every scene builder calls this, so each scene load makes another GameController object;
        // the summary says the first one is the one kept.
        GameObject go = Make.Go("GameController");
        go.AddComponent<AudioSource>();
        var sound = go.AddComponent<SoundController>();
        sound.GamePlayMusic = Make.Clip("GamePlayMusic");
        sound.ButtonClick = Make.Clip("ButtonClick");
        var gc = go.AddComponent<GameController>();
        gc.soundController = sound;
        gc.storeManager = go.AddComponent<StoreManager>();
        // AdsManager gets its own root object rather than sitting on GameController.
        Make.Go("AdsManager").AddComponent<AdsManager>();
        return gc;
    }

    public static void Loading()
    {
        GameController();
        GameObject canvas = Make.Go("Canvas");
        canvas.AddComponent<LoadingScreen>();
        var bar = Make.Go("LoadingBar", canvas).AddComponent<LoadingBar>();
        // "Menu" is the name Program.RegisterScenes gives the menu builder, so this bar leads to
        // that scene.
        bar.SceneName = "Menu";
        // The progress panel starts hidden and its bar Image starts at fill 0; Continue calls
        // ContinueBtnPressed on this same LoadingBar.
        bar.ProgressBarPanel = Make.Go("ProgressBarPanel", canvas, false);
        bar.loadingSlider = Make.Image("Bar", bar.ProgressBarPanel);
        bar.loadingSlider.fillAmount = 0;
        bar.ContinueBtn = Make.Button("ContinueBtn", canvas, bar.ContinueBtnPressed).gameObject;
    }

    public static void Menu()
    {
        GameController();
        var missions = Make.Go("MissionSelection").AddComponent<MissionSelectionUI>();
        var leaderBoard = Make.Go("LeaderBoard").AddComponent<LeaderBoardManager>();
        GameObject canvas = Make.Go("Canvas");
        var screens = Make.Go("UIScreensHandler").AddComponent<UIScreensHandler>();
        // The order here fixes each screen's index, and the code below reaches screens by index (1
        // missions, 2 levels, 4 exit, 6 store); only MainScreen, index 0, starts active.
        string[] names = { "MainScreen", "MissionScreen", "LevelScreen", "SettingsScreen", "ExitScreen", "LoadingScreen", "StoreScreen" };
        screens.Screens = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++) screens.Screens[i] = Make.Go(names[i], canvas, i == 0);
        // CashPanel sits under StoreScreen and starts hidden.
        screens.CashPanel = Make.Go("CashPanel", screens.Screens[6], false);
        GameObject main = screens.Screens[0];
        Make.Button("Play", main, () => screens.setScreen(1));
        GameObject exitScreen = screens.Screens[4];
        // This object is handed to the exit dialog as its Objs_toShow.
        var toShow = Make.Go("Objs_toShow", main);
        Make.Button("Exit", main, () => ExitDialog(exitScreen, toShow));
        Make.Button("Achievements", main, leaderBoard.ShowAchievementsUI);
        Make.Button("Leaderboard", main, leaderBoard.ShowLeaderboardUI);
        Make.Button("SignIn", main, leaderBoard.Authenticate);

        // Each pass copies n into mission so each button's lambda keeps its own number; capturing
        // n itself would give both buttons 3, the value n has when the loop ends.
        for (int n = 1; n <= 2; n++)
        {
            int mission = n;
            // Two listeners fire in order: record the mission, then show the screen at index
            // screens.LevelScreen.
            Make.Button("Mission" + n, screens.Screens[1], () => missions.MissionClicked(mission), () => screens.setScreen(screens.LevelScreen));
        }

        LevelScreen(screens.Screens[2]);
        DailyBonus(canvas);
        MoreGames(main);

        // Five slides that scroll by themselves every 3 seconds; Next and Previous call the
        // carousel's own methods.
        var carousel = Make.Go("Carousel", main).AddComponent<AutoScrolling>();
        carousel.ScrollBar = Make.Go("ScrollBar", carousel.gameObject).AddComponent<Scrollbar>();
        carousel.count = 5;
        carousel.IsAutoScroll = true;
        carousel.slideDelay = 3f;
        Make.Button("Next", carousel.gameObject, carousel.NextButton);
        Make.Button("Previous", carousel.gameObject, carousel.PreviousButton);
    }

    static void LevelScreen(GameObject screen)
    {
        var levels = screen.AddComponent<LevelSelectionUI>();
        // Both arrays hold 15 entries, one per stage built below; index i belongs to stage i + 1.
        levels.stagesArray = new GameObject[15];
        levels.SB = new Button[15];
        for (int i = 0; i < 15; i++)
        {
            // Stages are numbered from 1 while arrays stay zero-based: i = 0 makes "Stage1", calls
            // LevelClicked(1) and fills stagesArray[0] and SB[0].
            int level = i + 1;
            Button stage = Make.Button("Stage" + level, screen, () => levels.LevelClicked(level));
            // Every stage starts locked: not interactable, its Animator off, its Selected marker
            // hidden, and a visible Lock child kept in stagesArray.
            stage.interactable = false;
            stage.gameObject.AddComponent<Animator>().enabled = false;
            Make.Go("Selected", stage.gameObject, false);
            levels.stagesArray[i] = Make.Go("Lock", stage.gameObject);
            levels.SB[i] = stage;
        }
        levels.coins = Make.Text("Coins", screen);
        levels.RewardText = Make.Text("RewardText", screen);
        levels.ShipsText = Make.Text("ShipsText", screen);
        levels.HeliText = Make.Text("HeliText", screen);
        // The three per-level lists start empty here.
        levels.LevelsReward = new List<int>();
        levels.ShipsInLevel = new List<int>();
        levels.HeliInLevel = new List<int>();
        // These panels start hidden; Start is built inside RewardPanel, so it can be clicked only
        // once that panel is shown.
        levels.RewardPanel = Make.Go("RewardPanel", screen, false);
        levels.MoreMissions = Make.Go("MoreMissions", screen, false);
        levels.LevelUp = Make.Go("LevelUp", screen, false);
        levels.LevelFail = Make.Go("LevelFail", screen, false);
        levels.Objs_toShow = Make.Go("Objs_toShow", screen);
        Make.Button("Start", levels.RewardPanel, levels.startClicked);
        Make.Button("Back", screen, levels.BackClicked);
        Make.Button("Store", screen, levels.OpenStore);
    }

    static void DailyBonus(GameObject canvas)
    {
        var check = Make.Go("DailyBonusCheck").AddComponent<CheckDailyBonuns>();
        check.DailyBonus = Make.Go("DailyBonus", canvas, false);
        var ui = check.DailyBonus.AddComponent<DailyBonusUiController>();
        ui.Daily_Bonus = check;
        ui.RewardImages = new GameObject[7];
        // Days 1 to 7 fill indices 0 to 6 and each reward is day times 100: day 3 goes to
        // RewardImages[2] with 300.
        for (int day = 1; day <= 7; day++)
        {
            int reward = day * 100;
            GameObject image = ui.RewardImages[day - 1] = Make.Image("Reward" + day, check.DailyBonus, false).gameObject;
            // Three listeners run in order: collect that day's reward, hide that day's image, then
            // hide the whole bonus panel.
            Make.Button("Day" + day, image, () => check.RewardCollected(reward), () => image.SetActive(false), () => check.DailyBonus.SetActive(false));
        }
        Make.Button("DailyBonusBtn", canvas, check.OpenDailybonus);
    }

    /// <summary>The exit dialog, made afresh over the menu each time Exit is pressed (as its prefab
    /// would be); No destroys it, Cancel's screen change hides it.</summary>
    static void ExitDialog(GameObject exitScreen, GameObject toShow)
    {
        // The exit screen is shown on every press, but a dialog is built only when it has no
        // child: a dialog still present is reused, and after No destroys it the next press builds
        // a new one.
        exitScreen.SetActive(true);
        if (exitScreen.transform.childCount > 0) return;
        GameObject screen = Make.Go("ExitDialog", exitScreen);
        var exit = screen.AddComponent<ExitUIController>();
        exit.Objs_toShow = toShow;
        Make.Button("Yes", screen, exit.YesPressed);
        Make.Button("No", screen, exit.NoPressed);
        // Each foreach pass has its own action variable, so every button passes its own name to
        // ExitClicked.
        foreach (string action in new[] { "Cancel", "MoreGames", "RateUs", "Game1", "Game2", "Game3" })
            Make.Button(action, screen, () => exit.ExitClicked(action));
        Make.Button("Coder", screen, exit.CoderButtonPress);
    }

    static void MoreGames(GameObject main)
    {
        // Two screenshots and two store links, paired by index; two thumbnails are made below to
        // match.
        var read = Make.Go("ReadData").AddComponent<ReadData>();
        read.GameScreenshot = new[] { Make.Texture("Screenshot1"), Make.Texture("Screenshot2") };
        read.PlayStoreLink = new[] { "https://play.google.com/store/apps/details?id=com.example.game1", "https://play.google.com/store/apps/details?id=com.example.game2" };
        GameObject panel = Make.Go("MoreGamesPanel", main);
        var data = panel.AddComponent<GetData>();
        var exit = panel.AddComponent<more_Games_Exit>();
        data.LevelThumbnails = new List<Button>();
        for (int i = 0; i < 2; i++)
        {
            // index is copied for the same capture reason as the mission buttons: Thumb1 calls
            // OnBtnClick(0), Thumb2 OnBtnClick(1).
            int index = i;
            data.LevelThumbnails.Add(Make.Button("Thumb" + (i + 1), panel, () => data.OnBtnClick(index)));
        }
        // Close calls Exit_Me on the more_Games_Exit added to this same panel.
        Make.Button("Close", panel, exit.Exit_Me);
    }
}
