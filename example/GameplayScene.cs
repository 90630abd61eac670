// The Gameplay scene (build index 2), built as the editor holds it: the start chain and the Gameplay
// root it hands over to (Game_Controller with its HUD and level designs, the level, the player), the
// prefabs the player and the guards instantiate, the dog, the security camera, the police cruiser,
// lasers, prisoners, doors and the lock point.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using L = Game_Controller.Level_Design.Lock_Term;

/// <summary>
/// Builds the Gameplay scene's objects in code and wires their scripts' fields. Build runs its
/// steps in an order the later ones rely on. Prefabs comes first, because Game_Controller and the
/// player take the enemy, drop, bullet and rock prefabs. MakePlayer comes before Hud and the
/// cutscenes, which look up the CameraRig it puts under the HUD. Hud comes before World, which uses
/// gc.Gameplay, gc.Gameplay_Panel and gc.Locator. StartChain comes last and hands Cutscenes the
/// finished HUD. Levels derives all thirty-five level designs from the level index.
/// </summary>
public static class GameplayScene
{
    /// <summary>
    /// Prefabs kept in static fields, so every Build call and every guard, player and controller
    /// gets the same objects.
    /// </summary>
    internal static GameObject enemy, bullet, rock;
    /// <summary>
    /// Names are in the order Bar, Pistol, Rifle, Key, HealthBox, Money; Levels picks the key and
    /// money as drops[3] and drops[5].
    /// </summary>
    static GameObject[] drops;

    /// <summary>
    /// Loads clips name0 to name(n-1); for example, Clips("DogSound", 4) yields DogSound0 to
    /// DogSound3.
    /// </summary>
    static AudioClip[] Clips(string name, int n) => Enumerable.Range(0, n).Select(i => Make.Clip(name + i)).ToArray();

    static ParticleSystem Effect(string name, GameObject parent) => Make.Go(name, parent).AddComponent<ParticleSystem>();

    /// <summary>
    /// Sizes the collider by its type. A box uses all three values, a sphere uses only x as its
    /// radius, and a capsule uses x as radius and y as height. Any other type keeps its default
    /// size. The typed collider is returned so callers can set its center.
    /// </summary>
    static T Box<T>(GameObject go, float x, float y, float z, bool trigger = false, bool enabled = true) where T : Collider
    {
        var c = go.AddComponent<T>();
        if (c is BoxCollider b) b.size = new Vector3(x, y, z);
        else if (c is SphereCollider s) s.radius = x;
        else if (c is CapsuleCollider cc) { cc.radius = x; cc.height = y; }
        c.isTrigger = trigger;
        c.enabled = enabled;
        return c;
    }

    /// <summary>The prefabs: made once, kept out of every scene, instantiated by the scripts.</summary>
    internal static void Prefabs()
    {
        // The enemy prefab is assigned after bullet, rock and drops, so a non-null enemy means a
        // previous call already made all of them.
        if (enemy != null) return;
        bullet = Host.Prefab(Make.Go("Bullet"));
        bullet.AddComponent<Bullet_Move>();
        Box<SphereCollider>(bullet, 0.1f, 0, 0);
        // Kinematic, so gravity and collisions do not move the bullet.
        bullet.AddComponent<Rigidbody>().isKinematic = true;

        rock = Host.Prefab(Make.Go("Rock"));
        rock.AddComponent<RockScript>();
        Box<SphereCollider>(rock, 0.15f, 0, 0);

        drops = new[] { "Bar", "Pistol", "Rifle", "Key", "HealthBox", "Money" }.Select(n =>
        {
            // Each drop is tagged DO and gets a 0.5 box collider.
            GameObject d = Host.Prefab(Make.Go(n, tag: "DO"));
            Box<BoxCollider>(d, 0.5f, 0.5f, 0.5f);
            return d;
        }).ToArray();

        enemy = Host.Prefab(Make.Go("Enemy 1", tag: "Enemy"));
        enemy.AddComponent<Animator>();
        enemy.AddComponent<NavMeshAgent>().speed = 1;
        enemy.AddComponent<AudioSource>();
        // A 0.6 by 2 by 0.6 box centered at height 1, so it spans from y 0 to y 2.
        Box<BoxCollider>(enemy, 0.6f, 2f, 0.6f).center = new Vector3(0, 1, 0);
        enemy.AddComponent<Rigidbody>().isKinematic = true;
        var e = enemy.AddComponent<Enemy_Behaviour>();
        // Every guard instance starts in the Idle state.
        e.Enemy_CurrentState = EnemyCommonBehaviour.Enemy_Behavior.Idle;
        e.EnemyHat = Make.Go("Hat", enemy);
        e.EnemyHat.AddComponent<Enemy_hat>();
        // These clothing and body objects start inactive and are not assigned to any field here.
        foreach (string part in new[] { "JacketA", "JacketB", "TShirt1", "TShirt2", "Body" }) Make.Go(part, enemy, false);
        e.FC = Make.Go("FC", enemy);
        // The front trigger is 0.8 wide against the body's 0.6, so it reaches a little past the
        // body on every side.
        Box<BoxCollider>(e.FC, 0.8f, 2f, 0.8f, true).center = new Vector3(0, 1, 0);
        e.FC.AddComponent<Enemy_FrontView>();
        // The eyes start inactive at height 1.6 and hold the view cones.
        GameObject eyes = e.Enemy_E = Make.Go("Eyes", enemy, false).At(0, 1.6f, 0);
        eyes.AddComponent<Enemy_Eyes>();
        GameObject view = Make.Go("View", eyes);
        view.transform.localScale = new Vector3(0.5f, 1.25f, 0.1f);
        var close = View("CloseCollision", view, 3f);
        var far = View("FarCollision", view, 6f);
        // The close view (depth 3) and the far view (depth 6) point at each other through
        // Other_Eye.
        close.Other_Eye = far.gameObject;
        far.Other_Eye = close.gameObject;
        eyes.GetComponent<Enemy_Eyes>().FrontEyes = view;
        (e.Hand1, e.Hand2, e.Knife_Bat, e.Pistol) = Hands(enemy, 0.95f);
        e.PistolMuzzle = Effect("PistolMuzzle", e.Pistol).gameObject;
        e.Rifle = Enumerable.Range(0, 3).Select(i => Make.Go("Rifle" + i, e.Hand2, false)).ToArray();
        e.Muzzles = e.Rifle.Select(r => Effect("Muzzle", r).gameObject).ToArray();
        e.Bullet = bullet;
        e.BloodEffect = Effect("BloodEffect", enemy).gameObject;
        e.Canvas = Make.Go("Canvas", enemy);
        enemy.AddComponent<EnemyLocator>().Health_Bar = Make.Image("HealthBar", e.Canvas);
        e.Stealth_Pos = Make.Go("Stealth_Pos", enemy).At(0, 0, -0.6f);
        // Empty arrays rather than null.
        e.FACES = new GameObject[0];
        e.HAIR = new GameObject[0];
        // Sixteen clips, EnemySound0 to EnemySound15.
        e.EnemySounds = Clips("EnemySound", 16);
        // A sprite over the rect from (0, 0) to 64 by 64, with its pivot at the bottom-left
        // corner.
        e.Map_Marker = Sprite.Create(Make.Texture("Marker"), new Rect(0, 0, 64, 64), new Vector2(0, 0));
    }

