/*
 * Runs one gameplay level from setup to its win or fail screen. Start picks the level index (from
 * a load flag, the mission selection or the saved "Level" preference), turns on that level's
 * objects, places the player, spawns one configured enemy per spawn point and places the first
 * lock point. Update counts down the level timer every frame, and a separate lock timer while an
 * object named "Lock" is active; either one raises the alarm below 20 seconds and ends the game at
 * zero. Locks advance through First_Lock, Sec_Lock and Third_Lock: Call_LockPoint increments
 * LockCount, and Call_LockAgain reads it to choose the next lock or to allow completion. Enemy
 * kills go through Enemy_Count, failures through Level_GameOver, and the continue buttons lead to
 * Continue, which revives the player and resets the failure guards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.AI;

public class Game_Controller : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start only while still null, so the first controller to start keeps it.
    /// </summary>
    public static Game_Controller Instance;
    /// <summary>
    /// Zero-based index into Levels that every per-level lookup uses; the saved "Level" preference
    /// is one-based, so Start subtracts one.
    /// </summary>
    public int LevelNo;
    [HideInInspector]
    public GameObject Player;
    [System.Serializable]
    public class Level_Design
    {
        public string Level_name;
        public enum Lock_Term { None, Laptop, Passcode, LockPickUp };

        /// <summary>
        /// The first this many spawned enemies get First_Enemy set; a value of 2 marks spawn
        /// indexes 0 and 1.
        /// </summary>
        public int E_NotAlert;



        public GameObject Tip, Prisoners;
        /// <summary>
        /// DoorstoBeOpened get their Animator turned on 0.5 s after Start.
        /// </summary>
        public GameObject[] PlayerInJail_Pos, DoorstoBeOpened;
        /// <summary>
        /// Call_LockPoint and Upper_Level move Lock_Scene_Changer to LockPickUp_Door, Passcode_Door
        /// or Laptop_Access, and Player_Lock_Rot copies their rotation. Door_forPickuP and
        /// Doorfor_Pass are opened by Open_PickUPDoor and Open_PassDoor.
        /// </summary>
        public GameObject PlayerStartPosition, LockPickUp_Door, Passcode_Door, Laptop_Access, Door_forPickuP, Doorfor_Pass;
        /// <summary>
        /// Lock order for the level; None in Sec_Lock or Third_Lock ends the chain early in
        /// Call_LockAgain.
        /// </summary>
        public Lock_Term First_Lock, Sec_Lock, Third_Lock;
        /// <summary>
        /// One enemy is spawned per entry, and the length is also the kill total. E_Pos is indexed
        /// with the same index, so it needs at least as many entries.
        /// </summary>
        public GameObject[] EnemyPostions;
        public GameObject[] ExtraObjs;
        public GameObject[] Btns_ToTurnOff;
        public Enemy_Move_Points[] E_Pos;

        public int Passcode_Provider;

        /// <summary>
        /// Timer is the level countdown in seconds; Door_LockPick_Time is the separate countdown
        /// used while a "Lock" object is active.
        /// </summary>
        public float Timer, Door_LockPick_Time;

        /// <summary>
        /// Level_Complete does nothing while this is false; Call_LockAgain sets it to true when the
        /// lock chain ends.
        /// </summary>
        public bool GameComplete_Chk = true;
    }
    [System.Serializable]
    public class Enemy_Move_Points
    {
        public enum AT { Unarmed, Knife, Pistol, Rifle };

        public GameObject[] Move_Pos;

        public bool Walk;

        /// <summary>
        /// Start matches this string against "Unarmed", "Knife", "Pistol" and "Rifle"; any other
        /// value leaves the prefab's EnemyType unchanged.
        /// </summary>
        public string AttackType;
    }
    public Level_Design[] Levels;

    /// <summary>
    /// Enemy_Count spawns index 0, 1 or 2 for bat, pistol or rifle enemies when the saved Weapon
    /// level is below that tier, and index 4 for punch enemies or when the tier is already owned.
    /// </summary>
    public GameObject[] Drop_Objs;

    /// <summary>
    /// Each entry needs an Enemy_FrontView component; Alert_AllCrusiers calls Kill_Colliders on
    /// each.
    /// </summary>
    public GameObject[] P_Cruiser;

    /// <summary>
    /// ContinueBtns are used as 0 = video continue, 1 = cash continue and 2 = the final continue
    /// button.
    /// </summary>
    public GameObject[] ContinueBtns, Passcode_imgs, Stealth_TImages;

    /// <summary>
    /// GameUI_Texts are used as 0 = enemies left, 1 = level number, 2 = health and 3 = timer; the
    /// timer's Animator is switched on by the alarm.
    /// </summary>
    public Text[] GameUI_Texts;
    /// <summary>
    /// Get_Codes writes to index i and i + 3 for each passcode image, so this array needs three
    /// more entries than Passcode_imgs.
    /// </summary>
    public Text[] Passcode_Texts;
    public Text Acc, T, GO_Msg, T_E, Cash_Txt, Msg_Txt, Lock_Txt;
    /// <summary>
    /// TotalTime counts down from Timer and LockTime from Door_LockPick_Time. LockTime only goes
    /// down while a "Lock" object is found.
    /// </summary>
    float TotalTime, LockTime;

    /// <summary>
    /// Stops a timeout from calling Level_GameOver on every frame; Continue clears it.
    /// </summary>
    bool Time_Chk;
    /// <summary>
    /// Alarm_Chk is shared by both timers, so the first to drop below 20 s sets off the alarm and
    /// the other does not repeat it. GO_Chk limits the failure-panel setup to one run, and
    /// Enemies_Killed must be true for the end of the lock chain to complete the level.
    /// </summary>
    public bool Alarm_Chk, Lock_Chk, GO_Chk, FoundCode_Chk, Enemies_Killed, Walk_Chk;

    public GameObject Enemy, Lvl_Completed, Lvl_Failed, Lvl_Paused, Gameplay_Panel;
    public GameObject Cam, Pk_Msg, Medkit, indicat, WC_Btn, Cash_Msg, Lock_Scene_Changer;
    public GameObject Tutorial_Panel, TipText, Fade_C, GC_Anim, Mission_Des, Cam_HackMsg, PC_Msg;

    /// <summary>
    /// EnemyKilled counts kills passed to Enemy_Count; Code holds the most recent random code made
    /// by Get_Codes.
    /// </summary>
    int EnemyKilled, Code;

    public GameObject[] All_Enemies;

    public GameObject[] GCA_Part, GO_Img, PlayerBody;

    public Image Xp_Img;

    /// <summary>
    /// The one code among those shown by Get_Codes that is taken as correct.
    /// </summary>
    public int PassCode;
    /// <summary>
    /// Number of Call_LockPoint calls so far; Call_LockAgain handles the values 1 to 3.
    /// </summary>
    public int LockCount;

    public GameObject Gameplay;
    public GameObject Animations;
    public GameObject F_Lock, C_Lock;
    public GameObject Fader;

    public GameObject Continue_Panel, JoyPad, Locator, Stealth_Btn;

    public GameObject Gadget;

    public AudioClip GamePlayMusic, Alarm;

    int F_N;

    /// <summary>
    /// When isLoadLevel is true, levelNumber is used as LevelNo and saved progress is ignored.
    /// </summary>
    public bool isLoadLevel;
    public int levelNumber;

    /// <summary>
    /// Incremented each time the completion panel opens.
    /// </summary>
    public int Menu_Num;
    /// <summary>
    /// Set when the completion panel opens; MenuBtn saves it as "Gameplay_Check".
    /// </summary>
    bool Level_completeCheck;
    /// <summary>
    /// Counts calls to Close_ContinuePanel.
    /// </summary>
    int MT;

    void Start()
    {
        // Only the first controller to start claims Instance; later ones leave it as it is.
        if (Instance == null)
        {
            Instance = this;
        }
        if (AdsManager.Instance)
        {
            AdsManager.Instance.HideBanner();
        }
        // Looked up by name, so an active object named "Player" must exist in the scene.
        Player = GameObject.Find("Player");
        // The level is chosen in this order: load flag, then mission selection, then the saved
        // level. Mission 2 adds 20, so a saved Level of 3 gives LevelNo 22 there and 2 otherwise.
        if (isLoadLevel)
        {
            LevelNo = levelNumber;
        }
        else if (MissionSelectionUI.instance)
        {
            if (MissionSelectionUI.instance.Mission_No == 2)
            {
                LevelNo = PlayerPrefs.GetInt("Level") - 1 + 20;
            }
            else
            {
                LevelNo = PlayerPrefs.GetInt("Level") - 1;
            }
        }
        else
        {
            LevelNo = PlayerPrefs.GetInt("Level") - 1;
        }


        // Level indexes above 15 get a fixed fog density and a skybox camera background.
        if (LevelNo > 15)
        {
            RenderSettings.fogDensity = 0.02f;
            Cam.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
        }
        // Shown one-based, so index 0 appears as "1".
        GameUI_Texts[1].text = (LevelNo + 1).ToString();
        if (Levels[LevelNo].ExtraObjs.Length != 0)
        {
            for (int i = 0; i <= Levels[LevelNo].ExtraObjs.Length - 1; i++)
            {
                Levels[LevelNo].ExtraObjs[i].SetActive(true);
            }
        }
        if (Levels[LevelNo].Btns_ToTurnOff.Length != 0)
        {
            for (int i = 0; i <= Levels[LevelNo].Btns_ToTurnOff.Length - 1; i++)
            {
                Levels[LevelNo].Btns_ToTurnOff[i].SetActive(false);
            }
        }
        // Puts the player at the level's start marker, in both position and facing.
        Player.transform.position = Levels[LevelNo].PlayerStartPosition.transform.position;
        Player.transform.rotation = Levels[LevelNo].PlayerStartPosition.transform.rotation;

        // The first lock is placed only when Lock_Scene_Changer is assigned. Otherwise LockCount
        // stays 0 and Call_LockAgain matches no case.
        if (Lock_Scene_Changer != null)
        {
            Call_LockPoint(Levels[LevelNo].First_Lock);
        }


        TotalTime = Levels[LevelNo].Timer;
        LockTime = Levels[LevelNo].Door_LockPick_Time;

        // T_E shows the total number of enemies spawned for this level.
        T_E.text = Levels[LevelNo].EnemyPostions.Length.ToString();
        for (int i = 0; i <= Levels[LevelNo].EnemyPostions.Length - 1; i++)
        {
            Debug.Log("Level number" + LevelNo);
            // The enemy is created under its spawn point, moved onto it and then unparented, so it
            // no longer follows the marker's transform.
            GameObject E_Obj = Instantiate(Enemy, Levels[LevelNo].EnemyPostions[i].transform);

            E_Obj.transform.position = Levels[LevelNo].EnemyPostions[i].transform.position;
            E_Obj.transform.rotation = Levels[LevelNo].EnemyPostions[i].transform.rotation;

            E_Obj.transform.SetParent(null);

            E_Obj.GetComponent<Enemy_Behaviour>().Enemy_E.SetActive(true);
            // On level indexes 0 and 2 the first spawned enemy's Enemy_E object is turned off. On
            // index 0 Enemies_Killed is preset, so finishing the lock chain alone can complete the
            // level.
            if (LevelNo == 0 || LevelNo == 2)
            {
                if (LevelNo == 0)
                {
                    Enemies_Killed = true;
                }
                if (i == 0)
                {
                    E_Obj.GetComponent<Enemy_Behaviour>().Enemy_E.SetActive(false);
                }
            }
            switch (Levels[LevelNo].E_Pos[i].AttackType)
            {
                case "Unarmed":
                    E_Obj.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Unarmed;
                    break;
                case "Knife":
                    E_Obj.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
                    break;
                case "Pistol":
                    E_Obj.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Pistol;
                    break;
                case "Rifle":
                    E_Obj.GetComponent<Enemy_Behaviour>().EnemyType =
                                                            EnemyCommonBehaviour.State.Rifle;
                    break;
            }

            // A standing enemy gets the Idle start state. A walker gets Walk2D and a new
            // destination array of the same length as Move_Pos; an empty Move_Pos gives an empty
            // route.
            bool Walk = Levels[LevelNo].E_Pos[i].Walk;

            if (!Walk)
            {
                E_Obj.GetComponent<Enemy_Behaviour>().StartState =
                                                            Enemy_Behaviour.Enemy_StartState.Idle;
            }
            else
            {
                E_Obj.GetComponent<Enemy_Behaviour>().StartState =
                                                          Enemy_Behaviour.Enemy_StartState.Walk2D;
                E_Obj.GetComponent<Enemy_Behaviour>().Enemy_Destinations =
                                                         new GameObject[Levels[LevelNo].E_Pos[i].Move_Pos.Length];
                for (int j = 0; j <= Levels[LevelNo].E_Pos[i].Move_Pos.Length - 1; j++)
                {
                    E_Obj.GetComponent<Enemy_Behaviour>().Enemy_Destinations[j] =
                                 Levels[LevelNo].E_Pos[i].Move_Pos[j];
                }
            }
            // With E_NotAlert = 1, only the enemy at index 0 gets First_Enemy.
            if (i < Levels[LevelNo].E_NotAlert)
            {
                E_Obj.GetComponent<Enemy_Behaviour>().First_Enemy = true;
            }
        }

        if (Levels[LevelNo].Prisoners != null)
        {
            Levels[LevelNo].Prisoners.SetActive(true);
        }

        if (Constants.isMusicOn())
        {
            if (SoundController.instance)
            {
                SoundController.instance.PlayInGameMusic();
            }
        }

        // The weapon-change button appears once the saved "WeaponPicked" value is at least 1.
        if (PlayerPrefs.GetInt("WeaponPicked", 0) >= 1)
        {
            WC_Btn.SetActive(true);
        }

        Levels[LevelNo].Tip.SetActive(true);

       

        // Level indexes 0 to 10 hide the stealth button.
        if (LevelNo < 11)
        {
            Stealth_Btn.SetActive(false);
        }
        // Both calls are invoked by name after 0.5 s of scaled time, so a timeScale of 0 delays
        // them.
        Invoke("Mission_Description", 0.5f);
        Invoke("OpenDoortobeOpened", 0.5f);
    }
    public void Mission_Description()
    {
        Mission_Des.SetActive(true);
    }
    /// <summary>
    /// Called when a lock is finished. Call_LockPoint has already counted that lock, so LockCount 1
    /// means the first lock is done. With First=Passcode, Sec=Laptop and Third=None: Start sets
    /// LockCount to 1; case 1 places the Laptop lock and LockCount becomes 2; case 2 sees None,
    /// sets GameComplete_Chk and, if Enemies_Killed is true, completes the level after 4.5 s.
    /// </summary>
    public void Call_LockAgain()
    {
        switch (LockCount)
        {
            case 1:
                if (Levels[LevelNo].Sec_Lock != Level_Design.Lock_Term.None)
                {
                    Call_LockPoint(Levels[LevelNo].Sec_Lock);
                    Locator.SetActive(true);
                }
                else
                {
                    Levels[LevelNo].GameComplete_Chk = true;
                    if (Enemies_Killed)
                    {
                        Invoke("Level_Complete", 4.5f);
                    }
                }
                break;
            case 2:
                if (Levels[LevelNo].Third_Lock != Level_Design.Lock_Term.None)
                {
                    Call_LockPoint(Levels[LevelNo].Third_Lock);
                    Locator.SetActive(true);
                }
                else
                {
                    Levels[LevelNo].GameComplete_Chk = true;
                    if (Enemies_Killed)
                    {
                        Invoke("Level_Complete", 4.5f);
                    }
                }
                break;
            // After a third lock the chain always ends here.
            case 3:
                Levels[LevelNo].GameComplete_Chk = true;
                if (Enemies_Killed)
                {
                    Invoke("Level_Complete", 4.5f);
                }
                break;
        }
        // Whatever the branch, the player is set to idle and the continue panel opens.
        Player.GetComponent<Player_BehaviourController>().Player_Idle();
        Open_ContinuePanel();
    }
    /// <summary>
    /// Moves the single shared Lock_Scene_Changer to the chosen target, names it after the lock
    /// type and activates it. Height is set to -3.5 first; on any level except index 1, Upper_Level
    /// then uses the target's own height. With None nothing is moved, but LockCount still goes up.
    /// </summary>
    void Call_LockPoint(Level_Design.Lock_Term L)
    {
        switch (L)
        {
            case Level_Design.Lock_Term.Laptop:
                Lock_Scene_Changer.transform.position = Levels[LevelNo].Laptop_Access.transform.position;
                // Overwrites the position set just above, keeping x and z but fixing y.
                Lock_Scene_Changer.transform.position = new Vector3(Levels[LevelNo].Laptop_Access.transform.position.x, -3.5f,
                    Levels[LevelNo].Laptop_Access.transform.position.z);
                Lock_Scene_Changer.name = "Laptop";
                Lock_Scene_Changer.SetActive(true);
                break;
            case Level_Design.Lock_Term.Passcode:
                Lock_Scene_Changer.transform.position = Levels[LevelNo].Passcode_Door.transform.position;
                Lock_Scene_Changer.transform.position = new Vector3(Levels[LevelNo].Passcode_Door.transform.position.x, -3.5f,
                    Levels[LevelNo].Passcode_Door.transform.position.z);
                Lock_Scene_Changer.name = "Passcode";
                Lock_Scene_Changer.SetActive(true);
                break;
            case Level_Design.Lock_Term.LockPickUp:
                Lock_Scene_Changer.transform.position = Levels[LevelNo].LockPickUp_Door.transform.position;
                Lock_Scene_Changer.transform.position = new Vector3(Levels[LevelNo].LockPickUp_Door.transform.position.x, -3.5f,
                    Levels[LevelNo].LockPickUp_Door.transform.position.z);
                Lock_Scene_Changer.name = "LockPickUp";
                Lock_Scene_Changer.SetActive(true);
                break;
        }
        if (LevelNo != 1)
        {
            Upper_Level(L);
        }

        LockCount++;
    }
    /// <summary>
    /// Sets Lock_Scene_Changer to the full position of the matching target, undoing the fixed
    /// height from Call_LockPoint.
    /// </summary>
    void Upper_Level(Level_Design.Lock_Term L)
    {
        switch (L)
        {
            case Level_Design.Lock_Term.Laptop:
                Lock_Scene_Changer.transform.position = new Vector3(Levels[LevelNo].Laptop_Access.transform.position.x, Levels[LevelNo].Laptop_Access.transform.position.y,
                    Levels[LevelNo].Laptop_Access.transform.position.z);
                break;
            case Level_Design.Lock_Term.Passcode:
                Lock_Scene_Changer.transform.position = new Vector3(Levels[LevelNo].Passcode_Door.transform.position.x, Levels[LevelNo].Passcode_Door.transform.position.y,
                    Levels[LevelNo].Passcode_Door.transform.position.z);
                break;
            case Level_Design.Lock_Term.LockPickUp:
                Lock_Scene_Changer.transform.position = new Vector3(Levels[LevelNo].LockPickUp_Door.transform.position.x, Levels[LevelNo].LockPickUp_Door.transform.position.y,
                    Levels[LevelNo].LockPickUp_Door.transform.position.z);
                break;
        }
    }
    /// <summary>
    /// "L", "P" and "LP" copy the facing of the laptop, passcode door or pick-up door; any other
    /// string leaves the rotation alone. Enemies are frozen in every case.
    /// </summary>
    public void Player_Lock_Rot(string S)
    {
        switch (S)
        {
            case "L":
                Player.transform.rotation = Levels[LevelNo].Laptop_Access.transform.rotation;
                break;
            case "P":
                Player.transform.rotation = Levels[LevelNo].Passcode_Door.transform.rotation;
                break;
            case "LP":
                Player.transform.rotation = Levels[LevelNo].LockPickUp_Door.transform.rotation;
                break;
        }
        Stop_EnemiesOnLock();
    }
    /// <summary>
    /// Freezes every active Enemy-tagged object by turning off its Animator; Active_EnemiesOnLock
    /// reverses this. Each tagged object must have an Animator.
    /// </summary>
    public void Stop_EnemiesOnLock()
    {
        GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < Enemies.Length; i++)
        {
            Enemies[i].GetComponent<Animator>().enabled = false;
        }
    }
    public void Active_EnemiesOnLock()
    {
        GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < Enemies.Length; i++)
        {
            Enemies[i].GetComponent<Animator>().enabled = true;
        }
    }
    /// <summary>
    /// Shows the stealth images for 6 s of scaled time; each call starts its own hide timer.
    /// </summary>
    public void StealthTip()
    {
        foreach (GameObject g in Stealth_TImages)
        {
            g.SetActive(true);
        }
        StartCoroutine(Stop_StealthTips());
    }
    IEnumerator Stop_StealthTips()
    {
        yield return new WaitForSeconds(6f);
        foreach (GameObject g in Stealth_TImages)
        {
            g.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the tip only once, because the saved "Tip" flag is set to 1 on first display.
    /// </summary>
    public void Show_Tip()
    {

        print("I am GOGO");
        if (PlayerPrefs.GetInt("Tip", 0) == 0)
        {
            TipText.SetActive(true);
            PlayerPrefs.SetInt("Tip", 1);
            StartCoroutine(Stop_Tip());
        }


    }
    IEnumerator Stop_Tip()
    {
        yield return new WaitForSeconds(7.5f);
        TipText.SetActive(false);

    }
    public void Alert_AllCrusiers()
    {
        for (int i = 0; i <= P_Cruiser.Length - 1; i++)
        {
            P_Cruiser[i].GetComponent<Enemy_FrontView>().Kill_Colliders();
        }
    }
    /// <summary>
    /// Called when an enemy dies. While kills so far are below the total minus one, this is not the
    /// last enemy. With 4 spawn points, calls seen at counts 0, 1 and 2 take the first branch; the
    /// fourth call sees 3 &gt; 3 as false, sets Enemies_Killed and calls Level_Complete after 3 s,
    /// which still needs GameComplete_Chk.
    /// </summary>
    public void Enemy_Count(GameObject E)
    {
        Enemy_Behaviour Info = E.GetComponent<Enemy_Behaviour>();

        if (Levels[LevelNo].EnemyPostions.Length - 1 > EnemyKilled)
        {
            EnemyKilled++;
            indicat.GetComponent<Indicator>().Enemies.Remove(E);
            // The body is destroyed 1.5 s later, leaving time before it disappears.
            StartCoroutine(Destroy_E(E));
            // The drop depends on the enemy's attack string and the saved "Weapon" tier. For
            // example, PistolFire with Weapon 1 drops Drop_Objs[1] turned 90° about z, while
            // Weapon 2 or more drops Drop_Objs[4]. Each drop is raised 1 unit, and an unmatched
            // string drops nothing.
            switch (Info.Enemy_Attack)
            {
                case "Punch":
                    GameObject Med = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    Med.transform.position = Med.transform.position + new Vector3(0, 1, 0);
                    break;
                case "BatAttack":
                    if (PlayerPrefs.GetInt("Weapon") >= 1)
                    {
                        Med = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Med = Instantiate(Drop_Objs[0], E.transform.position, Quaternion.identity);
                    }
                    Med.transform.position = Med.transform.position + new Vector3(0, 1, 0);
                    break;
                case "PistolFire":
                    if (PlayerPrefs.GetInt("Weapon") >= 2)
                    {
                        Med = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Med = Instantiate(Drop_Objs[1], E.transform.position, Quaternion.Euler(0, 0, 90));
                    }
                    Med.transform.position = Med.transform.position + new Vector3(0, 1, 0);
                    break;
                case "RifleFire":
                    if (PlayerPrefs.GetInt("Weapon") >= 3)
                    {
                        Med = Instantiate(Drop_Objs[4], E.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        Med = Instantiate(Drop_Objs[2], E.transform.position, Quaternion.identity);
                    }
                    Med.transform.position = Med.transform.position + new Vector3(0, 1, 0);
                    break;
            }
        }
        else
        {
            EnemyKilled++;
            StartCoroutine(Destroy_E(E));
            indicat.GetComponent<Indicator>().Enemies.Remove(E);
            Enemies_Killed = true;
            Invoke("Level_Complete", 3f);
        }
        Count_EnemyKilled();
    }
    /// <summary>
    /// N is 0, 1 or 2, because the integer Random.Range excludes its maximum. Each passcode image
    /// gets a new code from 1111 to 9998 in both of its text slots, and the code written when i
    /// equals N becomes PassCode. Codes in different slots can repeat.
    /// </summary>
    public void Get_Codes()
    {
        PC_Msg.SetActive(true);
        int N = Random.Range(0, 3);
        for (int i = 0; i <= Passcode_imgs.Length - 1; i++)
        {
            Passcode_imgs[i].SetActive(true);
            Code = Random.Range(1111, 9999);
            Passcode_Texts[i].text = Code.ToString();
            Passcode_Texts[i + 3].text = Code.ToString();
            if (N == i)
            {
                PassCode = Code;
            }
        }
        FoundCode_Chk = true;
        StartCoroutine(Close_PCMsg());
    }
    /// <summary>
    /// Hides the passcode message after 3 s.
    /// </summary>
    IEnumerator Close_PCMsg()
    {
        yield return new WaitForSeconds(3f);
        PC_Msg.SetActive(false);
        StopCoroutine(Close_PCMsg());
    }
    /// <summary>
    /// After 3 s, moves the tutorial to its third panel.
    /// </summary>
    IEnumerator Tutorial()
    {
        yield return new WaitForSeconds(3f);
        Tutorial_Panel.GetComponent<MainTutorial>().Active_Panel3();
    }
    IEnumerator Destroy_E(GameObject En)
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(En);
    }
    /// <summary>
    /// Time.deltaTime is 0 while timeScale is 0, so pause and the completion panel stop both
    /// countdowns.
    /// </summary>
    void Update()
    {
        TotalTime -= Time.deltaTime;
        // Moves the player forward in its own space at 1 unit per second.
        if (Walk_Chk)
        {
            Player.transform.Translate(Vector3.forward * 1 * Time.deltaTime);
        }
        // The int cast truncates toward zero. At -0.5 s the timer still shows "0 Secs"; game over
        // starts once TotalTime reaches -1.
        if ((int)TotalTime >= 0)
        {
            GameUI_Texts[3].text = ((int)TotalTime).ToString() + " Secs";
            if ((int)TotalTime < 20)
            {
                if (!Alarm_Chk)
                {
                    if (GameObject.FindGameObjectWithTag("Enemy") != null)
                    {
                        // Below 20 s the alarm runs once: it sends "Alert" to every active enemy,
                        // starts the timer animation and, if sound is on, enables the alarm audio
                        // source.
                        All_Enemies = GameObject.FindGameObjectsWithTag("Enemy");
                        for (int i = 0; i <= All_Enemies.Length - 1; i++)
                        {
                            All_Enemies[i].SendMessage("Alert");
                        }
                    }
                    GameUI_Texts[3].GetComponent<Animator>().enabled = true;
                    if (Constants.isSoundOn())
                    {
                        gameObject.GetComponent<AudioSource>().enabled = true;
                    }
                    Alarm_Chk = true;
                }
            }
        }
        else
        {
            if (!Time_Chk)
            {
                Level_GameOver("TIME");
                Time_Chk = true;
            }
        }
        // The lock countdown runs only while an active object named "Lock" exists.
        if (GameObject.Find("Lock"))
        {
            GameObject L = GameObject.Find("Lock");
            if (L)
            {
                LockTime -= Time.deltaTime;

                if ((int)LockTime >= 0)
                {
                    Lock_Txt.text = "Remaining Time : " + ((int)LockTime).ToString();
                    if ((int)LockTime < 20)
                    {
                        if (!Alarm_Chk)
                        {
                            if (Constants.isSoundOn())
                            {
                                gameObject.GetComponent<AudioSource>().enabled = true;
                            }
                            Alarm_Chk = true;
                        }
                    }
                }
                else
                {
                    if (!Time_Chk)
                    {
                        // A lock timeout sets Lock_Chk, so Call_Lvl_Gpanel hides the Lock object,
                        // and it marks F_Lock's Moving_Pin as failed. It shares Time_Chk with the
                        // level timer, so only one timeout failure occurs until Continue.
                        Lock_Chk = true;
                        F_Lock.GetComponent<Moving_Pin>().False_Lock = true;
                        Level_GameOver("TIME");
                        Time_Chk = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Any key not listed here leaves the previous message in place.
    /// </summary>
    public void Level_GameOver_Text(string Msg)
    {
        switch (Msg)
        {
            case "CAM":
                GO_Msg.text = "THEIR SECURITY CAMERAS DETECTED YOU!,YOU CAN'T HIDE NOW.";
                break;
            case "ENEMY":
                GO_Msg.text = "BRUTAL GUARDS ATTACKS MADE YOU PASS OUT.";
                break;
            case "WINDOW":
                GO_Msg.text = "A GUARD SAW YOU AND CALLED FOR BACKUP.";
                break;
            case "TIME":
                GO_Msg.text = "YOU CAN'T ESCAPE NOW,THEIR BACKUP IS HERE.";
                break;
            case "LASER":
                GO_Msg.text = "YOU TOUCHED LASERS,USE LASER DETECTION GADGET TO FIND THEM.";
                break;
            case "FAILEDTOHACK":
                GO_Msg.text = "YOU FAILED TO HACK LASERS AND INSTEAD TRIGGERED AN ALARM.";
                break;
        }
    }

    public void Count_EnemyKilled()
    {
        // Remaining enemies are the spawn count minus kills; for example, 5 − 2 shows "3".
        GameUI_Texts[0].text = (Levels[LevelNo].EnemyPostions.Length - EnemyKilled).ToString();
    }

    public void Count_Health(float Life)
    {
        GameUI_Texts[2].text = Life.ToString() + "%";
    }


    /// <summary>
    /// Only runs when GameComplete_Chk is true. It hides the gameplay UI, shows GC_Anim and opens
    /// the result panel 1 s later. Even level indexes show the rate-us popup and odd ones the
    /// remove-ads popup; the ad event reports the level one-based.
    /// </summary>
    public void Level_Complete()
    {
        if (Levels[LevelNo].GameComplete_Chk)
        {
            Gameplay_Panel.SetActive(false);
            StartCoroutine(Call_Lvl_Cpanel());
            GC_Anim.SetActive(true);
            Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();
            if (LevelNo == 19)
            {
                if (PlayerPrefs.GetInt("Once", 0) == 0)
                {

                    PlayerPrefs.SetInt("Once", 1);
                }

            }

            gameObject.GetComponent<AudioSource>().enabled = false;
            if (Constants.isSoundOn())
            {
                gameObject.GetComponent<AudioSource>().enabled = false;
            }

            if (AdsManager.Instance)
            {
                AdsManager.Instance.OnGameComplete();
                AdsManager.Instance.SetEventWithParam("Level_Completed", new Dictionary<string, object> {
                    { "Level#: " , LevelNo+1}
                });
                if (LevelNo % 2 == 0)
                {
                    AdsManager.Instance.ShowRateUsPopUp();
                }
                else
                {
                    AdsManager.Instance.ShowRemoveAdsPopUp();
                }
            }
        }
    }
    /// <summary>
    /// After 2 s, hides the player and shows one of the first three GCA_Part entries, then opens
    /// the result panel after 5 s more.
    /// </summary>
    IEnumerator Game_Complete_Anim()
    {
        yield return new WaitForSeconds(2f);
        Player.SetActive(false);
        int N = Random.Range(0, 3);
        GCA_Part[N].SetActive(true);
        yield return new WaitForSeconds(5f);
        StartCoroutine(Call_Lvl_Cpanel());
    }
    /// <summary>
    /// Time used is Timer minus what remains, truncated: Timer 180 with 62.7 left shows "117 Secs".
    /// Accuracy is a random 70 to 89. timeScale 0 then freezes play behind the panel.
    /// </summary>
    IEnumerator Call_Lvl_Cpanel()
    {
        yield return new WaitForSeconds(1f);
        GC_Anim.SetActive(false);
        T.text = ((int)(Levels[LevelNo].Timer - TotalTime)).ToString() + " Secs";
        Acc.text = Random.Range(70, 90).ToString() + "%";
        Lvl_Completed.SetActive(true);
        Singleton<GameController>.Instance.UnlockNextStage();
        Level_completeCheck = true;
        Time.timeScale = 0f;
        Menu_Num++;
    }
    /// <summary>
    /// timeScale 0 also stalls every WaitForSeconds coroutine until ResumeBtn sets it back to 1.
    /// </summary>
    public void Level_Paused()
    {
        Gameplay_Panel.SetActive(false);
        Lvl_Paused.SetActive(true);
        Time.timeScale = 0f;

        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGamePause();
            AdsManager.Instance.SetEventWithParam("Level_Paused", new Dictionary<string, object> {
                    { "Level#: " , LevelNo+1}
                });
        }
    }
    
    public void Level_GameOver(string GO_MSGT)
    {

       // Counts failures on level index 2, up to 5, in the saved "Lvl3" value.
       if (PlayerPrefs.GetInt("Lvl3") < 5 && LevelNo == 2)
        {
            PlayerPrefs.SetInt("Lvl3",PlayerPrefs.GetInt("Lvl3") + 1);
        }



        // Random.value rounded gives 0 or 1, so each call picks one of the two interstitial calls.
        int rand = Mathf.RoundToInt(Random.value);
        Debug.Log(rand + "Game_Controller");
        if (AdsManager.Instance)
        {
            if (rand == 1)
            {
                AdsManager.Instance.ShowUnitySkippable();
            }
            else
            {
                AdsManager.Instance.ShowChartBoost_Interstitial();
            }
        }


        // The panel setup runs once until Continue clears GO_Chk, but the ad and analytics calls
        // run on every call.
        if (!GO_Chk)
        {
            GO_Chk = true;
            Gameplay_Panel.SetActive(false);
            Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();
            StartCoroutine(Call_Lvl_Gpanel());
            StartCoroutine(GO_Fader());
            Level_GameOver_Text(GO_MSGT);
            // Clears any leftover message, such as the not-enough-cash text from an earlier
            // failure.
            Msg_Txt.text = string.Empty;
            Cash_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
            Xp_Img.fillAmount = PlayerPrefs.GetFloat("Xp");
            if (Constants.isSoundOn())
            {
                gameObject.GetComponent<AudioSource>().enabled = false;
            }
        }

        foreach (GameObject G in GO_Img)
        {
            G.SetActive(true);
        }

        // With sound on, the audio source is enabled here; Call_Lvl_Gpanel disables it again 2 s
        // later.
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
        }

		if (AdsManager.Instance)
        {
            AdsManager.Instance.SetEventWithParam("Level_Failed", new Dictionary<string, object> {
                    { "Level#: " , LevelNo+1}
                });
            AdsManager.Instance.OnGameFail();
        }

    }
    IEnumerator GO_Fader()
    {
        yield return new WaitForSeconds(0.75f);
        GC_Anim.SetActive(true);
    }
    /// <summary>
    /// After 2 s, shows the failure images and panel. If the lock timer caused the failure, it also
    /// hides the active "Lock" object.
    /// </summary>
    IEnumerator Call_Lvl_Gpanel()
    {
        yield return new WaitForSeconds(2f);
        foreach (GameObject G in GO_Img)
        {
            G.SetActive(true);
        }
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
        Gameplay_Panel.SetActive(false);
        Lvl_Failed.SetActive(true);
        if (Lock_Chk)
        {
            GameObject.Find("Lock").SetActive(false);
        }
    }
    public void ResumeBtn()
    {
        Gameplay_Panel.SetActive(true);
        Lvl_Paused.SetActive(false);
        Time.timeScale = 1;
    }
    /// <summary>
    /// timeScale carries over across scene loads, so it is reset before reloading. The scene switch
    /// happens on a later frame, so the ad calls below still run.
    /// </summary>
    public void RestartBtn()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnReplayButton();
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.SetEventWithParam("Level_Restarted", new Dictionary<string, object> {
                    { "Level#: " , LevelNo+1}
                });
        }
    }
    /// <summary>
    /// Loads scene build index 1 and records whether this level reached the completion panel.
    /// </summary>
    public void MenuBtn()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetString("remove_ads", "0") == "0")
        {
            if (AdsManager.Instance)
            {

                AdsManager.Instance.OnHomeButton();
            }
        }

        SceneManager.LoadScene(1);
        if (Level_completeCheck)
        {
            PlayerPrefs.SetInt("Gameplay_Check", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Gameplay_Check", 0);
        }
    }
    /// <summary>
    /// Offers an interstitial unless the saved "remove_ads" flag is other than "0". The continue
    /// button is then enabled whatever the ad outcome.
    /// </summary>
    public void Vid_Continue_Btn()
    {
        ContinueBtns[0].SetActive(false);
        if (PlayerPrefs.GetString("remove_ads", "0")=="0")
        {
            if (AdsManager.Instance)
            {
                AdsManager.Instance.ShowAdmobInterstetials();
            }
        }

        Active_Continue_btn();
    }
    /// <summary>
    /// Costs 500 cash: 650 becomes 150. With 400 only the message appears, and the cash button
    /// stays hidden because it is turned off before the check.
    /// </summary>
    public void Cash_Continue_Btn()
    {
        ContinueBtns[1].SetActive(false);
        if (PlayerPrefs.GetInt("Cash") >= 500)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 500);
            Cash_Txt.text = PlayerPrefs.GetInt("Cash").ToString();
            Active_Continue_btn();
        }
        else
        {
            Msg_Txt.text = "SORRY,NOT ENOUGH CASH!";
        }
    }
    public void Active_Continue_btn()
    {
        ContinueBtns[2].SetActive(true);
        Msg_Txt.text = "PRESS CONTINUE BUTTON TO RETURN TO GAME";
    }
    /// <summary>
    /// Revives the player and clears GO_Chk and Time_Chk so a later failure can show the panel
    /// again. Alarm_Chk stays set, so the under-20 alarm does not repeat.
    /// </summary>
    public void Continue()
    {
        ContinueBtns[2].SetActive(false);
        Player.GetComponent<Player_BehaviourController>().Return_Back_toLife();
        Cam.SendMessage("ReturnMode");
        Gameplay_Panel.SetActive(true);
        Lvl_Failed.SetActive(false);
        GameUI_Texts[3].GetComponent<Animator>().enabled = false;
        GC_Anim.SetActive(false);
        Time.timeScale = 1;
        GO_Chk = false;
        Time_Chk = false;
        // Gives at least 100 seconds back: -1.2 becomes 100, while 140 stays 140.
        if (TotalTime <= 100)
        {
            TotalTime = 100;
        }
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
        Fader.SetActive(false);
    }
    /// <summary>
    /// Shows the cash message for 1.5 s.
    /// </summary>
    public void Cash_Picked()
    {
        Cash_Msg.SetActive(true);
        StartCoroutine(Stop_CashMsg());
    }
    IEnumerator Stop_CashMsg()
    {
        yield return new WaitForSeconds(1.5f);
        Cash_Msg.SetActive(false);
    }
    /// <summary>
    /// Starts the Animator of every listed door and turns on its navmesh carving afterwards.
    /// </summary>
    void OpenDoortobeOpened()
    {
        if (Levels[LevelNo].DoorstoBeOpened.Length > 0)
        {
            foreach (GameObject G in Levels[LevelNo].DoorstoBeOpened)
            {
                G.GetComponent<Animator>().enabled = true;
                StartCoroutine(Make_Carve(G));
            }
        }
    }
    public void Open_PickUPDoor()
    {
        if (Levels[LevelNo].Door_forPickuP != null)
        {
            Levels[LevelNo].Door_forPickuP.GetComponent<Animator>().enabled = true;
            StartCoroutine(Make_Carve(Levels[LevelNo].Door_forPickuP));
        }
    }
    /// <summary>
    /// After 1.5 s, turns on carving on the door's NavMeshObstacle, limited to when the door is
    /// still, so agents route around it. The door must have that component.
    /// </summary>
    IEnumerator Make_Carve(GameObject Door)
    {
        yield return new WaitForSeconds(1.5f);
        Door.GetComponent<NavMeshObstacle>().carving = true;
        Door.GetComponent<NavMeshObstacle>().carveOnlyStationary = true;
    }
    public void Open_PassDoor()
    {
        if (Levels[LevelNo].Doorfor_Pass != null)
        {
            Levels[LevelNo].Doorfor_Pass.GetComponent<Animator>().enabled = true;
            StartCoroutine(Make_Carve(Levels[LevelNo].Doorfor_Pass));
        }
    }
    public void Open_ContinuePanel()
    {
        JoyPad.SetActive(false);
        Continue_Panel.SetActive(true);
    }
    /// <summary>
    /// The joypad returns only when the player is neither in Pistol nor Rifle state. Enemy
    /// Animators frozen by Player_Lock_Rot start again here.
    /// </summary>
    public void Close_ContinuePanel()
    {
        if (!((Player_BehaviourController.Instance.PlayerState == Player_BehaviourController.State.Pistol) || (Player_BehaviourController.Instance.PlayerState == Player_BehaviourController.State.Rifle)))
        {
            JoyPad.SetActive(true);
        }
        MT++;
        Active_EnemiesOnLock();
        Gameplay_Panel.SetActive(true);
        Continue_Panel.SetActive(false);
    }
}
