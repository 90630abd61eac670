/*
 * Drives gameplay levels through SceneTest command strings (move, wait, axis, click, send) to
 * check each lock mini-game: the lock pick, paying coins or watching a video, the lock timer, the
 * passcode card and keypad, the laptop reels and the laser wires. Each test loads a level with
 * Level and walks the player to a lock point with AtLock. It then reads scene state back through
 * Shown, Text, Obj and Get. StopOnTarget and LitWire poll the scene in 0.02 second waits until a
 * reel or wire reaches the wanted state, so the timed puzzles are solved without fixed delays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LockTests : SceneTest
{
    /// <summary>
    /// Expression-bodied, so the singleton is read again on each use and follows whichever scene
    /// Level loaded last.
    /// </summary>
    static Game_Controller GC => Game_Controller.Instance;
    static string Text(string name) => Get<Text>(name).text;

    /// <summary>Walks the player onto the lock point and waits for its panel.</summary>
    static void AtLock(string point)
    {
        Vector3 p = Obj(point).transform.position;
        Do($"move Player {p.x} 0 {p.z - 0.5f}");
        Do("wait 1.7");
    }

    [Fact]
    public void J27_A_lock_point_turns_the_player_stops_guards_and_opens_the_next_lock()
    {
        Level(9);
        AtLock("LockPickUp");
        Assert.Contains("OpenDoor", Get<Animator>("Player").triggers);
        // Guards count as stopped when every object tagged Enemy has its Animator disabled.
        Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), g => Assert.False(g.GetComponent<Animator>().enabled));
        Assert.True(Shown("Lock"));
        Assert.False(Obj("LockPickUp").activeSelf);
        // Call_LockAgain is invoked directly, not through a click; afterwards both the passcode
        // point and the continue panel must show.
        GC.Call_LockAgain();
        Assert.True(Shown("Passcode"));
        Assert.True(Shown("Continue_Panel"));
    }

    [Fact]
    public void J27_The_passcode_point_opens_only_after_the_card_and_the_second_level_is_walked_to()
    {
        Level(6);
        // Without the card in this level, the point only shows the hint message and stays active
        // for later use.
        AtLock("Passcode");
        Assert.True(Shown("FindCodeMsg"));
        Assert.False(Shown("CodePanel"));
        Assert.True(Obj("Passcode").activeSelf);

        // Each tuple is horizontal input, vertical input and seconds held: right for 2.5 s,
        // forward for 7.3 s, then left for 2.5 s. This route must end at the passcode point, where
        // the code panel opens.
        Level(2);
        foreach (var (h, v, t) in new[] { (1, 0, 2.5f), (0, 1, 7.3f), (-1, 0, 2.5f) })
        {
            Do($"axis Horizontal {h}");
            Do($"axis Vertical {v}");
            Do($"wait {t}");
        }
        // Only Horizontal needs zeroing, because the last tuple already left Vertical at 0.
        Do("axis Horizontal 0");
        Do("wait 1.6");
        Assert.True(Shown("CodePanel"));
        // Typing each digit of PassCode in turn completes the level, which sets GameComplete_Chk
        // on Levels[1] and starts the door animation.
        foreach (char digit in GC.PassCode.ToString()) Do("click Digit" + digit);
        Assert.True(GC.Levels[1].GameComplete_Chk);
        Assert.True(Get<Animator>("PassDoor").enabled);
    }

    [Fact]
    public void J28_Lock_pick_sweeps_bobs_and_opens_on_the_fifth_key()
    {
        Level(5);
        AtLock("LockPickUp");
        Transform pin = Obj("Pin").transform;
        float x = pin.position.x;
        Do("wait 0.2");
        // The pin must move on x by itself within 0.2 s, which shows the sweep.
        Assert.NotEqual(x, pin.position.x);
        Do("click Tap");
        Do("wait 0.1");
        // After a tap, the pin's y must rise above -0.8 within 0.1 s.
        Assert.True(pin.position.y > -0.8f);
        // Four KeyCount messages still leave the lock shown; only the fifth opens it and starts
        // the door.
        for (int i = 0; i < 4; i++) Do("send Pin KeyCount");
        Do("wait 1.5");
        Assert.True(Shown("Lock"));
        Do("send Pin KeyCount");
        Do("wait 1.5");
        Assert.False(Shown("Lock"));
        Assert.True(Get<Animator>("PickDoor").enabled);
        Assert.True(Shown("Continue_Panel"));
    }

    [Fact]
    public void J28_Paying_500_coins_or_a_video_unlocks_and_the_lock_time_can_run_out()
    {
        // With this variable set, the video button stays hidden and only the cash route is
        // offered. The variable is cleared before the video part.
        System.Environment.SetEnvironmentVariable("ADS_NO_REWARDED_VIDEO", "1");
        Level(5);
        AtLock("LockPickUp");
        Assert.False(Shown("PickVideo"));
        Do("click PickCash");
        Assert.Equal("NOT ENOUGH COINS!", Text("PickMsg"));
        // Worked case: 1150 coins minus the 500 price leaves 650. A second click in a row throws,
        // so the price is taken once.
        PlayerPrefs.SetInt("Cash", 1150);
        Do("click PickCash");
        Assert.Throws<System.Exception>(() => Do("click PickCash"));
        Assert.Equal(650, PlayerPrefs.GetInt("Cash"));
        Do("wait 1.5");
        Assert.False(Shown("Lock"));

        System.Environment.SetEnvironmentVariable("ADS_NO_REWARDED_VIDEO", null);
        Level(13);
        AtLock("LockPickUp");
        Do("click PickVideo");
        Do("wait 1.5");
        Assert.False(Shown("Lock"));

        // With no action, after 61 seconds the lock time has run out, Lock_Chk is set and the
        // game-over text shows. Two seconds later the lock panel is gone.
        Level(1);
        AtLock("LockPickUp");
        Do("wait 61");
        Assert.True(GC.Lock_Chk);
        Assert.Equal("YOU CAN'T ESCAPE NOW,THEIR BACKUP IS HERE.", Text("GO_Msg"));
        Do("wait 2");
        Assert.False(Shown("Lock"));
    }

    [Fact]
    public void J29_The_card_gives_three_codes_and_the_keypad_opens_the_door_with_the_right_one()
    {
        Level(6);
        Do("move Player 4 0 3");
        Do("wait 0.1");
        Assert.True(GC.FoundCode_Chk);
        // The card's three entries each hold a code in a Code child, and the real PassCode must be
        // one of them.
        string[] codes = Enumerable.Range(1, 3).Select(i => Text("Passcode" + i + "/Code")).ToArray();
        Assert.Contains(GC.PassCode.ToString(), codes);
        AtLock("Passcode");
        Assert.True(Shown("CodePanel"));
        // Picks four digits that differ from PassCode: 4321 when the code is 1234, otherwise 1234.
        // A wrong entry shows the error and empties the typed text.
        foreach (char d in (GC.PassCode == 1234 ? "4321" : "1234")) Do("click Digit" + d);
        Assert.Equal("WRONG CODE!", Text("CodeMsg"));
        Assert.Equal("", Text("Code_Txt"));
        foreach (char d in GC.PassCode.ToString()) Do("click Digit" + d);
        Assert.False(Shown("CodePanel"));
        Assert.True(Get<Animator>("PassDoor").enabled);
        Assert.True(Shown("Continue_Panel"));
    }

    /// <summary>
    /// Polls at most 200 times at 0.02 s (4 s) until the reel's Reel{n}_2 text equals Target{n},
    /// then clicks Stop. If the limit runs out, it clicks anyway.
    /// </summary>
    static void StopOnTarget(int reel)
    {
        for (int i = 0; i < 200 && Text($"Reel{reel}_2") != Text("Target" + reel); i++) Do("wait 0.02");
        Do("click Stop" + reel);
    }

    [Fact]
    public void J30_Stopping_every_reel_on_its_target_grants_access()
    {
        Level(3);
        AtLock("Laptop");
        string first = Text("Reel1_2");
        Do("wait 0.6");
        Assert.NotEqual(first, Text("Reel1_2"));
        // Reels are stopped in order from 1 to 5; afterwards the Move camera must report Hacked.
        for (int r = 1; r <= 5; r++) StopOnTarget(r);
        Assert.False(Shown("Laptop"));
        Assert.True(Shown("AccessGranted"));
        Assert.True(Get<CCTV_CAM>("Move").Hacked);
        Assert.True(Shown("Continue_Panel"));
    }

    [Fact]
    public void J30_A_reel_stopped_off_target_does_not_count_and_restarts()
    {
        Level(3);
        AtLock("Laptop");
        // Waits until reel 1 shows something other than its target, so this stop lands off target.
        for (int i = 0; i < 200 && Text("Reel1_2") == Text("Target1"); i++) Do("wait 0.02");
        Do("click Stop1");
        // A reel stopped off target stays still with START on its button. Clicking again restarts
        // it (STOP), and stopping on target then marks it HACKED.
        Assert.Equal("START", Text("Stop1/Label"));
        string stopped = Text("Reel1_2");
        Do("wait 0.6");
        Assert.Equal(stopped, Text("Reel1_2"));
        Do("click Stop1");
        Assert.Equal("STOP", Text("Stop1/Label"));
        StopOnTarget(1);
        Assert.Equal("HACKED", Text("Stop1/Label"));
        // LaptopVideo closes the laptop panel even though reels 2 to 5 are still unsolved.
        Do("click LaptopVideo");
        Assert.False(Shown("Laptop"));
    }

    /// <summary>
    /// Returns the lowest wire index 0 to 4 whose above and bottom lights both show. It polls every
    /// 0.02 s for up to 1500 rounds (30 s) and returns -1 if no wire lights in that time.
    /// </summary>
    static int LitWire()
    {
        for (int i = 0; i < 1500; i++)
        {
            for (int w = 0; w < 5; w++)
                if (Shown("AboveLight" + w) && Shown("BottomLight" + w)) return w;
            Do("wait 0.02");
        }
        return -1;
    }

    [Fact]
    public void J31_Five_right_cuts_hack_the_lasers()
    {
        Level(4);
        Do("click HackLasers");
        Do("wait 0.1");
        // Each cut waits for the next lit wire, giving five right cuts in a row; the 6.5 s wait
        // lets the result play out.
        for (int i = 0; i < 5; i++) Do("click Cut" + LitWire());
        Do("wait 6.5");
        Assert.False(Shown("LaserSwitch"));
        Assert.False(Shown("HackLasers"));
        Assert.False(Shown("LaserHack"));
        Assert.True(Shown("Continue_Panel"));
    }

    [Fact]
    public void J31_A_last_wire_cut_wrong_with_a_chance_left_still_hacks()
    {
        Level(4);
        Do("click HackLasers");
        Do("wait 2.1");
        // The first cut goes to the lowest wire that is not lit, which uses up one chance.
        Do("click Cut" + Enumerable.Range(0, 5).First(w => !(Shown("AboveLight" + w) && Shown("BottomLight" + w))));
        for (int i = 0; i < 3; i++) Do("click Cut" + LitWire());
        // The last cut takes the lowest wire still shown, lit or not. With a chance left, the hack
        // still succeeds.
        Do("click Cut" + Enumerable.Range(0, 5).First(w => Shown("Wire" + w)));
        Do("wait 6.5");
        Assert.False(Shown("LaserHack"));
        Assert.True(Shown("Continue_Panel"));
    }

    [Fact]
    public void J31_Two_wrong_cuts_are_forgiven_and_the_third_loses()
    {
        Level(4);
        Do("click HackLasers");
        Do("wait 2.1");
        for (int i = 0; i < 3; i++)
        {
            // Chooses a wire that is neither lit nor already cut. Chance reads 1 after the first
            // wrong cut and 0 after the second, and the third cut ends the hack with the alarm
            // message.
            int wrong = Enumerable.Range(0, 5).First(w => !(Shown("AboveLight" + w) && Shown("BottomLight" + w)) && Shown("Wire" + w));
            Do("click Cut" + wrong);
            if (i < 2) Assert.Equal((1 - i).ToString(), Text("Chance"));
        }
        Do("wait 6.5");
        Assert.False(Shown("LaserHack"));
        Assert.Equal("YOU FAILED TO HACK LASERS AND INSTEAD TRIGGERED AN ALARM.", Text("GO_Msg"));
    }
}