    /// <summary>The two hands, their colliders off, and the bar and pistol held in the right one.</summary>
    static (GameObject, GameObject, GameObject, GameObject) Hands(GameObject body, float reach)
    {
        // Both hands sit at height 1.2, 0.3 either side of center, with reach as their forward
        // offset: 0.95 for guards and 0.5 for the player.
        GameObject left = Make.Go("mixamorig:LeftHand", body).At(-0.3f, 1.2f, reach);
        GameObject right = Make.Go("mixamorig:RightHand", body).At(0.3f, 1.2f, reach);
        GameObject bar = Make.Go("Bar", right, false);
        // All three colliders are added disabled; the pistol gets none.
        Box<BoxCollider>(left, 0.2f, 0.2f, 0.2f, enabled: false);
        Box<BoxCollider>(right, 0.2f, 0.2f, 0.2f, enabled: false);
        Box<BoxCollider>(bar, 0.1f, 0.1f, 0.8f, enabled: false);
        return (left, right, bar, Make.Go("Pistol", right, false));
    }

    static Enemy_FrontView View(string name, GameObject parent, float length)
    {
        GameObject go = Make.Go(name, parent);
        // A trigger 2 wide and 1 high, with its center pushed length/2 forward so the box runs
        // from the object out to length. For length 6 the center is at z 3 and the box covers z 0
        // to 6 in local space, before any parent scale.
        Box<BoxCollider>(go, 2f, 1f, length, true).center = new Vector3(0, 0, length / 2);
        // The SpriteRenderer is added with no sprite assigned.
        go.AddComponent<SpriteRenderer>();
        return go.AddComponent<Enemy_FrontView>();
    }

    public static void Build()
    {
        Prefabs();
        // The shared GameController and MissionSelectionUI are only added when no such component
        // is found.
        if (!Object.FindObjectOfType<GameController>()) MenuScenes.GameController();
        if (!Object.FindObjectOfType<MissionSelectionUI>()) Make.Go("MissionSelection").AddComponent<MissionSelectionUI>();

        // The HUD root starts inactive, and so everything parented under it starts inactive too:
        // the level, player, camera rig and panels.
        GameObject hud = Make.Go("Gameplay", active: false);
        GameObject level = Make.Go("Level", hud);
        GameObject ground = Make.Go("Ground", level).At(0, -0.5f, 0);
        // Ground is 400 by 1 by 400 at y -0.5, so its top is at y 0. LowerFloor sits at -4, so its
        // top is at -3.5, matching LowerStart and the second level's guard height.
        Box<BoxCollider>(ground, 400f, 1f, 400f);
        Box<BoxCollider>(Make.Go("LowerFloor", level).At(0, -4f, 0), 400f, 1f, 400f);

        var gc = Make.Go("Game_Controller", hud).AddComponent<Game_Controller>();
        var alarm = gc.gameObject.AddComponent<AudioSource>();
        // The same clip goes to gc.Alarm and to the source. The source loops but starts disabled.
        gc.Alarm = alarm.clip = Make.Clip("Alarm");
        alarm.loop = true;
        alarm.enabled = false;
        gc.GamePlayMusic = Make.Clip("GamePlayMusic");
        gc.Enemy = enemy;
        gc.Drop_Objs = drops;

        Player player = MakePlayer(hud);
        Hud(gc, hud, player);
        // The player object is passed on so that Levels can give it to the tutorial.
        Levels(gc, level, hud, player.go);
        World(gc, level);
        StartChain(hud);
    }

    /// <summary>
    /// Carries the player object and its controller out of MakePlayer, so Hud can wire buttons to
    /// that controller.
    /// </summary>
    class Player { public GameObject go; public Player_BehaviourController pb; }

