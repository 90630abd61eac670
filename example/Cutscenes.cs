// The Gameplay scene's cutscenes, built as the editor holds them: the first-run intro, the first,
// second and third levels' animations and the third level's replay. Each shot's clip events come
// from the host as SendMessage (`send <shot> <method> [n]`).
using System.Linq;
using UnityEngine;

public static class Cutscenes
{
    /// <summary>
    /// Makes a named child of parent at (x, 0, z) with a bare Animator, so callers can reach or
    /// disable that Animator through GetComponent.
    /// </summary>
    static GameObject Actor(string name, GameObject parent, float x, float z)
    {
        GameObject go = Make.Go(name, parent).At(x, 0, z);
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>A fader: an Animator with FadeIn and FadeOut triggers, fired by fadeControl and gameplay_Fade.</summary>
    static GameObject Fader(string name, GameObject parent)
    {
        // The holder wraps the fader, and the returned object is the inner one, so the holder is
        // always the fader's parent.
        GameObject holder = Make.Go(name + "Holder", parent);
        GameObject f = Make.Go(name, holder);
        f.AddComponent<Animator>();
        f.AddComponent<fadeControl>();
        f.AddComponent<gameplay_Fade>();
        return f;
    }

    /// <summary>A shot: a parent, its camera object with the shot's script, its Next shot wired later.</summary>
    static T Shot<T>(string name, GameObject parent, bool active, out GameObject shot) where T : MonoBehaviour
    {
        // The shot parent's active state comes from the caller, while its camera child is made
        // active; the caller gets the script back and the parent through shot.
        shot = Make.Go(name, parent, active);
        return Make.Go(name + "Cam", shot).AddComponent<T>();
    }

    /// <summary>The first run's intro: two shots, then the go button that starts the level.</summary>
    public static void Intro(First_Anim fa)
    {
        GameObject root = fa.FirstAnim;
        // Start_MainAnim sits on the intro root itself, not on a shot.
        root.AddComponent<Start_MainAnim>();
        GameObject fader = Fader("IntroFader", root);
        GameObject player = Actor("IntroPlayer", root, 0, 0);
        player.AddComponent<First_Anim_Player>();
        player.SetActive(false);
        GameObject enemy = Actor("IntroEnemy", root, 0, 2);
        enemy.AddComponent<First_Enemy_Anim>();
        enemy.AddComponent<EnemyTest>();
        var back = enemy.AddComponent<MoveBack>();
        back.Speed = 1.5f;
        // MoveBack is set up at speed 1.5 but left disabled.
        back.enabled = false;
        GameObject nightVision = Actor("IntroNightVision", root, 0, 0);
        nightVision.GetComponent<Animator>().enabled = false;
        GameObject gun = Make.Go("IntroGun", root, false);
        // EP_Activator gets the same enemy and player objects that each shot receives.
        var ep = root.AddComponent<EP_Activator>();
        ep.E = enemy;
        ep.P = player;
        First_Anim_Cam[] shots = new First_Anim_Cam[2];
        GameObject[] parents = new GameObject[2];
        // Two shots, and i == 0 makes only IntroShot1 active; both share one fader, player, enemy,
        // night vision and gun.
        for (int i = 0; i < 2; i++)
        {
            var s = shots[i] = Shot<First_Anim_Cam>("IntroShot" + (i + 1), root, i == 0, out parents[i]);
            s.gameObject.AddComponent<AudioSource>();
            s.Fader = fader; s.Parent = parents[i]; s.Player = player; s.Enemy = enemy; s.NightVision = nightVision; s.Gun = gun;
            // Each shot gets its own prop object under its own parent.
            s.Obj = Make.Go("IntroProp" + (i + 1), parents[i]);
            s.boneBreak = Make.Clip("boneBreak"); s.Attack_1 = Make.Clip("Attack_1"); s.attack_2 = Make.Clip("attack_2");
            s.DontKill = Make.Clip("DontKill"); s.DontMove = Make.Clip("DontMove"); s.policeRadio = Make.Clip("policeRadio");
        }
        // Chains the shots: the first hands over to the second's parent, and the second to the go
        // button, so the intro ends on that button.
        shots[0].Next = parents[1];
        shots[1].Next = fa.G_Btn;
        // Clicking the go button calls First_Anim.Start_GamePlay, which is the only way this
        // builder leaves the intro.
        fa.G_Btn.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(fa.Start_GamePlay);
    }

    /// <summary>The first level's animation: a guard walks the captured player back to the cell.</summary>
    public static GameObject Level1(GameObject parent, GameObject hud)
    {
        // The root starts inactive and is returned so that StartChain can store it as
        // LevelAnimations[0].
        GameObject root = Make.Go("Level1_Anim", parent, false);
        GameObject enemy = Actor("Enemy", root, -2, 6);
        var mover = enemy.AddComponent<hoMove>();
        mover.speed = 1.5f;
        // The guard walks from (-2, 6) to EnemyPoint1 at (-2, 0, 3), then to EnemyPoint2 at (0, 0,
        // 1.5).
        mover.waypoints = new[] { Make.Go("EnemyPoint1", root).At(-2, 0, 3).transform, Make.Go("EnemyPoint2", root).At(0, 0, 1.5f).transform };
        Actor("Captured_Player", root, 0, 0);
        Make.Go("Return_Point", root).At(-2, 0, 8);
        var con = Make.Go("Level1_Cutscene", root).AddComponent<Level1_EnemyAnimCon>();
        con.gameObject.AddComponent<AudioSource>();
        // Gameplay is an array that holds only the HUD root passed in.
        con.Gameplay = new[] { hud };
        con.UItoOff = new[] { Make.Go("Level1_Skip", root) };
        con.Door = Actor("Level1_Door", root, 0, 2);
        con.Fader = Fader("Level1_Fader", root);
        con.Parent = root;
        // Sound order is Footsteps at index 0, Kick at index 1.
        con.Sounds = new[] { Make.Clip("Footsteps"), Make.Clip("Kick") };
        return root;
    }

    /// <summary>The second level's first visit: a fade shot, then the guard walks off and gameplay starts.</summary>
    public static void Level2(GameObject root, GameObject hud)
    {
        var a = Shot<Forth_AnimController>("2ndLevel_SceneA", root, true, out GameObject sceneA);
        var mover = Make.Go("Mover", Make.Go("2ndLevel_SceneB", root, false)).AddComponent<Scnd_lvl_EnemyMover>();
        GameObject sceneB = mover.transform.parent.gameObject;
        a.Fader = Fader("Level2_Fader", root);
        a.Next = sceneB;
        a.Parent = sceneA;
        mover.gameObject.AddComponent<AudioSource>();
        mover.Enemy = Actor("Level2_Enemy", sceneB, 2, 4);
        mover.Enemy.AddComponent<hoMove>().waypoints = new[] { Make.Go("Level2_Exit", sceneB).At(2, 0, 12).transform };
        // Scene A and the mover share the same fader object.
        mover.Fader = a.Fader;
        mover.Gameplay = hud;
        mover.Parent = root;
        // Looks up the CameraRig that GameplayScene.MakePlayer puts under the HUD; if it is
        // missing, Find returns null and .gameObject throws.
        mover.GameplayCam = hud.transform.Find("CameraRig").gameObject;
        mover.CamCollider = Make.Go("CamCollider", sceneB);
        mover.Door = Actor("Level2_Door", sceneB, 0, 2);
        // The door's Animator is disabled, while the player's stays enabled.
        mover.Door.GetComponent<Animator>().enabled = false;
        mover.Player = Actor("Level2_Player", sceneB, 0, 0);
        mover.UItoOff = new[] { Make.Go("Level2_Skip", sceneB) };
        mover.Sounds = new[] { Make.Clip("DoorOpen"), Make.Clip("Radio") };
    }

    /// <summary>The third level's first visit: six camera shots, then the cover tutorial.</summary>
    public static void Level3(GameObject root, GameObject hud)
    {
        GameObject fader = Fader("Level3_Fader", root);
        GameObject prisoner = Actor("Level3_Prisoner", root, 0, 0);
        GameObject[] p = new GameObject[6];
        // Six shots under one root, and only Shot1 starts active.
        var c1 = Shot<Cam1_Anim>("Shot1", root, true, out p[0]);
        var c2 = Shot<Cam_Anim2>("Shot2", root, false, out p[1]);
        var c3 = Shot<Cam_Anim3>("Shot3", root, false, out p[2]);
        var c4 = Shot<Cam_Anim4>("Shot4", root, false, out p[3]);
        var c5 = Shot<Cam_Anim5>("Shot5", root, false, out p[4]);
        var c6 = Shot<Cam_Anim6>("Shot6", root, false, out p[5]);
        // Shots 1, 2 and 4 share one prisoner object.
        c1.Prisoner = c2.Prisoner = c4.Prisoner = prisoner;
        c1.jailGate = Actor("JailGate", p[0], 0, 1);
        c1.Alarm = Actor("AlarmLight", p[0], 0, 3);
        c2.Gate = Actor("Gate", p[1], 0, 6);
        c2.Light = Actor("Light", p[1], 0, 8);
        // The gate and light Animators on shots 1 and 2 all start disabled.
        foreach (GameObject g in new[] { c1.jailGate, c1.Alarm, c2.Gate, c2.Light }) g.GetComponent<Animator>().enabled = false;
        c3.Enemies = new[] { Actor("Chaser1", p[2], -1, -4), Actor("Chaser2", p[2], 1, -4) };
        c4.Dogs = new[] { Actor("Dog1", p[3], -1, -3), Actor("Dog2", p[3], 1, -3) };
        c5.Vehicles = new[] { Actor("Jeep", p[4], 0, -10), Actor("Helicopter", p[4], 0, -20) };
        c1.Fader = c2.Fader = c3.Fader = c4.Fader = c5.Fader = c6.Fader = fader;
        // Links Shot1 through Shot6. Shot6 has no Next; instead, fifth_camAnim on its camera hands
        // over to the tutorial.
        c1.Next = p[1]; c2.Next = p[2]; c3.Next = p[3]; c4.Next = p[4]; c5.Next = p[5];
        var tip = c6.gameObject.AddComponent<fifth_camAnim>();
        tip.Fader = fader;
        tip.Parent = root;
        // The tutorial goes under root's parent, not under root. In StartChain, that parent is
        // Level_AnimController.
        tip.Tip = CoverTutorial("Level3_Tutorial", root.transform.parent.gameObject, hud);
    }

    /// <summary>The third level's cover tutorial: walk, take cover, call the guard, grab him. The
    /// replay's shot is its root, so that its end closes the object that started it.</summary>
    public static GameObject CoverTutorial(string name, GameObject parent, GameObject hud, bool replay = false)
    {
        GameObject root = Make.Go(name, parent, false);
        GameObject canvas = Make.Go(name + "_Canvas", root, false);
        // On a replay the Level3Animator sits on the tutorial root; otherwise it sits on a
        // separate _Shot child.
        var l3 = (replay ? root : Make.Go(name + "_Shot", root)).AddComponent<Level3Animator>();
        l3.gameObject.AddComponent<Animator>();
        l3.Player = Actor(name + "_Player", root, 0, 0);
        l3.Enemy = Actor(name + "_Enemy", root, 4, 6);
        l3.Enemypos = Make.Go(name + "_EnemyPos", root).At(1, 0, 1);
        l3.Canvas = canvas;
        // Four of the six buttons are wired to Level3Animator methods. CoverOut and Left are plain
        // inactive objects with no click handler.
        l3.Cover_Btn = Make.Button("L3_TakeCover", canvas, l3.TakeCover).gameObject;
        l3.CoverOut_Btn = Make.Go("L3_CoverOut", canvas, false);
        l3.L_btn = Make.Go("L3_Left", canvas, false);
        l3.R_btn = Make.Button("L3_Right", canvas, l3.turnRight).gameObject;
        l3.Call_Btn = Make.Button("L3_Call", canvas, l3.Enemy_Move).gameObject;
        l3.Grab_Btn = Make.Button("L3_Grab", canvas, l3.Call_Fader).gameObject;
        // All four wired buttons start inactive.
        foreach (GameObject b in new[] { l3.Cover_Btn, l3.R_btn, l3.Call_Btn, l3.Grab_Btn }) b.SetActive(false);
        // Four pointers named L3_Pointer0 to L3_Pointer3, where i == 0 leaves only the first
        // active.
        l3.Pointers = Enumerable.Range(0, 4).Select(i => Make.Go("L3_Pointer" + i, canvas, i == 0)).ToArray();
        // Three messages named L3_Msg0 to L3_Msg2, all inactive.
        l3.Msg = Enumerable.Range(0, 3).Select(i => Make.Go("L3_Msg" + i, canvas, false)).ToArray();
        l3.Fader = Fader(name + "_Fader", root);
        l3.Gameplay = hud;
        return root;
    }
}
