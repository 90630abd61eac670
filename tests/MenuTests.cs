/*
 * Loads the Loading and Menu scenes and clicks through them to check the loading bar, mission and
 * stage selection, unlocking, the daily bonus, the exit dialog, the more-games panel, the carousel
 * and the button sounds. State is seeded through PlayerPrefs before Load and read back from
 * PlayerPrefs, from the menu's GameController singleton and from Host. Host records opened URLs,
 * quit requests, log lines and scene objects. Host.Frame advances a single frame where the scene
 * change comes only after the loading screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void J1_Loading_fills_the_bar_and_opens_the_menu()
    {
        Load("Loading");
        Do("click ContinueBtn");
        Assert.False(Shown("ContinueBtn"));
        Assert.True(Shown("ProgressBarPanel"));
        Do("wait 0.15");
        Assert.True(Get<Image>("Bar").fillAmount > 0);
        Do("wait 1");
        Assert.Equal("Menu", Scene);
        Assert.True(Shown("MainScreen"));
    }

    [Fact]
    public void J2_Level_selection_opens_unlocked_levels_and_starts_the_chosen_one()
    {
        // With 3 levels unlocked, stage 3 is interactable and unlocked while stage 4 is not. Stage
        // 3's Animator runs but stage 2's does not.
        PlayerPrefs.SetInt("UnlockedLevels", 3);
        Load("Menu");
        Do("click Play");
        Do("click Mission1");
        Assert.True(Get<Button>("Stage3").interactable);
        Assert.False(Get<Button>("Stage4").interactable);
        Assert.False(Shown("Stage3/Lock"));
        Assert.True(Shown("Stage4/Lock"));
        Assert.True(Get<Animator>("Stage3").enabled);
        Assert.False(Get<Animator>("Stage2").enabled);

        Do("click Stage2");
        Assert.True(Shown("Stage2/Selected"));
        Assert.Equal(2, global::GameController.Instance.SelectedLevel);
        // Start is invoked directly. The loading screen shows first, and Gameplay arrives one
        // frame later with the chosen level saved under Level.
        Get<Button>("Start").onClick.Invoke();
        Assert.True(Shown("LoadingScreen"));
        Host.Frame();
        Assert.Equal("Gameplay", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void J2_A_locked_level_is_refused_and_back_clears_the_mark()
    {
        Load("Menu");
        Do("click Play");
        Do("click Mission1");
        Do("click Stage1");
        // LevelClicked 4 is sent as a message because the locked button cannot be clicked; the
        // selection stays at 1 and stage 4 gets no mark.
        Do("send LevelScreen LevelClicked 4");
        Assert.Equal(1, global::GameController.Instance.SelectedLevel);
        Assert.False(Shown("Stage4/Selected"));
        Do("click Back");
        Assert.True(Shown("MissionScreen"));
        // Back must leave stage 1's first child inactive and the reward panel hidden.
        Assert.False(Obj("Stage1").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Shown("RewardPanel"));
    }

    [Fact]
    public void J2_Store_and_level_complete_panels()
    {
        Load("Menu");
        Do("click Play");
        Do("click Mission1");
        // The level-complete panel is opened by message. Store then swaps the main screen for the
        // store and cash panels.
        Do("send LevelScreen OpenLevelCompletepanel");
        Assert.True(Shown("LevelUp"));
        Do("click Store");
        Assert.True(Shown("StoreScreen"));
        Assert.False(Shown("MainScreen"));
        Assert.True(Shown("CashPanel"));
    }

    [Fact]
    public void J3_A_mission_above_one_shows_more_missions()
    {
        Load("Menu");
        Do("click Play");
        Do("click Mission2");
        Assert.Equal(2, MissionSelectionUI.instance.Mission_No);
        Assert.Equal(2, global::GameController.Instance.SelectedMission);
        // For a mission above one, a stage click opens MoreMissions instead of the reward panel.
        Do("click Stage1");
        Assert.True(Shown("MoreMissions"));
        Assert.False(Shown("RewardPanel"));
    }

    [Fact]
    public void J4_Only_the_newest_level_unlocks_the_next_and_the_purchase_unlocks_all()
    {
        Load("Menu");
        var gc = global::GameController.Instance;
        // Worked case: with Level at 1, the first UnlockNextStage raises the unlocked count to 2.
        // A repeat with Level still at 1 leaves it at 2.
        PlayerPrefs.SetInt("Level", 1);
        gc.UnlockNextStage();
        Assert.Equal(2, gc.getUnlockedLevels());
        gc.UnlockNextStage();
        Assert.Equal(2, gc.getUnlockedLevels());
        // The purchase flag alone makes even stage 15 interactable.
        PlayerPrefs.SetInt("AllMissionsPurchased", 1);
        Do("click Play");
        Do("click Mission1");
        Assert.True(Get<Button>("Stage15").interactable);
    }

    [Fact]
    public void J5_Daily_bonus_shows_on_first_launch_and_pays_the_days_reward()
    {
        Load("Menu");
        // On a fresh launch the bonus appears just over a second after load. Day 1 pays 100 cash
        // and sets CurrentGiftCollected to 1; collecting again throws and changes neither value.
        Do("wait 1.1");
        Assert.True(Shown("DailyBonus"));
        Assert.True(Shown("Reward1"));
        Assert.False(Shown("Day7"));
        Do("click Day1");
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentGiftCollected"));
        Assert.False(Shown("DailyBonus"));
        Do("click DailyBonusBtn");
        Assert.True(Shown("DailyBonus"));
        Assert.Throws<Exception>(() => Do("click Day1"));
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentGiftCollected"));
    }

    [Theory]
    [InlineData(23, false)]
    [InlineData(25, true)]
    public void J5_Daily_bonus_waits_24_hours_after_collecting(int hoursAgo, bool shown)
    {
        // With two gifts collected, a LoginDayTime 23 hours ago keeps the bonus hidden. At 25
        // hours it shows, offering Reward3.
        PlayerPrefs.SetInt("HasLogin", 0);
        PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-hoursAgo).ToString());
        PlayerPrefs.SetInt("CurrentGiftCollected", 2);
        Load("Menu");
        Do("wait 1.1");
        Assert.Equal(shown, Shown("DailyBonus"));
        Assert.Equal(shown, Shown("Reward3"));
    }

    [Fact]
    public void J6_Exit_dialog_links_cancel_coder_and_quit()
    {
        Load("Menu");
        Do("click Exit");
        // Each of the five links opens one URL. An unknown ExitClicked value opens none, and the
        // AudioSource has played six clips by then.
        foreach (string link in new[] { "MoreGames", "RateUs", "Game1", "Game2", "Game3" }) Do("click " + link);
        Assert.Equal(5, Host.Urls.Count);
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.game3", Host.Urls);
        Do("send ExitDialog ExitClicked Unknown");
        Assert.Equal(5, Host.Urls.Count);
        Assert.Equal(6, Get<AudioSource>("GameController").played.Count);
        // Twenty clicks on Coder leave Cash at 5000.
        for (int i = 0; i < 20; i++) Do("click Coder");
        Assert.Equal(5000, PlayerPrefs.GetInt("Cash"));
        Do("click Cancel");
        Assert.True(Shown("MainScreen"));
        Do("click Exit");
        Do("click Yes");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void J6_No_closes_the_exit_dialog()
    {
        Load("Menu");
        // Runs twice so No must also work on a second opening. After the closing wait the dialog
        // object is gone from Host.Objects, not just hidden, and Play still reaches the mission
        // screen.
        for (int i = 0; i < 2; i++)
        {
            Do("click Exit");
            Assert.True(Shown("ExitDialog"));
            Do("click No");
            Do("wait 0.2");
        }
        Assert.DoesNotContain(Host.Objects, g => g.name == "ExitDialog");
        Do("click Play");
        Assert.True(Shown("MissionScreen"));
    }

    [Fact]
    public void J7_More_games_shows_screenshots_and_opens_links()
    {
        Load("Menu");
        // Thumbnails show their screenshot through overrideSprite, and clicking one opens exactly
        // one URL.
        Assert.Equal("Screenshot2", Get<Image>("Thumb2").overrideSprite.name);
        Do("click Thumb2");
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game2", Assert.Single(Host.Urls));
        Do("click Close");
        Assert.False(Shown("MoreGamesPanel"));
    }

    [Fact]
    public void J8_Carousel_steps_bounces_and_stops_on_drag()
    {
        Load("Menu");
        // Next moves the scrollbar to 0.25 and Previous returns it to 0, each settling within a
        // second. Left alone, it reaches 1 by 15 s and is back at 0 after 12 more. A ContentDrag
        // message then holds the value steady for half a second.
        var bar = Get<Scrollbar>("ScrollBar");
        Do("click Next");
        Do("wait 1");
        Assert.Equal(0.25f, bar.value, 2);
        Do("click Previous");
        Do("wait 1");
        Assert.Equal(0f, bar.value, 2);
        Do("wait 15");
        Assert.Equal(1f, bar.value, 2);
        Do("wait 12");
        Assert.Equal(0f, bar.value, 2);
        Do("wait 4");
        Do("send Carousel ContentDrag");
        float held = bar.value;
        Do("wait 0.5");
        Assert.Equal(held, bar.value, 3);
    }

    [Fact]
    public void J9_Clicks_sound_only_when_sound_is_on()
    {
        Load("Menu");
        var audio = Get<AudioSource>("GameController");
        Do("click Play");
        Do("click Mission1");
        Do("click Back");
        // Of these three clicks, exactly one clip, ButtonClick, is played. After setSound(1) turns
        // sound off, two more clicks add nothing.
        Assert.Equal("ButtonClick", Assert.Single(audio.played).name);
        Constants.setSound(1);
        Do("click Mission1");
        Do("click Back");
        Assert.Single(audio.played);
    }
}