    static Player MakePlayer(GameObject hud)
    {
        GameObject go = Make.Go("Player", hud, tag: "Player");
        go.AddComponent<Animator>();
        var agent = go.AddComponent<NavMeshAgent>();
        // The agent is disabled with speed 0.
        agent.enabled = false;
        agent.speed = 0;
        // Radius 0.3, height 2, centered at height 1, so the capsule spans y 0 to 2; the trailing
        // 0 is unused for capsules.
        Box<CapsuleCollider>(go, 0.3f, 2f, 0).center = new Vector3(0, 1, 0);
        var body = go.AddComponent<Rigidbody>();
        // Rotation is frozen and gravity is off on the player's rigidbody.
        body.freezeRotation = true;
        body.useGravity = false;
        go.AddComponent<AudioSource>();
        var pb = go.AddComponent<Player_BehaviourController>();
        go.AddComponent<Player_Controller>();

        (pb.Hand1, pb.Hand2, pb.Knife, pb.Pistol) = Hands(go, 0.5f);
        pb.Pistol_Muzzle = Effect("Pistol_Muzzle", pb.Pistol).gameObject;
        pb.Pistol_Muzzle.SetActive(false);
        // Rifle is a holder under the right hand. Its three inactive children are the Weapons, and
        // Muzzles[i] belongs to Weapons[i].
        pb.Rifle = Make.Go("Rifle", pb.Hand2);
        pb.Weapons = Enumerable.Range(0, 3).Select(i => Make.Go("Rifle" + i, pb.Rifle, false)).ToArray();
        pb.Muzzles = pb.Weapons.Select(w => Effect("Muzzle", w).gameObject).ToArray();
        pb.Bullet = bullet;
        pb.Rock = rock;
        pb.BloodEffect = Effect("BloodEffect", go).gameObject;
        pb.DogBite_BloodEffect = Effect("DogBite_BloodEffect", go).gameObject;
        pb.Head = Make.Go("Head", go).At(0, 1.8f, 0);
        pb.Wall_GrabPos = Make.Go("Wall_GrabPos", go).At(0, 0, 0.6f);
        pb.RayCast_Point = Make.Go("RayCast_Point", go).At(0, 1, 0);
        // Aim and PG_Aim share the point 10 ahead at height 1.5, but PG_Aim starts inactive.
        pb.Aim = Make.Go("Aim", go).At(0, 1.5f, 10f);
        pb.PG_Aim = Make.Go("PG_Aim", go, false).At(0, 1.5f, 10f);
        pb.Bullet_FirePos = Make.Go("Bullet_FirePos", go).At(0, 1.5f, 0.6f);
        GameObject wall = Make.Go("WallCheck", go).At(0, 0.4f, 0.5f);
        Box<BoxCollider>(wall, 0.4f, 0.6f, 0.4f, true); // knee high, under the guards' views
        wall.AddComponent<wall_Collider>();
        pb.PlayerSounds = Clips("PlayerSound", 12);
        // Empty arrays rather than null.
        pb.CCTVS = new GameObject[0];
        pb.WallChk_BtnstoOFF = new GameObject[0];

        // The rig sits under the HUD, not under the player. Its follow offset is 3 up and 4 back,
        // and 2 up and 2.5 back in cover.
        GameObject rig = Make.Go("CameraRig", hud);
        rig.AddComponent<Camera>();
        var follow = rig.AddComponent<Camera_Follow>();
        follow.Player = go;
        follow.Offset = new Vector3(0, 3, -4);
        follow.Cover_Offset = new Vector3(0, 2, -2.5f);
        var look = rig.AddComponent<MouseLooking_TC>();
        // The MainCamera tag makes this the camera that Camera.main returns, even though the rig
        // carries its own Camera too.
        pb.PlayerCam = Make.Go("PlayerCam", rig, tag: "MainCamera");
        pb.PlayerCam.AddComponent<Camera>();
        // The screen overlay effect starts disabled.
        pb.PlayerCam.AddComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().enabled = false;
        look.AimCam = Make.Go("AimCam", rig);
        look.P_Body1 = Make.Go("Spine1", go);
        // Spine2 is nested under Spine1, which is under the player.
        look.P_Body2 = Make.Go("Spine2", look.P_Body1);
        look.Crosshair = Make.Go("Crosshair", hud, false);
        look.tex = Make.Texture("Crosshair");
        return new Player { go = go, pb = pb };
    }

    /// <summary>
    /// Every button made through this helper sends its own object name to PlayerBehaviour_OnBtn, so
    /// renaming a button such as Crouch changes the value the controller receives.
    /// </summary>
    static Button Btn(string name, GameObject parent, Player_BehaviourController pb) =>
        Make.Button(name, parent, () => pb.PlayerBehaviour_OnBtn(name));

