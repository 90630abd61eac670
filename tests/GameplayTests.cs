/*
 * Plays single levels of the Gameplay scene through Program's text commands. SceneTest.Level
 * stores the level, weapon and first-run flags in PlayerPrefs and loads the scene. Each test then
 * moves objects, sets the Vertical axis, clicks buttons, sends messages and waits simulated
 * seconds. It asserts on components, UI texts, PlayerPrefs and Time.timeScale. The static helpers
 * look up the Instance singletons and the Enemy-tagged objects on every access, so they follow a
 * reload when a test calls Level twice. Many checks depend on the exact coordinates passed to move
 * and on the length of each wait.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : SceneTest
{
    /// <summary>
    /// These are read anew on each access, so they give the current scene's objects. Guards shrinks
    /// as guards are destroyed, which J21 relies on with Assert.Empty.
    /// </summary>
    static Game_Controller GC => Game_Controller.Instance;
    static Player_BehaviourController PB => Player_BehaviourController.Instance;
    static GameObject[] Guards => GameObject.FindGameObjectsWithTag("Enemy");
    static string Text(string name) => Get<Text>(name).text;

    [Fact]
    public void J12_Level_start_places_player_guards_timer_and_objects()
    {
        Level(12);
        Assert.Equal(Vector3.zero, Obj("Player").transform.position);
        Assert.Equal(3, Guards.Length);
        Assert.All(Guards, g => Assert.Equal(EnemyCommonBehaviour.State.Pistol, g.GetComponent<Enemy_Behaviour>().EnemyType));
        Assert.Equal(2, Guards.Count(g => g.GetComponent<Enemy_Behaviour>().StartState == Enemy_Behaviour.Enemy_StartState.Idle));
        Assert.Equal("3", Text("TotalEnemies"));
        Assert.Equal("12", Text("LevelNo"));
        Assert.Equal("398 Secs", Text("Timer"));
        // Level 12 is a key level, with a spawned key and stealth mode offered. The lock level in
        // the next test shows the passcode and prisoners instead.
        Assert.True(Shown("Key(Clone)"));
        Assert.True(Shown("Tip12"));
        Assert.True(Shown("StealthMode"));
        Assert.True(Shown("Mission_Des"));
        Assert.True(Get<Animator>("CellDoor").enabled);
        Assert.False(Shown("Prisoners"));
    }

    [Fact]
    public void J12_A_lock_level_places_its_lock_point_and_hides_stealth_mode()
    {
        Level(2);
        Assert.True(Shown("Passcode"));
        Assert.Equal(new Vector3(0, -3.5f, 30), Obj("Passcode").transform.position);
        Assert.False(Shown("StealthMode"));
        Assert.True(Shown("Prisoners"));
        Assert.False(Shown("Key(Clone)"));
    }

    [Fact]
    public void J13_Timer_alerts_everyone_under_20_seconds_and_loses_at_zero()
    {
        Level(4);
        // Steps of 0.1 simulated seconds keep the 243 seconds of waiting below to about 2,430
        // steps.
        Time.frameStep = 0.1f;
        // After 221 seconds, plus the one second Level already waited, the countdown is under 20.
        // The timer then animates, the alarm plays and the only guard is alerted.
        Do("wait 221");
        Assert.True(Get<Animator>("Timer").enabled);
        Assert.True(Get<AudioSource>("Game_Controller").isPlaying);
        Assert.True(Guards.Single().GetComponent<Enemy_Behaviour>().Alert_Chk);
        // Twenty more seconds bring the countdown to zero and set the loss message; the failed
        // panel is checked two seconds later.
        Do("wait 20");
        Assert.Equal("YOU CAN'T ESCAPE NOW,THEIR BACKUP IS HERE.", Text("GO_Msg"));
        Do("wait 2");
        Assert.True(Shown("Lvl_Failed"));
    }

    [Fact]
    public void J14_The_stick_walks_or_runs_and_stances_change()
    {
        Level(4);
        // A stick of 0.4 walks about 0.6 units a second with blend value 0.75. A full stick runs
        // about 4 units a second with value 1. Releasing it gives 0.5.
        Do("axis Vertical 0.4");
        Do("wait 1");
        float walked = Obj("Player").transform.position.z;
        Assert.InRange(walked, 0.5f, 0.7f);
        Assert.Equal(0.75f, PB.PlayerCurrentState_Var);
        Do("axis Vertical 1");
        Do("wait 1");
        Assert.InRange(Obj("Player").transform.position.z - walked, 3.9f, 4.1f);
        Assert.Equal(1f, PB.PlayerCurrentState_Var);
        // Clearing Move_Check while the stick is still full drops val to 0 within half a second;
        // pushing the stick at the end sets it back.
        Player_Controller.Instance.Move_Check = false;
        Do("wait 0.5");
        Assert.Equal(0f, Player_Controller.Instance.val);
        Do("axis Vertical 0");
        Do("wait 0.1");
        Assert.Equal(0.5f, PB.PlayerCurrentState_Var);
        // Each Crouch click toggles between Crouch and Idle; the prone buttons only set animator
        // bools.
        Do("click Crouch");
        Assert.Equal(Player_BehaviourController.Behaviour.Crouch, PB.PlayerBehaviour);
        Do("click Crouch");
        Assert.Equal(Player_BehaviourController.Behaviour.Idle, PB.PlayerBehaviour);
        Do("click Prone_Down");
        Assert.True(PB.Player_Anim.GetBool("Crouch_Prone"));
        Do("click Prone_Up");
        Assert.True(PB.Player_Anim.GetBool("Prone_Crouch"));
        Do("axis Vertical 1");
        Do("wait 0.2");
        Assert.True(Player_Controller.Instance.Move_Check);
    }

    [Fact]
    public void J15_Weapons_cycle_attack_alerts_and_fire_bullets()
    {
        // Weapon 3 with WeaponPicked gives every weapon. WeaponChange then steps Unarmed,
        // Knife_Or_Rod, Pistol, Rifle and back to Unarmed. Other tests click twice to hold the
        // pistol.
        Level(12, weapon: 3);
        Do("click WeaponChange");
        Assert.Equal(Player_BehaviourController.State.Knife_Or_Rod, PB.PlayerState);
        Do("click WeaponChange");
        Assert.Equal(Player_BehaviourController.State.Pistol, PB.PlayerState);
        Assert.True(Obj("CameraRig").GetComponent<MouseLooking_TC>().Weapon_Weilded);
        Do("click Reload");
        Assert.Contains("R_Pistol", PB.Player_Anim.triggers);
        Do("click Walk_Fwd");
        Do("wait 1");
        Assert.InRange(Obj("Player").transform.position.z, 0.9f, 1.1f);
        // StartFlash spawns a pistol bullet; more than 5 units in half a second means faster than
        // 10 units a second.
        Do("send Player StartFlash");
        var bullet = Obj("Bullet(Clone)");
        Assert.Equal(Bullet_Move.BulletType.PistolBullet, bullet.GetComponent<Bullet_Move>().BT);
        float from = bullet.transform.position.z;
        Do("wait 0.5");
        Assert.True(bullet.transform.position.z > from + 5);
        Do("click WeaponChange");
        Assert.Equal(Player_BehaviourController.State.Rifle, PB.PlayerState);
        Do("wait 0.1");
        // The rifle switch is checked only by the absence of a logged exception.
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
        Do("click WeaponChange");
        Assert.Equal(Player_BehaviourController.State.Unarmed, PB.PlayerState);

        // An unarmed attack from (-3, 0, 7) alerts the guard nearer than z 12.
        Do("move Player -3 0 7");
        Do("click Attack");
        Assert.True(Guards.Single(g => g.transform.position.z < 12).GetComponent<Enemy_Behaviour>().Alert_Chk);
    }

    [Fact]
    public void J15_Three_rocks_after_level_ten()
    {
        Level(11);
        Assert.True(Shown("Throw"));
        for (int i = 0; i < 3; i++) Do("send Player Throw_Rock");
        Assert.False(Shown("Throw"));
    }

    [Fact]
    public void J16_Stealth_takedown_of_the_nearest_calm_guard()
    {
        Level(12);
        // The guard with the smallest z is reached in commands as Enemy 1(Clone), quoted because
        // the name holds a space.
        GameObject guard = Guards.OrderBy(g => g.transform.position.z).First();
        Do("move Player -3 0 12");
        Do("wait 0.1");
        Assert.Same(guard, Indicator.Instance.Target);
        Assert.True(Shown("Stealth"));
        Do("click Stealth");
        Do("wait 1");
        Assert.True(guard.GetComponent<Enemy_Behaviour>().Victim);
        Assert.Contains("StealthKill", PB.Player_Anim.triggers);
        Assert.Contains("StealthAttack", guard.GetComponent<Animator>().triggers);
        // ReachEnemy and Destroy_Assinated drop the count from 3 to 2 and leave the guard's
        // pistol. Two seconds after StopStealth_Attack the guard is destroyed, which Assert.False
        // tests through UnityEngine.Object's bool conversion.
        Do("send Player ReachEnemy");
        Do("send \"Enemy 1(Clone)\" Destroy_Assinated");
        Assert.Equal("2", Text("EnemiesLeft"));
        Assert.True(Shown("Pistol(Clone)"));
        Do("send Player StopStealth_Attack");
        Do("wait 2");
        Assert.False(guard);

        Do("click StealthOff");
        Assert.False(PB.StealthMode_check);
        Assert.True(Shown("StealthOn"));
        Do("click StealthOn");
        Assert.True(PB.StealthMode_check);
    }

    [Fact]
    public void J17_Cover_call_and_wall_grab()
    {
        Level(12);
        // At (-7.9, 0, 10.5) cover is offered. In cover the crouch button hides and the camera
        // enters its cover mode.
        Do("move Player -7.9 0 10.5");
        Do("wait 0.1");
        Assert.True(Shown("TakeCover"));
        Do("click TakeCover");
        Assert.True(PB.In_Cover);
        Assert.False(Shown("Crouch"));
        Assert.True(Get<Camera_Follow>("CameraRig").Cover_Chk);
        Do("send Player Rotate_withWall");
        Assert.Equal(90f, Obj("Player").transform.eulerAngles.y, 1);
        // Call lures the nearest guard, which has heard after six seconds, and the Wall grab is
        // then offered.
        Do("click Call");
        GameObject guard = Guards.OrderBy(g => g.transform.position.z).First();
        var eb = guard.GetComponent<Enemy_Behaviour>();
        Do("wait 6");
        Assert.True(eb.EnemyHeard);
        Assert.True(Shown("Wall"));
        Do("click Wall");
        Assert.Contains("TurnL", guard.GetComponent<Animator>().triggers);
        // Moving the guard beside the player completes the grab: the guard is parented to the
        // player and the camera leaves cover. Grab_Fall then removes the guard.
        Do("move \"Enemy 1(Clone)\" -7.9 0 11");
        Do("wait 0.1");
        Assert.Same(Obj("Player").transform, guard.transform.parent);
        Assert.False(Get<Camera_Follow>("CameraRig").Cover_Chk);
        Do("send \"Enemy 1(Clone)\" Grab_Fall");
        Do("wait 2");
        Assert.Equal("2", Text("EnemiesLeft"));
        Do("click MoveOutCover");
        Assert.False(PB.In_Cover);
    }

    [Fact]
    public void J18_Night_vision_shows_the_lasers()
    {
        Level(5);
        Do("click NightVision");
        Assert.True(Get<UnityStandardAssets.ImageEffects.ScreenOverlay>("PlayerCam").enabled);
        Assert.True(Get<LineRenderer>("LaserBeam").enabled);
        Assert.True(Get<MeshRenderer>("arrow1").enabled);
        Do("click NightVision");
        Assert.False(Get<UnityStandardAssets.ImageEffects.ScreenOverlay>("PlayerCam").enabled);
        Assert.False(Get<LineRenderer>("LaserBeam").enabled);
    }

    [Fact]
    public void J19_Pickups_give_weapons_cash_health_and_the_key_completes()
    {
        Level(4);
        // The cash pickup at (-3, 0, 6) adds 100 to the fresh Cash of 0.
        Do("move Player -3 0 6");
        Do("wait 0.1");
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.True(Shown("Cash_Msg"));
        // After 30 damage, drops 4 and 0 at the origin restore 100% health and give weapon 1.
        // Drops 1 and 2 land on the player already there and bring Weapon to 3 with the rifle.
        PB.Damage(30);
        Object.Instantiate(GC.Drop_Objs[4], new Vector3(0, 0.5f, 0), Quaternion.identity);
        Object.Instantiate(GC.Drop_Objs[0], new Vector3(0, 0.5f, 0), Quaternion.identity);
        Do("move Player 0 0 0");
        Do("wait 0.1");
        Assert.Equal("100%", Text("Health"));
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon"));
        Assert.True(Shown("WeaponChange"));
        Object.Instantiate(GC.Drop_Objs[1], new Vector3(0, 0.5f, 0), Quaternion.identity);
        Object.Instantiate(GC.Drop_Objs[2], new Vector3(0, 0.5f, 0), Quaternion.identity);
        Do("wait 0.1");
        Assert.Equal(3, PlayerPrefs.GetInt("Weapon"));
        Assert.True(PB.Rifle_Check);
        Do("move Player 3 0 6");
        Do("wait 1.5");
        Assert.True(Shown("Lvl_Completed"));
    }

    [Fact]
    public void J20_Hits_take_health_and_continue_brings_the_player_back()
    {
        Level(4);
        GameObject guard = Guards.Single();
        // A hit while out of reach does nothing. From (-3, 0, 9.2) one hit costs 10%, so the life
        // bar reads 0.9.
        Do("send \"Enemy 1(Clone)\" Weapon_Active");
        Do("send \"Enemy 1(Clone)\" Weapon_Disactive");
        Do("move Player -3 0 9.2");
        Do("wait 0.1");
        Assert.Equal("100%", Text("Health"));
        Do("send \"Enemy 1(Clone)\" Weapon_Active");
        Do("wait 0.1");
        Assert.Equal("90%", Text("Health"));
        Assert.Equal(0.9f, Get<Image>("LifeBar").fillAmount, 3);
        // Eighteen hits of 5 take the remaining 90 to 0 and set the guard message.
        for (int i = 0; i < 18; i++) PB.Damage(5);
        Assert.Equal("BRUTAL GUARDS ATTACKS MADE YOU PASS OUT.", Text("GO_Msg"));
        Do("wait 2");
        Assert.True(Shown("Lvl_Failed"));
        // With no cash in fresh prefs the cash continue refuses. After the video continue,
        // Continue brings the player back with the Return trigger.
        Do("click CashContinue");
        Assert.Equal("SORRY,NOT ENOUGH CASH!", Text("Msg_Txt"));
        Assert.False(Shown("Continue"));
        Do("click VideoContinue");
        Do("click Continue");
        Assert.False(Shown("Lvl_Failed"));
        Assert.True(Shown("Gameplay_Panel"));
        Assert.Contains("Return", PB.Player_Anim.triggers);
        for (int i = 0; i < 10; i++) PB.Damage(5);
        Do("wait 2");
        Assert.True(Shown("Lvl_Failed"));
    }

    [Fact]
    public void J20_Cash_continue_costs_500()
    {
        Level(4);
        // 600 minus the 500 cost leaves 100.
        PlayerPrefs.SetInt("Cash", 600);
        GC.Level_GameOver("ENEMY");
        Do("wait 2");
        Do("click CashContinue");
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.True(Shown("Continue"));
    }

    /// <summary>
    /// Fires one bullet per StartFlash, with 0.6 simulated seconds after each.
    /// </summary>
    static void Shoot(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Do("send Player StartFlash");
            Do("wait 0.6");
        }
    }

    [Fact]
    public void J21_Guards_patrol_chase_and_attack()
    {
        Level(12);
        // The Walk2D guard patrols along x, passing 5 within eight seconds.
        GameObject walker = Guards.Single(g => g.GetComponent<Enemy_Behaviour>().StartState == Enemy_Behaviour.Enemy_StartState.Walk2D);
        Do("wait 8");
        Assert.True(walker.transform.position.x > 5);

        GameObject guard = Guards.OrderBy(g => g.transform.position.z).First();
        Do("move Player -3 0 16");
        // Alert makes the nearest guard fire and take the player's position as its NavMesh
        // destination.
        Do("send \"Enemy 1(Clone)\" Alert");
        Do("wait 1.5");
        Assert.True(guard.GetComponent<Animator>().GetBool("PistolFire"));
        Assert.Equal(Obj("Player").transform.position.x, guard.GetComponent<UnityEngine.AI.NavMeshAgent>().destination.x, 1);

        Level(4);
        // In level 4 with stealth off, a short push toward the guard and a second of standing
        // bring its punch, which costs 10%.
        Do("send Player Turn_off_stealthMode");
        Do("move Player -3 0 7");
        Do("axis Vertical 1");
        Do("wait 0.1");
        Do("axis Vertical 0");
        Do("wait 1");
        Assert.True(Guards.Single().GetComponent<Animator>().GetBool("Punch"));
        Do("send \"Enemy 1(Clone)\" Weapon_Active");
        Do("wait 0.1");
        Assert.Equal("90%", Text("Health"));
    }

    [Theory]
    [InlineData(true, 1f, false)]
    [InlineData(false, 0.3f, false)]
    [InlineData(false, 1f, true)]
    public void J21_A_guard_hears_a_running_player_only_outside_stealth_mode(bool stealth, float stick, bool heard)
    {
        Level(12);
        if (!stealth) Do("click StealthOff");
        Do("move Player -3 0 13.2");
        // The negated stick moves the player from z 13.2 without changing its speed. Only full
        // speed outside stealth mode is heard, as the three data rows give.
        Do("axis Vertical " + -stick);
        Do("wait 0.1");
        Assert.Equal(heard, Guards.OrderBy(g => g.transform.position.z).First().GetComponent<Enemy_Behaviour>().Alert_Chk);
    }

    [Fact]
    public void J21_Bullets_kill_the_last_guard_who_drops_by_weapon_and_completes_the_level()
    {
        // Level 4 is the newest unlocked, so completing it raises UnlockedLevels to 5.
        PlayerPrefs.SetInt("UnlockedLevels", 4);
        Level(4, weapon: 3);
        Do("click WeaponChange");
        Do("click WeaponChange");
        Do("move Player -3 0 5");
        // One hit leaves the guard's bar at 0.75, so four hits, this one and three more, kill.
        Shoot(1);
        Assert.Equal(0.75f, Get<Image>("HealthBar").fillAmount, 3);
        Shoot(3);
        Assert.True(Guards.Single().GetComponent<Animator>().GetBool("Death"));
        Assert.Equal("0", Text("EnemiesLeft"));
        // Four seconds after the death the completion panel shows, with the game paused at time
        // scale 0.
        Do("wait 4");
        Assert.True(Shown("Lvl_Completed"));
        Assert.Empty(Guards);
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void J22_Dog_walks_chases_bites_and_dies_on_the_third_bullet()
    {
        Level(4, weapon: 3);
        var dog = Get<DogBehaviour>("Dog");
        Do("wait 1");
        Assert.True(dog.transform.position.z > 20.5f);
        Do("click WeaponChange");
        Do("click WeaponChange");
        // At (12, 0, 18) the dog is alerted within three seconds and bites take health to 96%.
        Do("move Player 12 0 18");
        Do("wait 3");
        Assert.True(dog.Alert_Chk);
        Assert.Equal("Graze", dog.GetComponent<Animation>().playing);
        Assert.Equal("96%", Text("Health"));
        // Two bullets leave the dog alive. The third plays FallDown, and the dog is destroyed
        // three seconds later.
        Shoot(2);
        Assert.True(dog);
        Shoot(1);
        Assert.Equal("FallDown", dog.GetComponent<Animation>().playing);
        Do("wait 3");
        Assert.False(dog);
    }

    [Fact]
    public void J22_Dog_keeps_its_patrol_and_chases_after_a_wait_or_a_hit()
    {
        Level(4);
        var dog = Get<DogBehaviour>("Dog");
        Do("wait 13");
        Assert.True(dog.transform.position.x < 15f);
        Do("wait 1.5");
        Do("move Player 12.8 0 18.6");
        Do("wait 2");
        Assert.Equal("Graze", dog.GetComponent<Animation>().playing);
        Assert.Equal(3f, dog.GetComponent<UnityEngine.AI.NavMeshAgent>().speed);

        // The reload with weapons hits the dog once from (12, 0, 15.5); two seconds later it
        // grazes again.
        Level(4, weapon: 3);
        Do("click WeaponChange");
        Do("click WeaponChange");
        Do("move Player 12 0 15.5");
        Shoot(1);
        Do("wait 2");
        Assert.Equal("Graze", Get<Animation>("Dog").playing);
    }

    [Fact]
    public void J23_Guard_view_grows_shrinks_on_obstacles_and_sees_the_player()
    {
        Level(4);
        GameObject guard = Guards.Single();
        Transform view = guard.transform.Find("Eyes/View");
        // With the cover wall 30 units aside, the view reaches a z scale of 1.5 and keeps
        // sweeping.
        Do("move CoverWall -30 1 6");
        Do("wait 1");
        Assert.Equal(1.5f, view.localScale.z, 1);
        Quaternion before = view.parent.localRotation;
        Do("wait 0.1");
        Assert.NotEqual(before, view.parent.localRotation);
        // At (-3, 1, 6) the wall cuts the view below 0.2 within a tenth of a second. Removing it
        // regrows the view above 0.5 within three seconds.
        Do("move CoverWall -3 1 6");
        Do("wait 0.1");
        Assert.True(view.localScale.z < 0.2f);
        Do("move CoverWall -30 1 6");
        Do("wait 3");
        Assert.True(view.localScale.z > 0.5f);
        // Walking at half stick from (-3, 0, 0) for 8.8 seconds brings the player into view.
        Do("move Player -3 0 0");
        Do("axis Vertical 0.5");
        Do("wait 8.8");
        Assert.True(guard.GetComponent<Enemy_Behaviour>().Alert_Chk);
    }

    [Fact]
    public void J23_Security_camera_loses_the_level_and_resumes_unless_hacked()
    {
        Level(5);
        // The rotating camera is the object named Move. It stops on seeing the player at (-12, 0,
        // 17) and turns again 15.2 seconds after the player leaves.
        var cctv = Get<CCTV_CAM>("Move");
        float angle = Obj("Move").transform.localEulerAngles.y;
        Do("wait 0.5");
        Assert.NotEqual(angle, Obj("Move").transform.localEulerAngles.y);
        Do("move Player -12 0 17");
        Do("wait 0.1");
        Assert.False(cctv.Moving);
        Assert.Equal("THEIR SECURITY CAMERAS DETECTED YOU!,YOU CAN'T HIDE NOW.", Text("GO_Msg"));
        Do("move Player 0 0 0");
        Do("wait 15.2");
        Assert.True(cctv.Moving);

        // After Hack_Cam, seeing the player still stops the camera, which is now marked hacked.
        Do("send Move Hack_Cam");
        Do("move Player -12 0 17");
        Do("wait 0.5");
        Assert.False(cctv.Moving);
        Assert.True(cctv.Hacked);

        Do("send Game_Controller Alert_AllCrusiers");
        Do("wait 0.1");
        Assert.DoesNotContain(Host.Objects, g => g.name == "CarView1");
    }

    [Fact]
    public void J24_A_landed_rock_calls_the_first_guard_within_reach()
    {
        Level(12);
        // From (-3, 0, 11.5) the rock lands between z 15 and 18. The nearest guard gets Heard at
        // once and 1.5 seconds later heads to the rock's exact position.
        Do("move Player -3 0 11.5");
        Do("send Player Throw_Rock");
        Do("wait 1");
        Vector3 rock = Obj("Rock(Clone)").transform.position;
        Assert.InRange(rock.y, 0, 0.2f);
        Assert.InRange(rock.z, 15, 18);
        GameObject guard = Guards.OrderBy(g => g.transform.position.z).First();
        Assert.Contains("Heard", guard.GetComponent<Animator>().triggers);
        Do("wait 1.5");
        Assert.True(guard.GetComponent<Enemy_Behaviour>().EnemyHeard);
        Assert.Equal(rock, guard.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
        Assert.True(guard.transform.position.z > 10);
    }

    [Fact]
    public void J24_A_guard_called_while_waiting_at_its_point_goes_to_the_rock()
    {
        Level(12);
        var walker = Guards.Single(g => g.GetComponent<Enemy_Behaviour>().StartState == Enemy_Behaviour.Enemy_StartState.Walk2D);
        Do("move Player 5 0 20.5");
        // Facing −z at (5, 0, 20.5), the throw lands near where the patrolling guard waits, and
        // that guard then targets the rock.
        Obj("Player").transform.rotation = Quaternion.Euler(0, 180, 0);
        Do("send Player Throw_Rock");
        Do("wait 1");
        Vector3 rock = Obj("Rock(Clone)").transform.position;
        Do("wait 2.7");
        Assert.True(walker.GetComponent<Enemy_Behaviour>().EnemyHeard);
        Assert.Equal(rock, walker.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);
    }

    [Fact]
    public void J25_Level_end_panels_pause_tips_and_messages()
    {
        Level(4);
        Do("click Pause");
        Assert.True(Shown("Lvl_Paused"));
        Assert.Equal(0f, Time.timeScale);
        Do("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Do("send Game_Controller Level_GameOver_Text WINDOW");
        Assert.Equal("A GUARD SAW YOU AND CALLED FOR BACKUP.", Text("GO_Msg"));
        // The tip hides after eight seconds, and a second Show_Tip shows nothing.
        Do("send Game_Controller Show_Tip");
        Assert.True(Shown("TipText"));
        Do("wait 8");
        Assert.False(Shown("TipText"));
        Do("send Game_Controller Show_Tip");
        Assert.False(Shown("TipText"));
        Do("send Game_Controller StealthTip");
        Assert.True(Shown("StealthTip"));
        Do("send Game_Controller Cash_Picked");
        Assert.True(Shown("Cash_Msg"));
        GC.Open_ContinuePanel();
        Do("click ContinueGame");
        Assert.True(Shown("JoyStick"));
        Assert.False(Shown("Continue_Panel"));
        // Restart reloads Gameplay at normal time; the menu button goes to Menu and resets
        // Gameplay_Check to 0.
        Do("click Pause");
        Do("click PausedRestart");
        Do("wait 0.1");
        Assert.Equal("Gameplay", Scene);
        Assert.Equal(1f, Time.timeScale);
        Do("click Pause");
        Do("click PausedMenu");
        Assert.Equal("Menu", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Gameplay_Check"));
    }

    [Fact]
    public void J26_Doors_open_and_carve()
    {
        Level(6);
        Do("wait 1.5");
        // After the doors' opening, their NavMesh obstacles carve; Door_NavMeshObstacle sets the
        // pick door's stationary delay to 0.25.
        Assert.True(Get<UnityEngine.AI.NavMeshObstacle>("CellDoor").carving);
        GC.Open_PickUPDoor();
        GC.Open_PassDoor();
        Assert.True(Get<Animator>("PickDoor").enabled);
        Assert.True(Get<Animator>("PassDoor").enabled);
        Do("wait 1.6");
        Assert.True(Get<UnityEngine.AI.NavMeshObstacle>("PassDoor").carveOnlyStationary);
        Do("send PickDoor Door_NavMeshObstacle");
        Assert.Equal(0.25f, Get<UnityEngine.AI.NavMeshObstacle>("PickDoor").carvingTimeToStationary);
    }

    [Fact]
    public void J32_Intro_plays_once_then_the_level_intro_or_gameplay()
    {
        // Without FirstAnim, level 3 first shows the intro with no guards spawned.
        PlayerPrefs.SetInt("Level", 3);
        Load("Gameplay");
        Do("wait 1");
        Assert.True(Shown("FirstAnim"));
        Assert.False(Shown("Gameplay"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Do("send First_Anim Start_GamePlay");
        Assert.True(Shown("Third_Lvl_StartAnim"));
        Load("Gameplay");
        Assert.False(Shown("First_Anim"));
        Assert.True(Shown("Gameplay"));
        // Lvl3 at 1 shows the replay instead, hides Area and advances Lvl3 to 2.
        PlayerPrefs.SetInt("Lvl3", 1);
        Load("Gameplay");
        Assert.True(Shown("Level3Replay"));
        Assert.False(Shown("Area"));
        Assert.Equal(2, PlayerPrefs.GetInt("Lvl3"));
        Do("send Level3Replay Call_Gameplay");
        Assert.True(Shown("Area"));
        Assert.True(Shown("Gameplay"));
    }

    [Fact]
    public void J32_Tutorial_panels_start_first_guard_and_keypad()
    {
        // The level 1 tutorial: walking to (-3, 0, 3) opens the enemy panel over gameplay, and
        // Active_Panel3 opens the keypad panel.
        Level(1);
        Assert.True(Shown("StartPanel"));
        Do("click StartGame");
        Assert.True(Shown("Gameplay"));
        Do("move Player -3 0 3");
        Do("wait 0.1");
        Assert.True(Shown("EnemyPanel"));
        Assert.False(Shown("Gameplay"));
        Do("click KillEnemy");
        Assert.True(Shown("Gameplay"));
        Do("send Tutorial Active_Panel3");
        Assert.True(Shown("KeypadPanel"));
        Do("click FindKeyPad");
        Assert.False(Shown("KeypadPanel"));
    }

    [Fact]
    public void J3_Mission_two_offsets_the_level_and_the_menu_chooses_again_after_a_return()
    {
        PlayerPrefs.SetInt("FirstAnim", 1);
        PlayerPrefs.SetInt("UnlockedLevels", 4);
        PlayerPrefs.SetInt("Level", 4);
        Load("Menu");
        Do("click Play");
        Do("click Mission2");
        Load("Gameplay");
        // With Level 4 stored, Mission2 gives LevelNo 23 and label 24, an offset of 20. After a
        // return, Mission1 and Stage4 give 3, so the mission is chosen afresh.
        Assert.Equal(23, GC.LevelNo);
        Assert.Equal("24", Text("LevelNo"));
        Assert.True(Shown("Gameplay"));
        Do("click Pause");
        Do("click PausedMenu");
        Do("wait 0.1");
        Do("click Play");
        Do("click Mission1");
        Do("click Stage4");
        Do("click Start");
        Do("wait 0.1");
        Assert.Equal(3, GC.LevelNo);
    }

    [Fact]
    public void J4_Finishing_the_newest_level_unlocks_the_next_on_the_level_screen()
    {
        // UnlockedLevels 5 stays 5 after finishing level 4. With 4, finishing level 4 unlocks
        // stage 5 but not 6.
        PlayerPrefs.SetInt("UnlockedLevels", 5);
        Level(4);
        Do("move Player 3 0 6");
        Do("wait 1.5");
        Assert.True(Shown("Lvl_Completed"));
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevels"));
        Do("click Next");
        PlayerPrefs.SetInt("UnlockedLevels", 4);
        Level(4);
        Do("move Player 3 0 6");
        Do("wait 1.5");
        Do("click Next");
        Do("wait 0.1");
        Assert.True(Shown("LevelScreen"));
        Assert.True(Get<Button>("Stage5").interactable);
        Assert.False(Get<Button>("Stage6").interactable);
    }

    [Fact]
    public void J9_Music_plays_in_a_level_only_when_on()
    {
        // setMusic(1) leaves the level music off; setMusic(0) plays GamePlayMusic.
        Constants.setMusic(1);
        Level(4);
        var music = Get<AudioSource>("GameController");
        Assert.False(music.isPlaying);
        Constants.setMusic(0);
        Level(4);
        Assert.True(music.isPlaying);
        Assert.Equal("GamePlayMusic", music.clip.name);
    }
}
