using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : SceneTest
{
    static Game_Controller GC => Game_Controller.Instance;
    static Player_BehaviourController PB => Player_BehaviourController.Instance;
    static GameObject[] Guards => GameObject.FindGameObjectsWithTag("Enemy");
    static string Text(string name) => Get<Text>(name).text;

    /// <summary>Plays level n as the level screen chose it, past the intro.</summary>
    static void Level(int n, int weapon = 0)
    {
        PlayerPrefs.SetInt("WeaponPicked", weapon > 0 ? 1 : 0);
        PlayerPrefs.SetInt("FirstAnim", 1);
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("SecFirstTime", 1);
        PlayerPrefs.SetInt("Weapon", weapon);
        PlayerPrefs.SetInt("Level", n);
        Load("Gameplay");
        Do("wait 1");
    }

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
        Time.frameStep = 0.1f;
        Do("wait 221");
        Assert.True(Get<Animator>("Timer").enabled);
        Assert.True(Get<AudioSource>("Game_Controller").enabled);
        Assert.True(Guards.Single().GetComponent<Enemy_Behaviour>().Alert_Chk);
        Do("wait 20");
        Assert.Equal("YOU CAN'T ESCAPE NOW,THEIR BACKUP IS HERE.", Text("GO_Msg"));
        Do("wait 2");
        Assert.True(Shown("Lvl_Failed"));
    }

    [Fact]
    public void J14_The_stick_walks_or_runs_and_stances_change()
    {
        Level(4);
        Do("axis Vertical 0.4");
        Do("wait 1");
        float walked = Obj("Player").transform.position.z;
        Assert.InRange(walked, 0.5f, 0.7f);
        Assert.Equal(0.75f, PB.PlayerCurrentState_Var);
        Do("axis Vertical 1");
        Do("wait 1");
        Assert.InRange(Obj("Player").transform.position.z - walked, 3.9f, 4.1f);
        Assert.Equal(1f, PB.PlayerCurrentState_Var);
        Player_Controller.Instance.Move_Check = false;
        Do("wait 0.5");
        Assert.Equal(0f, Player_Controller.Instance.val);
        Do("axis Vertical 0");
        Do("wait 0.1");
        Assert.Equal(0.5f, PB.PlayerCurrentState_Var);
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
        Do("send Player StartFlash");
        var bullet = Obj("Bullet(Clone)");
        Assert.Equal(Bullet_Move.BulletType.PistolBullet, bullet.GetComponent<Bullet_Move>().BT);
        float from = bullet.transform.position.z;
        Do("wait 0.5");
        Assert.True(bullet.transform.position.z > from + 5);
        Do("click WeaponChange");
        Assert.Equal(Player_BehaviourController.State.Rifle, PB.PlayerState);
        Do("click WeaponChange");
        Assert.Equal(Player_BehaviourController.State.Unarmed, PB.PlayerState);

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
        Do("move Player -7.9 0 10.5");
        Do("wait 0.1");
        Assert.True(Shown("TakeCover"));
        Do("click TakeCover");
        Assert.True(PB.In_Cover);
        Assert.False(Shown("Crouch"));
        Assert.True(Get<Camera_Follow>("CameraRig").Cover_Chk);
        Do("send Player Rotate_withWall");
        Assert.Equal(90f, Obj("Player").transform.eulerAngles.y, 1);
        Do("click Call");
        GameObject guard = Guards.OrderBy(g => g.transform.position.z).First();
        var eb = guard.GetComponent<Enemy_Behaviour>();
        Do("wait 6");
        Assert.True(eb.EnemyHeard);
        Assert.True(Shown("Wall"));
        Do("click Wall");
        Assert.Contains("TurnL", guard.GetComponent<Animator>().triggers);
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
        Do("move Player -3 0 6");
        Do("wait 0.1");
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.True(Shown("Cash_Msg"));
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
        Do("move Player -3 0 9.2");
        Do("send \"Enemy 1(Clone)\" Weapon_Active");
        Do("wait 0.1");
        Assert.Equal("95%", Text("Health"));
        Assert.Equal(0.95f, Get<Image>("LifeBar").fillAmount, 3);
        for (int i = 0; i < 20; i++) PB.Damage(5);
        Assert.Equal("BRUTAL GUARDS ATTACKS MADE YOU PASS OUT.", Text("GO_Msg"));
        Do("wait 2");
        Assert.True(Shown("Lvl_Failed"));
        Do("click CashContinue");
        Assert.Equal("SORRY,NOT ENOUGH CASH!", Text("Msg_Txt"));
        Assert.False(Shown("Continue"));
        Do("click VideoContinue");
        Do("click Continue");
        Assert.False(Shown("Lvl_Failed"));
        Assert.True(Shown("Gameplay_Panel"));
        Assert.Contains("Return", PB.Player_Anim.triggers);
    }

    [Fact]
    public void J20_Cash_continue_costs_500()
    {
        Level(4);
        PlayerPrefs.SetInt("Cash", 600);
        GC.Level_GameOver("ENEMY");
        Do("wait 2");
        Do("click CashContinue");
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.True(Shown("Continue"));
    }
}