    static void Hud(Game_Controller gc, GameObject hud, Player player)
    {
        Player_BehaviourController pb = player.pb;
        // Relies on MakePlayer having created CameraRig under the same HUD.
        gc.Cam = hud.transform.Find("CameraRig").gameObject;
        gc.Gameplay = hud;
        GameObject panel = gc.Gameplay_Panel = Make.Go("Gameplay_Panel", hud);
        // The order fixes the indices: 0 EnemiesLeft, 1 LevelNo, 2 Health, 3 Timer. The next two
        // lines rely on indices 2 and 3.
        gc.GameUI_Texts = new[] { "EnemiesLeft", "LevelNo", "Health", "Timer" }.Select(n => Make.Text(n, panel)).ToArray();
        gc.GameUI_Texts[2].text = "100%";
        gc.GameUI_Texts[3].gameObject.AddComponent<Animator>().enabled = false;
        gc.T_E = Make.Text("TotalEnemies", panel);
        // One JoyStick object serves as both gc.JoyPad and pb.Joy_Stick.
        gc.JoyPad = pb.Joy_Stick = Make.Go("JoyStick", panel);
        pb.Controller_UI = Make.Go("Controller_UI", panel);
        // Local helper that tags the button "Buttons" and sets its active state. Its default
        // leaves the button visible.
        GameObject b(string n, bool active = true) { Button x = Btn(n, pb.Controller_UI, pb); x.tag = "Buttons"; x.gameObject.SetActive(active); return x.gameObject; }
        // These four are visible and not kept in any field; they act only through their names.
        foreach (string n in new[] { "Crouch", "Prone_Down", "Prone_Up", "Reload" }) b(n);
        // Attack, Throw, Call and Wall start inactive.
        pb.Attack_Btn = b("Attack", false);
        pb.ThrowRock_Btn = b("Throw", false);
        pb.Call_Btn = b("Call", false);
        pb.GRAB_RL = b("Wall", false);
        // Walk_Fwd bypasses Btn and calls PlayerWalk_Aiming directly, so its name is not sent
        // anywhere.
        pb.Walk_FwdBtn = Make.Button("Walk_Fwd", pb.Controller_UI, pb.PlayerWalk_Aiming).gameObject;
        pb.Walk_FwdBtn.SetActive(false);
        gc.WC_Btn = Make.Button("WeaponChange", pb.Controller_UI, pb.WeaponChange_Btn).gameObject;
        gc.WC_Btn.SetActive(false);
        pb.Stealth_Btn = Make.Button("Stealth", pb.Controller_UI, pb.Stealth_Attack).gameObject;
        pb.Stealth_Btn.SetActive(false);
        // StealthMode holds an on/off pair, and with the off button inactive only the on button
        // shows at start.
        gc.Stealth_Btn = Make.Go("StealthMode", pb.Controller_UI);
        pb.StealthMode_Btn = Make.Button("StealthOn", gc.Stealth_Btn, pb.Player_StealthMode).gameObject;
        pb.StealthModeoff_Btn = Make.Button("StealthOff", gc.Stealth_Btn, pb.Turn_off_stealthMode).gameObject;
        pb.StealthModeoff_Btn.SetActive(false);
        pb.Stealth_Btns = new[] { Make.Go("StealthHint", pb.Controller_UI, false) };
        // TakeCover gets the "Buttons" tag by hand, because it is not made through the helper.
        pb.Cover_Btn = Make.Button("TakeCover", pb.Controller_UI, pb.Find_Cover).gameObject;
        pb.Cover_Btn.tag = "Buttons";
        pb.Cover_Btn.SetActive(false);
        // These three sit on the panel rather than on Controller_UI, and all start inactive.
        pb.MoveOutCover_Btn = Make.Button("MoveOutCover", panel, pb.MoveOut_Cover).gameObject;
        pb.InC_LeftBtn = Make.Button("InCoverLeft", panel, pb.InCover_TurnLeft).gameObject;
        pb.InC_RightBtn = Make.Button("InCoverRight", panel, pb.InCover_TurnRight).gameObject;
        foreach (GameObject g in new[] { pb.MoveOutCover_Btn, pb.InC_LeftBtn, pb.InC_RightBtn }) g.SetActive(false);
        // The two in-cover turn buttons are the WallChk_BtnstoOn set; the matching off set is
        // empty.
        pb.WallChk_BtnstoOn = new[] { pb.InC_LeftBtn, pb.InC_RightBtn };
        Make.Button("NightVision", panel, pb.NightVisionActive_Btn);
        Make.Button("Pause", panel, gc.Level_Paused);
        pb.LifeBar = Make.Image("LifeBar", panel);
        pb.HeartBeat = Make.Image("HeartBeat", panel);
        pb.HeartBeat.gameObject.AddComponent<Animator>();
        pb.DeadBeat = Make.Image("DeadBeat", panel);
        // The DeadBeat image starts disabled, while HeartBeat shows.
        pb.DeadBeat.enabled = false;

        gc.Lvl_Completed = Make.Go("Lvl_Completed", hud, false);
        gc.T = Make.Text("Time", gc.Lvl_Completed);
        gc.Acc = Make.Text("Accuracy", gc.Lvl_Completed);
        // Next on the completion panel calls MenuBtn, like the Menu buttons on the fail and pause
        // panels.
        Make.Button("Next", gc.Lvl_Completed, gc.MenuBtn);
        gc.Lvl_Failed = Make.Go("Lvl_Failed", hud, false);
        gc.GO_Msg = Make.Text("GO_Msg", gc.Lvl_Failed);
        gc.Cash_Txt = Make.Text("Cash_Txt", gc.Lvl_Failed);
        gc.Msg_Txt = Make.Text("Msg_Txt", gc.Lvl_Failed);
        gc.Xp_Img = Make.Image("Xp", gc.Lvl_Failed);
        gc.ContinueBtns = new[]
        {
            Make.Button("VideoContinue", gc.Lvl_Failed, gc.Vid_Continue_Btn).gameObject,
            Make.Button("CashContinue", gc.Lvl_Failed, gc.Cash_Continue_Btn).gameObject,
            Make.Button("Continue", gc.Lvl_Failed, gc.Continue).gameObject,
        };
        // The order is video, cash, continue, and only the plain Continue at index 2 starts
        // inactive.
        gc.ContinueBtns[2].SetActive(false);
        Make.Button("Restart", gc.Lvl_Failed, gc.RestartBtn);
        Make.Button("Menu", gc.Lvl_Failed, gc.MenuBtn);
        gc.Lvl_Paused = Make.Go("Lvl_Paused", hud, false);
        Make.Button("Resume", gc.Lvl_Paused, gc.ResumeBtn);
        Make.Button("PausedRestart", gc.Lvl_Paused, gc.RestartBtn);
        Make.Button("PausedMenu", gc.Lvl_Paused, gc.MenuBtn);
        gc.GO_Img = new[] { Make.Go("GO_Img", hud, false) };
        gc.GC_Anim = Make.Go("GC_Anim", hud, false);
        gc.GCA_Part = Enumerable.Range(0, 3).Select(i => Make.Go("GCA_Part" + i, gc.GC_Anim, false)).ToArray();
        gc.Fader = Make.Go("Fader", hud, false);
        // Fader and Fade_C refer to the same object.
        gc.Fade_C = gc.Fader;
        gc.Pk_Msg = Make.Go("Pk_Msg", hud, false);
        gc.Cash_Msg = Make.Go("Cash_Msg", hud, false);
        gc.TipText = Make.Go("TipText", hud, false);
        gc.Mission_Des = Make.Go("Mission_Des", hud, false);
        Make.Button("MissionOk", gc.Mission_Des, () => gc.Mission_Des.SetActive(false));
        gc.Cam_HackMsg = Make.Go("Cam_HackMsg", hud, false);
        gc.PC_Msg = Make.Go("PC_Msg", hud, false);
        gc.Medkit = Make.Go("Medkit", hud, false);
        gc.Stealth_TImages = new[] { Make.Go("StealthTip", hud, false) };
        gc.Continue_Panel = Make.Go("Continue_Panel", hud, false);
        Make.Button("ContinueGame", gc.Continue_Panel, gc.Close_ContinuePanel);
        gc.Locator = Make.Go("Locator", hud, false);
        // Passcode1 to Passcode3 each get a Code text at indices 0 to 2. Three CardCode texts on
        // the HUD follow at indices 3 to 5.
        gc.Passcode_imgs = Enumerable.Range(1, 3).Select(i => Make.Go("Passcode" + i, hud, false)).ToArray();
        gc.Passcode_Texts = gc.Passcode_imgs.Select(p => Make.Text("Code", p))
            .Concat(Enumerable.Range(1, 3).Select(i => Make.Text("CardCode" + i, hud))).ToArray();
        gc.PlayerBody = new GameObject[0];
        gc.Gadget = Make.Go("Gadget", hud, false);
        gc.Animations = Make.Go("Animations", hud, false);
        // Indicator is made without a parent argument, unlike the HUD objects around it.
        gc.indicat = Make.Go("Indicator");
        gc.indicat.AddComponent<Indicator>();
    }

