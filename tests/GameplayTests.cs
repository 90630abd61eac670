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
}