    /// <summary>Guard weapons, lock order, timer and the extra objects of each level, from a few numbers.</summary>
    static void Levels(Game_Controller gc, GameObject level, GameObject hud, GameObject player)
    {
        // Indexed by the guard weapon formula below, from 0 Unarmed to 3 Rifle.
        string[] weapons = { "Unarmed", "Knife", "Pistol", "Rifle" };
        // Cycled by n % 4, so every fourth level (n = 3, 7, 11 and so on) has no first lock.
        L[] locks = { L.LockPickUp, L.Passcode, L.Laptop, L.None };
        GameObject start = Make.Go("PlayerStart", level), lowerStart = Make.Go("LowerStart", level).At(0, -3.5f, 0);
        var points = new Dictionary<L, GameObject>
        {
            [L.LockPickUp] = Make.Go("LockPickPoint", level).At(-6, 0, 24),
            [L.Passcode] = Make.Go("PasscodePoint", level).At(0, 0, 30),
            [L.Laptop] = Make.Go("LaptopPoint", level).At(6, 0, 24),
        };
        // Door helper: a disabled Animator, a NavMeshObstacle and a DoorController.
        GameObject Door(string name)
        {
            GameObject d = Make.Go(name, level);
            d.AddComponent<Animator>().enabled = false;
            d.AddComponent<NavMeshObstacle>();
            d.AddComponent<DoorController>();
            return d;
        }
        GameObject cell = Door("CellDoor").At(0, 0, 2), pickDoor = Door("PickDoor").At(-6, 0, 25), passDoor = Door("PassDoor").At(0, 0, 31);
        GameObject prisoners = Make.Go("Prisoners", level, false);
        for (int i = 0; i < 3; i++)
        {
            // Prisoners at x -4, 0 and 4, all at z -4. Each state is cast from index 0, 1 and 2 in
            // turn.
            GameObject p = Make.Go("Prisoner" + i, prisoners).At(-4 + 4 * i, 0, -4);
            p.AddComponent<Animator>();
            p.AddComponent<Prisoner_State>().Enemy_State = (Prisoner_State.State)i;
        }
        // One tutorial object; only level 0 lists it among its ExtraObjs.
        GameObject tutorial = gc.Tutorial_Panel = Tutorial(hud, player);
        GameObject Card(string name, float x, float y)
        {
            // Raised 0.5 above y: Card sits at 0.5 and LowerCard at -3.0, both inactive at z 3.
            GameObject c = Make.Go(name, level, false).At(x, y + 0.5f, 3);
            Box<BoxCollider>(c, 0.5f, 0.5f, 0.5f);
            c.AddComponent<Lock_Cards>();
            return c;
        }
        GameObject card = Card("Card", 4, 0), lowerCard = Card("LowerCard", 10, -3.5f);
        // Instances of drops[3] (Key) and drops[5] (Money), both inactive. The same two objects
        // are shared by every level that has no first lock.
        GameObject key = Object.Instantiate(drops[3], new Vector3(3, 0.5f, 6), Quaternion.identity);
        GameObject money = Object.Instantiate(drops[5], new Vector3(-3, 0.5f, 6), Quaternion.identity);
        key.SetActive(false);
        money.SetActive(false);

        // Thirty-five designs, all derived from n.
        gc.Levels = new Game_Controller.Level_Design[35];
        for (int n = 0; n < gc.Levels.Length; n++)
        {
            // The guard count grows every four levels up to four. For n 0 it is 1, for n 4 it is
            // 2, and for n 15 or more it is 1 + 15/4 = 4.
            int guards = 1 + Mathf.Min(n, 15) / 4;
            float y = n == 1 ? -3.5f : 0; // the second level lies on the lower floor, as its lock points do
            // The second lock starts at n 8 and uses the next lock modulo 3. For n 8 that is
            // LockPickUp then Passcode, for n 9 Passcode then Laptop, for n 10 Laptop then
            // LockPickUp, and for n 11 None with no second lock.
            L first = locks[n % 4], second = n >= 8 && first != L.None ? locks[(n % 4 + 1) % 3] : L.None;
            var d = gc.Levels[n] = new Game_Controller.Level_Design
            {
                Level_name = "Level " + (n + 1),
                E_NotAlert = n == 0 ? 1 : 0,
                Tip = Make.Go("Tip" + (n + 1), hud, false),
                Prisoners = n <= 2 ? prisoners : null,
                PlayerInJail_Pos = new GameObject[0],
                DoorstoBeOpened = new[] { cell },
                PlayerStartPosition = n == 1 ? lowerStart : start,
                LockPickUp_Door = points[L.LockPickUp],
                Passcode_Door = points[L.Passcode],
                Laptop_Access = points[L.Laptop],
                Door_forPickuP = pickDoor,
                Doorfor_Pass = passDoor,
                First_Lock = first,
                Sec_Lock = second,
                Third_Lock = L.None,
                EnemyPostions = new GameObject[guards],
                E_Pos = new Game_Controller.Enemy_Move_Points[guards],
                ExtraObjs = n == 0 ? new[] { tutorial } : first == L.None ? new[] { key, money } : first == L.Passcode || second == L.Passcode ? new[] { n == 1 ? lowerCard : card } : new GameObject[0],
                Btns_ToTurnOff = new GameObject[0],
                Timer = 180 + 20 * (n % 20),
                Door_LockPick_Time = 60,
                GameComplete_Chk = first == L.None,
            };
            for (int i = 0; i < guards; i++)
            {
                // Guards alternate x -3 and 3, with z stepping by 5 from 10. At n 1 they sit at y
                // -3.5.
                d.EnemyPostions[i] = Make.Go($"L{n + 1}_Guard{i + 1}", level).At(i % 2 == 0 ? -3 : 3, y, 10 + 5 * i);
                d.EnemyPostions[i].transform.rotation = Quaternion.Euler(0, 180, 0);
                // Odd-indexed guards walk and get two walk points. Even-indexed ones stand with no
                // points.
                bool walk = i % 2 == 1;
                d.E_Pos[i] = new Game_Controller.Enemy_Move_Points
                {
                    Walk = walk,
                    AttackType = weapons[Mathf.Min(3, (n % 20 + i) / 5)],
                    Move_Pos = walk ? new[] { Make.Go("WalkPoint", d.EnemyPostions[i]).At(3, y, 10 + 5 * i), Make.Go("WalkPoint", d.EnemyPostions[i]).At(8, y, 10 + 5 * i) } : new GameObject[0],
                };
            }
        }
    }

    static GameObject Tutorial(GameObject hud, GameObject player)
    {
        GameObject go = Make.Go("Tutorial", active: false);
        var t = go.AddComponent<MainTutorial>();
        t.Gameplay = hud;
        t.Player = player;
        // Panel order fixes the indices used by the three buttons below: 0 StartPanel, 1
        // EnemyPanel, 2 KeypadPanel.
        t.Panels = new[] { "StartPanel", "EnemyPanel", "KeypadPanel" }.Select(n => Make.Go(n, go, false)).ToArray();
        Make.Button("StartGame", t.Panels[0], t.Start_Game);
        Make.Button("KillEnemy", t.Panels[1], t.Enemy_Tutorial_Kill);
        Make.Button("FindKeyPad", t.Panels[2], t.Find_KeyPad);
        return go;
    }

    /// <summary>The lock point, the dog, the security camera, the police cruiser, lasers and walls.</summary>
    static void World(Game_Controller gc, GameObject level)
    {
        // The lock point has no parent and starts inactive. Its 1.5 by 2 by 1.5 box is solid, not
        // a trigger.
        GameObject lockPoint = gc.Lock_Scene_Changer = Make.Go("Lock_Scene_Changer", active: false);
        Box<BoxCollider>(lockPoint, 1.5f, 2f, 1.5f).center = new Vector3(0, 1, 0);
        lockPoint.AddComponent<MeshRenderer>();
        var lc = lockPoint.AddComponent<Lock_Changer>();
        lc.Lock = LockPick(gc, lockPoint);
        lc.CodePanel = Keypad(gc.Gameplay);
        lc.Laptop = Laptop(gc.Gameplay);
        lc.MSG = Make.Go("FindCodeMsg", gc.Gameplay, false);
        lc.PlayerIndicator = Make.Go("PlayerIndicator", lockPoint, false);
        lc.Indi = Make.Go("Indi", lockPoint, false);
        lc.Star = Make.Go("Star", lockPoint, false);
        lc.OtherObjs = new[] { gc.Locator };
        gc.F_Lock = lc.Lock.transform.Find("LockHolder/Pin").gameObject;
        gc.C_Lock = lc.CodePanel;

        GameObject dog = Make.Go("Dog", level, tag: "Dog").At(12, 0, 20);
        // The dog uses a legacy Animation component, where the people use an Animator.
        dog.AddComponent<Animation>();
        dog.AddComponent<NavMeshAgent>().speed = 1;
        dog.AddComponent<AudioSource>();
        Box<BoxCollider>(dog, 0.6f, 1.6f, 1.2f).center = new Vector3(0, 0.8f, 0);
        dog.AddComponent<Rigidbody>().isKinematic = true;
        var db = dog.AddComponent<DogBehaviour>();
        db.SB = DogBehaviour.StartBehviour.Walking;
        // The dog starts walking between two points, 4 apart along x.
        db.Des = new[] { Make.Go("DogPoint1", level).At(12, 0, 24), Make.Go("DogPoint2", level).At(16, 0, 24) };
        db.BloodEffect = Effect("BloodEffect", dog).gameObject;
        db.body = Make.Go("body", dog);
        GameObject jaw = Make.Go("bone1", dog).At(12, 0.5f, 20.8f);
        // The jaw collider starts disabled.
        db.Jaw = Box<BoxCollider>(jaw, 0.3f, 0.3f, 0.3f, enabled: false);
        db.DogSounds = Clips("DogSound", 4);

        GameObject cctv = Make.Go("CCTV", level).At(-12, 3, 20);
        GameObject move = Make.Go("Move", cctv, tag: "Cam");
        move.AddComponent<CCTV_CAM>();
        GameObject camView = Make.Go("View", move);
        var alertEye = Make.Go("AlertEye", move, false);
        var near = View("CloseCollision", camView, 4f);
        var farView = View("FarCollision", camView, 8f);
        // Pairs each camera view with the other through Other_Eye, and gives both views the same
        // alert eye and the Move object as parent.
        foreach (var (v, other) in new[] { (near, farView), (farView, near) })
        {
            v.tag = "Cam";
            v.Other_Eye = other.gameObject;
            v.AlertEye = alertEye;
            v.Parent = move;
        }
        // The camera's view is turned 180 degrees and lowered 2.5 below Move.
        camView.transform.localRotation = Quaternion.Euler(0, 180, 0);
        camView.transform.localPosition = new Vector3(0, -2.5f, 0);

        GameObject car = Make.Go("PoliceCar", level).At(20, 0, 40);
        GameObject carView = Make.Go("View", car);
        var siren1 = View("CarView1", carView, 6f);
        var siren2 = View("CarView2", carView, 3f);
        siren1.Other_Eye = siren2.gameObject;
        siren2.Other_Eye = siren1.gameObject;
        // Only the longer car view, of depth 6, is listed in P_Cruiser.
        gc.P_Cruiser = new[] { siren1.gameObject };

        GameObject lasers = Make.Go("LaserSwitch", level, tag: "LaserSwitch").At(0, 0, 40);
        lasers.AddComponent<MeshRenderer>().enabled = false;
        GameObject beam = Make.Go("LaserBeam", lasers, tag: "Laser");
        beam.AddComponent<LineRenderer>().enabled = false;
        // The beam's capsule has radius 0.05 and height 4, and is a trigger that starts disabled.
        Box<CapsuleCollider>(beam, 0.05f, 4f, 0, true, false);
        // arrow1 is not kept in any field; its renderer is off.
        Make.Go("arrow1", level).AddComponent<MeshRenderer>().enabled = false;

        GameObject wall = Make.Go("CoverWall", level, tag: "Wall").At(-8, 1, 10);
        Box<BoxCollider>(wall, 4f, 2f, 0.4f);
        // Turned 90 degrees about y, so the 4-wide wall runs along z.
        wall.transform.rotation = Quaternion.Euler(0, 90, 0);
        // LaserHack comes last because it looks up the LaserSwitch made above.
        LaserHack(gc.Gameplay, level);
    }

    static AudioSource Audio(GameObject go) => go.AddComponent<AudioSource>();

    /// <summary>The lock-pick panel: a pin under a lock under the panel, tips and continue buttons.</summary>
    static GameObject LockPick(Game_Controller gc, GameObject lockPoint)
    {
        GameObject panel = Make.Go("Lock", gc.Gameplay, false);
        gc.Lock_Txt = Make.Text("Lock_Txt", panel);
        GameObject holder = Make.Go("LockHolder", panel);
        // The pin sits under LockHolder, matching the LockHolder/Pin path that World looks up.
        GameObject pin = Make.Go("Pin", holder).At(1.8f, -0.8f, 0);
        Audio(pin);
        var mp = pin.AddComponent<Moving_Pin>();
        mp.Lock = Make.Go("LockBody", holder).At(4, 0, 0);
        // Relies on gc.Gameplay_Panel having been set by Hud.
        mp.OtherObjs = new[] { gc.Gameplay_Panel };
        mp.Tip_Texts = new[] { Make.Go("PickTip", panel, false) };
        mp.ContinueBtns = new[] { Make.Button("PickVideo", panel, mp.WatchVideo).gameObject, Make.Button("PickCash", panel, mp.EnoughCash).gameObject };
        // Both continue buttons start inactive.
        foreach (GameObject b in mp.ContinueBtns) b.SetActive(false);
        // A single clip, LockSound0.
        mp.Lock_Sounds = Clips("LockSound", 1);
        mp.Lock_Scene_Changer = lockPoint;
        mp.Msg = Make.Text("PickMsg", panel);
        Make.Button("Tap", panel, mp.Tap);
        return panel;
    }

    static GameObject Keypad(GameObject hud)
    {
        GameObject panel = Make.Go("CodePanel", hud, false);
        var cp = panel.AddComponent<CodePanel>();
        cp.Code_Txt = Make.Text("Code_Txt", panel);
        cp.Msg_Txt = Make.Text("CodeMsg", panel);
        for (int d = 0; d <= 9; d++)
        {
            // A per-iteration copy, because a lambda that captured d itself would see its final
            // value 10 on every button.
            int digit = d;
            Make.Button("Digit" + d, panel, () => cp.Press_Digit(digit));
        }
        return panel;
    }

    /// <summary>The laptop: five reels of five numbers, their targets and stop buttons.</summary>
    static GameObject Laptop(GameObject hud)
    {
        GameObject panel = Make.Go("Laptop", hud, false);
        Audio(panel);
        var ch = panel.AddComponent<ComputerHack>();
        // Reel(r) makes five texts, Reel{r}_0 to Reel{r}_4.
        Text[] Reel(int r) => Enumerable.Range(0, 5).Select(i => Make.Text($"Reel{r}_{i}", panel)).ToArray();
        ch.T1 = Reel(1); ch.T2 = Reel(2); ch.T3 = Reel(3); ch.T4 = Reel(4); ch.T5 = Reel(5);
        ch.T1_C = Make.Text("Target1", panel); ch.T2_C = Make.Text("Target2", panel); ch.T3_C = Make.Text("Target3", panel);
        ch.T4_C = Make.Text("Target4", panel); ch.T5_C = Make.Text("Target5", panel);
        ch.Msg = Make.Text("LaptopMsg", panel);
        var clicks = new UnityEngine.Events.UnityAction[] { ch.Btn1_Click, ch.Btn2_Click, ch.Btn3_Click, ch.Btn4_Click, ch.Btn5_Click };
        // Range starts at 1, so clicks[i - 1] ties Stop1 to Btn1_Click and so on up to Stop5.
        ch.Btn = Enumerable.Range(1, 5).Select(i => Make.Button("Stop" + i, panel, clicks[i - 1])).ToArray();
        // Labels read STOP and follow the button order, so labels[0] is Stop1's.
        Text[] labels = ch.Btn.Select(b => Make.Text("Label", b.gameObject, "STOP")).ToArray();
        ch.Btn1_T = labels[0]; ch.Btn2_T = labels[1]; ch.Btn3_T = labels[2]; ch.Btn4_T = labels[3]; ch.Btn5_T = labels[4];
        ch.ContinueBtns = new[] { Make.Button("LaptopVideo", panel, ch.WatchVideo).gameObject, Make.Button("LaptopCash", panel, ch.EnoughCash).gameObject };
        foreach (GameObject b in ch.ContinueBtns) b.SetActive(false);
        // These three sit on the HUD, outside the laptop panel.
        ch.G = Make.Go("AccessGranted", hud, false);
        ch.O = Make.Go("AccessOverlay", hud, false);
        ch.Tip = Make.Go("LaptopTip", panel, false);
        ch.Laptop_MSg = Make.Go("Laptop_MSg", hud, false);
        ch.Sounds = Clips("HackSound", 3);
        return panel;
    }

    /// <summary>The laser switch's hack: five wires, their cut halves and two rows of lights.</summary>
    static void LaserHack(GameObject hud, GameObject level)
    {
        GameObject panel = Make.Go("LaserHack", hud, false);
        Audio(panel);
        var lh = panel.AddComponent<Laser_Hack>();
        // Four parallel arrays of five, where index i always refers to wire i.
        lh.Normal_Wire = Enumerable.Range(0, 5).Select(i => Make.Go("Wire" + i, panel)).ToArray();
        lh.Cut_Wire = Enumerable.Range(0, 5).Select(i => Make.Go("CutWire" + i, panel, false)).ToArray();
        lh.Above_Light = Enumerable.Range(0, 5).Select(i => Make.Image("AboveLight" + i, panel, false).gameObject).ToArray();
        lh.Bottom_Light = Enumerable.Range(0, 5).Select(i => Make.Image("BottomLight" + i, panel, false).gameObject).ToArray();
        for (int i = 0; i < 5; i++)
        {
            // A per-iteration copy so each Cut button passes its own wire index.
            int wire = i;
            Make.Button("Cut" + i, panel, () => lh.Wire_Cut(wire));
        }
        // The Chance text starts at "2".
        lh.Chance = Make.Text("Chance", panel, "2");
        lh.Warning = Make.Text("Warning", panel);
        lh.Msg = Make.Text("LaserMsg", panel);
        lh.Sounds = Clips("LaserSound", 3);
        lh.ContinueBtns = new[] { Make.Button("LaserVideo", panel, lh.WatchVideo).gameObject, Make.Button("LaserCash", panel, lh.EnoughCash).gameObject };
        foreach (GameObject b in lh.ContinueBtns) b.SetActive(false);
        // Finds the LaserSwitch that World creates under the level; .gameObject throws if it is
        // missing.
        GameObject laserSwitch = level.transform.Find("LaserSwitch").gameObject;
        // The HackLasers button opens the panel and passes the switch object to Caller_Id.
        Make.Button("HackLasers", laserSwitch, () => panel.SetActive(true), () => lh.Caller_Id(laserSwitch));
    }

    /// <summary>First_Anim -> Level_AnimController -> Animation_Controller -> the Gameplay HUD.</summary>
    static void StartChain(GameObject hud)
    {
        GameObject first = Make.Go("First_Anim");
        var fa = first.AddComponent<First_Anim>();
        fa.FirstAnim = Make.Go("FirstAnim", first, false);
        fa.G_Btn = Make.Go("G_Btn", first, false);
        // The controller has no parent and starts inactive; First_Anim holds it through
        // Level_AController.
        GameObject lac = Make.Go("Level_AnimController", active: false);
        fa.Level_AController = lac;
        var la = lac.AddComponent<Level_AnimController>();
        // Three slots, of which only slot 0 gets an animation here.
        la.LevelAnimations = new GameObject[3];
        la.LevelAnimations[0] = Cutscenes.Level1(lac, hud);
        // The third and second level roots start inactive and empty; Level2 and Level3 fill them
        // at the end.
        la.Third_Lvl_StartAnim = Make.Go("Third_Lvl_StartAnim", lac, false);
        la.Second_Level_Anim = Make.Go("Second_Level_Anim", lac, false);
        GameObject anim = Make.Go("GameplayStart", lac, false);
        la.Gameplay = anim;
        var ac = anim.AddComponent<Animation_Controller>();
        ac.Gameplay = hud;
        // The replay puts its Level3Animator on the tutorial root under GameplayStart.
        ac.Animation = Cutscenes.CoverTutorial("Level3Replay", anim, hud, replay: true);
        ac.area = Make.Go("Area");
        Cutscenes.Intro(fa);
        Cutscenes.Level2(la.Second_Level_Anim, hud);
        Cutscenes.Level3(la.Third_Lvl_StartAnim, hud);
    }
}
