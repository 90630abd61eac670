/*
 * Drives the player character of a stealth action game. It turns UI button events into an armed
 * state, a movement stance, Animator parameters, shown weapon models and visible buttons. Each
 * FixedUpdate eases PlayerLastState_Var toward PlayerCurrentState_Var and feeds it to every blend
 * tree. It then uses the target that Indicator supplies to decide which stealth, wall-grab and
 * attack buttons show, and to carry a running stealth or wall attack to its end. Stealth_Attack,
 * the "Wall" button and Find_Cover set flags that FixedUpdate and the collision handlers read, and
 * StopStealth_Attack, MoveOut_Cover and the release handler clear them again. Collisions apply
 * damage from enemy hands, bars, dog bites and bullets, and consume tagged pickups that write
 * weapon and cash progress to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player_BehaviourController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start only while still null, so the first player to start keeps this static
    /// handle.
    /// </summary>
    public static Player_BehaviourController Instance;

    //Player States
    public enum State { Unarmed, Knife_Or_Rod, Pistol, Rifle }
    /// <summary>
    /// Changed by WeaponChange_Btn in the cycle Unarmed, Knife_Or_Rod, Pistol, Rifle, and forced
    /// back to Unarmed by stealth mode, cover, stealth attacks and Unarmed(). The attack branch,
    /// StartFlash, EndFlash and the hit-collider helpers all switch on it.
    /// </summary>
    public State PlayerState;

    //Player Behaviour
    public enum Behaviour {Idle,Crouch,Walk,Run,CrouchRun}
    /// <summary>
    /// Only Idle and Crouch are ever assigned in this class; the movement methods map those two
    /// onto PlayerCurrentState_Var.
    /// </summary>
    [HideInInspector]
    public Behaviour PlayerBehaviour;

    //Weapon Check
    public bool KnifeORROD_Check, Pistol_Check, Rifle_Check;
    /// <summary>
    /// Allow_BtnPress works as a short input lock: the release handler clears it and AllowBtn_Press
    /// sets it again 0.025 s later. Col_Check gates enemy hand, bar and dog hits in
    /// OnCollisionEnter. Once lets the kill trigger fire a single time per Stealth_Attack, and
    /// Alert_StealthChk makes an interrupted stealth attack stop only once.
    /// </summary>
    public bool Crawl_Check, Crouch_Check, Btn_PressedChk, Allow_BtnPress, Col_Check, Stealth_Chk, Once, Alert_StealthChk, StealthMode_check;
    /// <summary>
    /// L_TurnCheck records the side chosen in cover (true after Find_Cover and InCover_TurnLeft).
    /// It picks the grab animation and which side of the player counts for the grab button. WG_Left
    /// and WG_Right copy it while a wall attack sneaks toward its target.
    /// </summary>
    public bool Canvas_Btn_chk, In_Cover, InCoverTurn_Check, WallGrab_Chk,WG_Left,WG_Right,L_TurnCheck;
    /// <summary>
    /// Set by the "Wall" button; FixedUpdate clears it once the grab fires.
    /// </summary>
    public bool Wall_AttackChk;
    /// <summary>
    /// True from an attack press until its release; Aim_Target searches only while it is set.
    /// </summary>
    public bool Fight_AimCheck;

    //For Animations
    [HideInInspector]
    public Animator Player_Anim;
    /// <summary>
    /// Weapon "Blend" value cached by WeaponChange_Btn. Prone_Up and the release handler restore it
    /// after crawling or attacks have overwritten Blend.
    /// </summary>
    float BlendValue;
    /// <summary>
    /// Smoothed copy of PlayerCurrentState_Var that is written to the blend trees each FixedUpdate.
    /// It starts at 0 and eases up to the 0.5 that Start sets.
    /// </summary>
    float PlayerLastState_Var;
    /// <summary>
    /// Starts at 100. Damage lowers it, a health box sets it to 100 and Return_Back_toLife sets it
    /// to 50.
    /// </summary>
    float HealthValue;
    /// <summary>
    /// Target stance for the blend trees, as the movement methods set it: 0 crouch move, 0.25
    /// crouch idle, 0.5 idle, 0.75 walk, 1 run.
    /// </summary>
    [HideInInspector]
    public float PlayerCurrentState_Var;
    /// <summary>
    /// Looked up by name in level 4 when the lasers are shown, and reused later to hide the same
    /// object.
    /// </summary>
    GameObject Arrow;

    //For Multi Only
    public int WeaponNo;
    /// <summary>
    /// Counts thrown rocks. Active_TR_Btn shows the throw button only while the count is below 3,
    /// and Throw_Rock hides the button when it reaches 3.
    /// </summary>
    public int RockThrown;

    //For Game Objects
    public GameObject PlayerCam;
    /// <summary>
    /// Knife, Pistol and Weapons[WeaponNo] are the held models. TurnOff_Weapon hides all three
    /// before any one is shown, so at most one is active.
    /// </summary>
    public GameObject Hand1, Hand2, Knife, Pistol, Rifle,  Pistol_Muzzle,Bullet,BloodEffect,DogBite_BloodEffect, Controller_UI;

    //For Aims
    public GameObject Aim, Bullet_FirePos, Stealth_Btn, Stealth_Aim, StealthMode_Btn, StealthModeoff_Btn, PG_Aim,Rock,RayCast_Point; 
   
    //For Cover
    public GameObject Cover_Btn, MoveOutCover_Btn, InC_LeftBtn, InC_RightBtn;
    public GameObject Wall_GrabPos;

	public GameObject Head;
    /// <summary>
    /// GRAB_RL is shown by FixedUpdate in cover when an enemy that heard the player is close on the
    /// chosen side.
    /// </summary>
    public GameObject Call_Btn,GRAB_RL;
    public GameObject Attack_Btn,ThrowRock_Btn;

    //for Wall Grab;
    public GameObject Grab_Target;

    //For UI_Buttons
    public GameObject Walk_FwdBtn, Joy_Stick;

    //GameObject Arrays
    public GameObject[] Weapons, Muzzles,CCTVS, Stealth_Btns;
    /// <summary>
    /// The objects in WallChk_BtnstoOn are hidden when a wall grab fires.
    /// </summary>
    public GameObject[] WallChk_BtnstoOFF, WallChk_BtnstoOn;
    /// <summary>
    /// Buttons hidden by Stealth_Attack, kept so StopStealth_Attack can show them again.
    /// FindGameObjectsWithTag returns only active objects, so hidden buttons cannot be found by tag
    /// later.
    /// </summary>
    GameObject[] Cam_Btns;

    /// <summary>
    /// Laser_switch is looked up by tag again on every night-vision toggle.
    /// </summary>
    GameObject B, Laser_switch;

    //For Sound
    public AudioClip[] PlayerSounds;

    //For Health Bar
    public Image LifeBar, HeartBeat,DeadBeat;

    /// <summary>
    /// Cols holds the latest Alert_Enemy overlap, and R_AlertCols the latest Mislead_Enemy overlap.
    /// </summary>
    [HideInInspector]
    public Collider[] Cols,R_AlertCols;

    //For Movement
    [HideInInspector]
    public float Move_val;
    /// <summary>
    /// Buttons hidden by Find_Cover. MoveOut_Cover and MoveOut_CoverAfterGrab show them again, so
    /// Find_Cover has to have run before either of them.
    /// </summary>
    GameObject[] Btns;
    /// <summary>
    /// 0 while night vision is off and 1 while it is on; NightVisionActive_Btn toggles it and
    /// ActiveLasers reads it.
    /// </summary>
    int NVA_chk;

    /// <summary>
    /// Last enemy or dog matched by Aim_Target; the attack branch reads its tag to choose the dog
    /// punch.
    /// </summary>
    GameObject Aim_toHit;
    /// <summary>
    /// Radius used by the most recent Alert_Enemy call.
    /// </summary>
    int Dis_PVE;
    /// <summary>
    /// Cleared while in cover, which keeps FixedUpdate from showing the attack button.
    /// </summary>
    public bool Attack_BtnChk = true;

    // Use this for initialization
    void Start()
    {
        // Check if the instance is null
        if (Instance == null)
        {
            // Assign the current player instance to the static variable
            Instance = this;
        }

        // Input is accepted from the first frame on.
        Allow_BtnPress = true;
        Player_Anim = gameObject.GetComponent<Animator>();
        PlayerState = State.Unarmed;
        // 0.5 is the idle stance, so the blend trees ease from 0 to idle when play starts.
        PlayerCurrentState_Var = 0.5f;

        HealthValue = 100;

        // Saved weapon progress unlocks weapons cumulatively: 1 gives the knife or rod, 2 adds the
        // pistol and 3 adds the rifle. Any other value leaves all three locked.
        switch(PlayerPrefs.GetInt ("Weapon"))
        {
            case 1:
                KnifeORROD_Check = true;
                break;
            case 2:
                KnifeORROD_Check = true;
                Pistol_Check = true;
                break;
            case 3:
                KnifeORROD_Check = true;
                Pistol_Check = true;
                Rifle_Check = true;
                break;
        }

        Col_Check = true;

        //Assainition
        Stealth_Chk = false;

        // The NavMeshAgent and stealth mode come on after half a second, and the rock button is
        // checked after the same delay.
        StartCoroutine(Active_NAgent());
        Invoke("Active_TR_Btn",.5f);

    }
    void Active_TR_Btn()
    {
        // Only ever shows the button, and only from level 10 on while fewer than 3 rocks are
        // thrown; hiding it is done by other methods.
        if(Game_Controller.Instance.LevelNo >9 && RockThrown<3)
            ThrowRock_Btn.SetActive(true);
    }
    IEnumerator Active_NAgent()
    {
        yield return new WaitForSeconds(.5f);
        // Pathing starts only once the agent is enabled here. Stealth mode follows right after, so
        // Blend is 1 by the time the agent runs.
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        Player_StealthMode();
    }
    void FixedUpdate()
    {
        // Eases toward the target by 7.5 × step per fixed step. Example with a 0.02 s step, going
        // from idle 0.5 to walk 0.75: 0.5 + 0.25 × 0.15 = 0.5375 after one step.
        PlayerLastState_Var = Mathf.Lerp(PlayerLastState_Var, PlayerCurrentState_Var, 7.5f * Time.fixedDeltaTime);
        AllBlendTrees_ValueChanger(PlayerLastState_Var);

        // The stealth target is taken from Indicator every step while Indicator exists; otherwise
        // the previous target is kept.
        if (Indicator.Instance!= null)
        {
            Stealth_Aim = Indicator.Instance.Target;
        }

        if (Stealth_Aim != null)
        {
            float distance = Vector3.Distance(gameObject.transform.position, Stealth_Aim.transform.position);
            // The stealth button needs the target within 3 units, unaware, not yet a victim and
            // not called, and a level above 0.
            if (distance < 3 && !Stealth_Aim.GetComponent<Enemy_Behaviour> ().Alert_Chk && !Stealth_Aim.GetComponent<Enemy_Behaviour>().Victim &&
                !Stealth_Aim.GetComponent<Enemy_Behaviour>().Called && Game_Controller.Instance.LevelNo > 0)
            {
                if (gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().isActiveAndEnabled)
                {
                    // A path to the enemy is requested and its remaining length compared with the
                    // straight distance. The button shows only when the path is no longer than the
                    // straight line and no gun is held. Example: an enemy 2.4 units away with a
                    // 2.4 path shows it; a 4-unit path around a wall hides it.
                    gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(Stealth_Aim.transform.position);
                    float dis = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().remainingDistance;
                    if (dis <= distance && PlayerState != State.Pistol && PlayerState != State.Rifle)
                    {
                        Stealth_Btn.SetActive(true);
                    }
                    else
                    {
                        Stealth_Btn.SetActive(false);
                    }
                }
            }
            else
            {
                Stealth_Btn.SetActive(false);
            }

            // A running stealth attack (Stealth_Chk) keeps going only while the target stays
            // unaware.
            if (Stealth_Chk && !Stealth_Aim.GetComponent<Enemy_Behaviour> ().Alert_Chk)
            {
                // Above 0.75 units the player faces the target and walks forward at 2.5 units per
                // second. Marking the enemy a victim makes the stealth-button test above fail for
                // it.
                if (distance > .75f)
                {
                    transform.LookAt(Stealth_Aim.transform.position);
                    transform.Translate(Vector3.forward * 1f * 2.5f * Time.deltaTime);
                    Player_Walk();
                    Stealth_Aim.GetComponent<Enemy_Behaviour>().Victim = true;
                    // Inside 1.5 units the enemy's FC object and the player's own capsule collider
                    // are switched off, and this repeats every step until 0.75 is reached.
                    if (distance < 1.5f)
                    {
                        Kill_EnemyCol();
                        Kill_Col_beforeReach();
                    }
                }
                else if (Once)
                {
                    Player_Anim.SetTrigger("StealthKill");
                    Stealth_Aim.GetComponent<EnemyCommonBehaviour>().Stealth_Assasinaiton();
                    Stealth_Aim.GetComponent<EnemyCommonBehaviour>().StopAllCoroutines();
                    Once = false;
                }
            }
            else if(!Alert_StealthChk && Stealth_Chk)
            {
                Alert_StealthChk = true;
                StopStealth_Attack();
            }
            // A wall attack sneaks sideways toward the target, then grabs it once within 0.75
            // units.
            if (Wall_AttackChk && !Stealth_Aim.GetComponent<Enemy_Behaviour> ().Alert_Chk)
            {
                
                if (distance > .75f)
                {
                    if(WG_Left)
                        Player_Anim.SetBool("SneakLeft", true);
                    else if(WG_Right)
                        Player_Anim.SetBool("SneakRight", true);
                    
                    Stealth_Aim.GetComponent<Enemy_Behaviour>().Victim = true;
                }
                else
                {
                    // The grab side follows the side chosen in cover. Each grab method sets
                    // Wall_AttackChk to true, so the false written after it is what ends the
                    // sneak.
                    if (L_TurnCheck)
                        Enemy_Grab_Left();
                    else
                        Enemy_Grab_Right();

                    Wall_AttackChk = false;
                }
            }
            // From level 4 on, the attack button shows while the target stance is below 0.75
            // (idle, crouch or crouch move, not walk or run), outside cover, and while
            // Attack_BtnChk allows it.
            if (Game_Controller.Instance.LevelNo > 3)
            {
                if (PlayerCurrentState_Var < .75f && !In_Cover && Attack_BtnChk)
                {
                    Attack_Btn.SetActive(true);
                }
                else
                {
                    Attack_Btn.SetActive(false);
                }
            }
        }

        if (In_Cover)
        {
            // SneakRight moves the player along its local left axis and SneakLeft along its local
            // right axis, at 0.5 units per second.
            if(Player_Anim.GetBool ("SneakRight"))
            {
                transform.Translate(Vector3.left * 0.5f * Time.deltaTime);
            }
            else if(Player_Anim.GetBool ("SneakLeft"))
            {
                transform.Translate(Vector3.right * 0.5f * Time.deltaTime);
            }

            if (!WallGrab_Chk && Stealth_Aim != null && !Stealth_Aim.GetComponent<Enemy_Behaviour>().Alert_Chk)
            {
                // relativePos.x is positive when the enemy lies on the player's local right.
                Vector3 relativePos = transform.InverseTransformPoint(Stealth_Aim.transform.position);
                if (Stealth_Aim != null && In_Cover && Stealth_Aim.GetComponent<Enemy_Behaviour>().EnemyHeard &&
                    Stealth_Aim.GetComponent<Enemy_Behaviour>().EnemyNav.isActiveAndEnabled && Stealth_Aim.GetComponent<Enemy_Behaviour>().EnemyNav.remainingDistance < 1.25f)
                {
                    // && binds tighter than ||, so this reads (L_TurnCheck set and enemy on the
                    // local right) or (L_TurnCheck clear and enemy on the local left). Example:
                    // L_TurnCheck true and relativePos.x 0.6 shows the grab button.
                    if (L_TurnCheck && relativePos.x > 0 || !L_TurnCheck && relativePos.x < 0)
                        GRAB_RL.SetActive(true);
                    else
                        GRAB_RL.SetActive(false);
                }
                else
                {
                    GRAB_RL.SetActive(false);
                }
            }
            else
            {
                GRAB_RL.SetActive(false);
            }
        }
    }

    public void Kill_EnemyCol()
    {
        print ("1-5");
        Stealth_Aim.GetComponent<Enemy_Behaviour>().FC.SetActive(false);      //Removing Final Collider
    }
    public void Kill_Col_beforeReach()
    {
        // Switches off the player's own capsule collider; StopStealth_Attack and
        // Return_Back_toLife switch it on again.
        GetComponent<CapsuleCollider>().enabled = false;
    }
    /// <summary>
    /// Snaps the player onto the enemy's Stealth_Pos and parents it to that point's parent, so the
    /// player follows that hierarchy; StopStealth_Attack clears the parent.
    /// </summary>
    public void ReachEnemy()
    {
        Play_Sound(PlayerSounds[7]);    
        Stealth_Aim.GetComponent<Enemy_Behaviour>().Canvas.SetActive(false);    //Removing Canvas     
        Stealth_Aim.GetComponent<Enemy_Behaviour>().Enemy_E.SetActive(false);   //Removing Icon on Enemy

        //Setting Position
        gameObject.transform.parent = Stealth_Aim.GetComponent<EnemyCommonBehaviour>().Stealth_Pos.transform.parent;
        gameObject.transform.position = Stealth_Aim.GetComponent<EnemyCommonBehaviour>().Stealth_Pos.transform.position;
        gameObject.transform.rotation = Stealth_Aim.GetComponent<EnemyCommonBehaviour>().Stealth_Pos.transform.rotation;
    }
    /// <summary>
    /// Steps to the next owned weapon. If the next weapon in the cycle is not owned, the state
    /// falls back to Unarmed, and Rifle always wraps to Unarmed.
    /// </summary>
    public void WeaponChange_Btn()
    {
        // All weapons are hidden and the joystick UI restored first, so each branch only needs to
        // show its own weapon.
        TurnOff_Weapon();

        switch (PlayerState)
        {
            case State.Unarmed:
                // Without a knife or rod the state stays Unarmed and Blend is left unchanged.
                if (KnifeORROD_Check)
                {
                    PlayerState = State.Knife_Or_Rod;
                    Player_Anim.SetFloat("Blend", 0.25f);
                    Knife.SetActive(true);
                }
                break;
            case State.Knife_Or_Rod:
                if (Pistol_Check)
                {
                    PlayerState = State.Pistol;
                    Player_Anim.SetFloat("Blend", 0.5f);
                    Pistol.SetActive(true);
                    PG_Aim.SetActive(true);
                    PlayerCam.transform.parent.GetComponent<MouseLooking_TC>().Weapon_Wield();
                    Joy_Stick.SetActive(false);
                    Walk_FwdBtn.SetActive(true);
                    ThrowRock_Btn.SetActive(false);
                }
                else
                {
                    // Unarmed is assigned before Unarmed() is called, so in stealth mode Unarmed()
                    // re-enters stealth mode and Blend returns to 1.
                    PlayerState = State.Unarmed;
                    Player_Anim.SetFloat("Blend", 0);
                    Active_TR_Btn();
                    Unarmed();
                }
                break;
            case State.Pistol:
                if (Rifle_Check)
                {
                    PlayerState = State.Rifle;
                    Player_Anim.SetFloat("Blend", 0.75f);
                    // Weapons[WeaponNo] is indexed here and in TurnOff_Weapon, so WeaponNo must be
                    // a valid index into Weapons and Muzzles.
                    Weapons[WeaponNo].SetActive(true);
                    PG_Aim.SetActive(true);
                    PlayerCam.transform.parent.GetComponent<MouseLooking_TC>().Weapon_Wield();
                    Joy_Stick.SetActive(false);
                    Walk_FwdBtn.SetActive(true);
                    ThrowRock_Btn.SetActive(false);
                }
                else
                {
                    PlayerState = State.Unarmed;
                    Player_Anim.SetFloat("Blend", 0);
                    Active_TR_Btn();
                    Unarmed();
                }
                break;
            case State.Rifle:
                PlayerState = State.Unarmed;
                Player_Anim.SetFloat("Blend", 0);
                break;
        }

        // The new Blend is cached for later restores. The stance then drops to idle or crouch
        // idle, and Walk_Chk is cleared.
        BlendValue = Player_Anim.GetFloat("Blend");
        PlayerIdle_Aiming();
    }

    /// <summary>
    /// Hides the weapon models only; the aim marker, camera wield and joystick UI stay as they are,
    /// which is what cover and stealth attacks use.
    /// </summary>
    void TurnOff_Weapon_Incover()
    {
        Knife.SetActive(false);
        Pistol.SetActive(false);
        Weapons[WeaponNo].SetActive(false);
    }
    /// <summary>
    /// Hides the weapons and swaps from the aiming UI back to the joystick: aim marker off, camera
    /// unwielded, joystick on, walk-forward button off.
    /// </summary>
    void TurnOff_Weapon()
    {
        Knife.SetActive(false);
        Pistol.SetActive(false);
        Weapons[WeaponNo].SetActive(false);             
        PG_Aim.SetActive(false);
        PlayerCam.transform.parent.GetComponent<MouseLooking_TC>().Weapon_UnWield();
        Joy_Stick.SetActive(true);
        Walk_FwdBtn.SetActive(false);
    }

    /// <summary>
    /// Enters stealth mode, which sets Blend to 1, hides the stealth-mode button and the
    /// Stealth_Btns, shows the off button from level 4 on, and disarms the player.
    /// </summary>
    public void Player_StealthMode()
    {
        StealthMode_Btn.SetActive(false);
        if (Game_Controller.Instance.LevelNo > 3)
        {
            StealthModeoff_Btn.SetActive(true);
        }
        StealthMode_check = true;
        Player_Anim.SetFloat("Blend",  1);
        foreach (GameObject g in Stealth_Btns)
            g.SetActive(false);

        PlayerState = State.Unarmed;
        // In cover the weapon and UI swap is skipped and only the state is reset.
        if (!In_Cover)
        {
            TurnOff_Weapon();
        }
    }

    /// <summary>
    /// Leaves stealth mode, which undoes every button swap of Player_StealthMode and drops Blend to
    /// 0.
    /// </summary>
    public void Turn_off_stealthMode()
    {
        StealthMode_Btn.SetActive(true);
        StealthModeoff_Btn.SetActive(false);
        StealthMode_check = false; 
        Player_Anim.SetFloat("Blend",  0);
        PlayerState = State.Unarmed;
        TurnOff_Weapon();
        foreach (GameObject g in Stealth_Btns)
            g.SetActive(true);
    }
    

    /// <summary>
    /// Handles each UI button press by its name; a name that matches no case changes nothing except
    /// Btn_PressedChk.
    /// </summary>
    public void PlayerBehaviour_OnBtn (string Btn)
    {
        switch(Btn)
        {
            case "Crouch":
                // Crouch toggles between crouch idle 0.25 and idle 0.5.
                if(!Crouch_Check)
                {
                    PlayerBehaviour = Behaviour.Crouch;
                    PlayerCurrentState_Var = 0.25f;
                    Crouch_Check = true;
                }
                else
                {
                    PlayerBehaviour = Behaviour.Idle;
                    PlayerCurrentState_Var = 0.5f;
                    Crouch_Check = false;
                }
                break;
            // Prone sets the crouch-to-prone bool and Blend 1; Prone_Up reverses the bools and
            // restores the cached weapon Blend.
            case "Prone_Down":
                Crawl_Check = true;
                Player_Anim.SetBool("Prone_Crouch", false);
                Player_Anim.SetBool("Crouch_Prone", true);
                Player_Anim.SetFloat("Blend", 1);
                break;
            case "Prone_Up":
                Crawl_Check = false;
                Player_Anim.SetBool("Crouch_Prone", false);
                Player_Anim.SetBool("Prone_Crouch", true);
                Player_Anim.SetFloat("Blend", BlendValue);
                break;
            case "Attack":
                if(Allow_BtnPress)
                {
                    print("I am in");
                    switch(PlayerState)
                    {
                        case State.Unarmed:
                            Hand1.GetComponent<BoxCollider>().enabled = true;
                             // The alert radius grows with the weapon: 6 for bare hands, 7 for
                             // knife or rod, 8 for pistol, 9 for rifle.
                             Alert_Enemy(6);
                            if(Aim_toHit != null && Aim_toHit.tag == "Dog")
                                Player_Anim.SetBool ("PunchDog" , true);
                            else
                                Player_Anim.SetBool("Punch", true);
                            break;
                        case State.Knife_Or_Rod:
                            Knife.GetComponent<BoxCollider>().enabled = true;
                            Alert_Enemy(7);
                            if(Aim_toHit != null && Aim_toHit.tag == "Dog")
                                Player_Anim.SetBool ("PunchDog" , true);
                            else
                                Player_Anim.SetBool("Rod_Knife_Attack", true);
                            break;
                        case State.Pistol:
                            Player_Anim.SetBool("PistolShoot", true);
                            Alert_Enemy(8);
                            break;
                        case State.Rifle:
                            // Rifle fire rate comes from the Animator speed: 2, 6 or 7 for
                            // WeaponNo 0, 1 and 2. Any other number keeps the current speed, and
                            // the release handler resets it to 1.
                            switch(WeaponNo)
                            {
                                case 0:
                                    Player_Anim.speed = 2;
                                    break;
                                case 1:
                                    Player_Anim.speed = 6;
                                    break;
                                case 2:
                                    Player_Anim.speed = 7;
                                    break;
                            }
                            Player_Anim.SetBool("RifleShoot", true);
                            Alert_Enemy(9);
                            break;
                    }
    
                    Player_Anim.SetTrigger("Attack");
                    Btn_PressedChk = false;
                }
                // Fight_AimCheck is set even while input is locked, so Aim_Target can still
                // search.
                Fight_AimCheck = true;
                break;
            case "Throw":
                if(Allow_BtnPress)
                {
                    // The throw animation plays and the player is disarmed at once.
                    Player_Anim.SetTrigger("Throw");
                    Unarmed();
                }
                break;
            case "Call":
                if(Allow_BtnPress)
                {
                    // Calls the nearest enemy toward the player's own position and hides the Call
                    // button.
                    Mislead_Enemy(gameObject);
                    Btn_PressedChk = false;
                }
                break;
            case "Reload":
                if(Allow_BtnPress)
                {
                    if(PlayerState == State.Pistol)
                    {
                        Player_Anim.SetTrigger("R_Pistol");
                    }
                    else if(PlayerState == State.Rifle)
                    {
                        Player_Anim.SetTrigger("R_Rifle");
                    }
                }
                break;
            case "Wall":
                if(Allow_BtnPress)
                {
                    // Stealth_Aim is used here without a null check, so the Wall button needs a
                    // current target. The enemy's agent is stopped and the enemy turned toward the
                    // chosen side.
                    WallGrab_Chk = true;
                    Wall_AttackChk = true;
                    Stealth_Aim.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                    if(L_TurnCheck)
                    {
                        WG_Right = false;
                        WG_Left = true;
                        Stealth_Aim.GetComponent<Enemy_Behaviour>().EnemyTurn("Left");
                    }
                    else
                    {
                        WG_Left = false;
                        WG_Right = true;
                        Stealth_Aim.GetComponent<Enemy_Behaviour>().EnemyTurn("Right");
                    }
                }
                break;
        }
        // Every button except Crouch ends with Btn_PressedChk true, which overrides the false
        // written in the Attack and Call branches.
        if(Btn != "Crouch")
        {
            Btn_PressedChk = true;
        }
    }

    /// <summary>
    /// Turns toward the target, plays the grab, tells the enemy which side grabbed it, and ends the
    /// sneak bools after 0.5 s. It also hides the wall, grab and tagged buttons and moves the
    /// camera.
    /// </summary>
    void Enemy_Grab_Left()
    {
        Wall_AttackChk = true;
        gameObject.transform.LookAt (Stealth_Aim.transform.position);	
        Player_Anim.SetTrigger("GrabLeft");
        Stealth_Aim.GetComponent<Enemy_Behaviour> ().EnemyGrabbed_Wall("Left");
        Invoke("Stop_LR", 0.5f);	
        foreach(GameObject g in WallChk_BtnstoOn)
            g.SetActive(false);
        GRAB_RL.SetActive(false);
        PlayerCam.transform.parent.gameObject.GetComponent<Camera_Follow>().Change_CamPos();
        kill_btnsOnGrab();
    }
    /// <summary>
    /// Mirror of Enemy_Grab_Left for the right side.
    /// </summary>
    void Enemy_Grab_Right()
    {
        Wall_AttackChk = true;
        gameObject.transform.LookAt (Stealth_Aim.transform.position);	
        Player_Anim.SetTrigger("GrabRight");
        Stealth_Aim.GetComponent<Enemy_Behaviour> ().EnemyGrabbed_Wall("Right");
        Invoke("Stop_LR", 0.5f);	
        foreach(GameObject g in WallChk_BtnstoOn)
            g.SetActive(false);
        GRAB_RL.SetActive(false);
        PlayerCam.transform.parent.gameObject.GetComponent<Camera_Follow>().Change_CamPos();
        kill_btnsOnGrab();
    }

    void kill_btnsOnGrab()
    {
        // Hides whatever "Buttons"-tagged objects are still active when the grab happens.
        GameObject[] bt = GameObject.FindGameObjectsWithTag("Buttons");
        foreach(GameObject g in bt)
        {
            print (g.name);
            g.SetActive(false);
        }
    }


    /// <summary>
    /// Invoked 0.5 s after a grab to stop the sideways sneak, both in the Animator and in the cover
    /// movement in FixedUpdate.
    /// </summary>
    void Stop_LR()
    {
        Player_Anim.SetBool("SneakLeft", false);
        Player_Anim.SetBool("SneakRight", false);
    }
    public void Unarmed()
    {
        // Re-enters stealth mode only when it is on and the state is already Unarmed, which puts
        // Blend back to 1.
        if (StealthMode_check && PlayerState == State.Unarmed)
        {
            Player_StealthMode();
        }
        PlayerState = State.Unarmed;
        TurnOff_Weapon();
    }
    /// <summary>
    /// Takes cover: it hides the normal buttons, shows the cover controls and the Call button,
    /// blocks the attack button and moves the camera. It also hides the weapon models without
    /// swapping back to the joystick UI.
    /// </summary>
    public void Find_Cover()
    {  
        Player_Anim.SetTrigger("TakeCover");	
        // The active buttons are stored in Btns before they are hidden, because hidden ones can no
        // longer be found by tag.
        Btns = GameObject.FindGameObjectsWithTag ("Buttons");
        foreach(GameObject g in Btns)
        {
            print (g.name);
            g.SetActive(false);
        }
        In_Cover = true;
        MoveOutCover_Btn.SetActive(true);
        InC_LeftBtn.SetActive(true);
        InC_RightBtn.SetActive(true);

        // Cover starts with the left side chosen.
        L_TurnCheck = true;
        Call_Btn.SetActive(true);
        Attack_BtnChk = false;
        PlayerCam.transform.parent.gameObject.GetComponent<Camera_Follow>().Change_CamPos();
        PlayerState = State.Unarmed;
        TurnOff_Weapon_Incover();
    }
    public void Rotate_withWall()
    {
        // Copies the wall object's local rotation into the player's world rotation.
        gameObject.transform.rotation = wall_Collider.instance.Wall_Infornt.transform.localRotation;
    }
    /// <summary>
    /// Leaves cover with the exit animation. It resets turn and sneak state, restores the stored
    /// buttons and the rock button, disarms the player and moves the camera back.
    /// </summary>
    public void MoveOut_Cover()
    {
        print("Yes");
        Player_Anim.SetTrigger("MoveOut_Cover");	
        In_Cover = false;
        Active_TR_Btn();
        InC_LeftBtn.SetActive(false);
        InC_RightBtn.SetActive(false);
        InCoverTurn_Check = false;
        Player_Anim.SetBool("SneakRight", false);
        Player_Anim.SetBool("SneakLeft", false);
        Call_Btn.SetActive(false);
        Btn_PressedChk = false;
        GRAB_RL.SetActive(false);
        Attack_BtnChk = true;
        foreach(GameObject g in Btns)
        {
            // The TakeCover button stays hidden when the others come back.
            if(g.name != "TakeCover")
                g.SetActive(true);
        }
        MoveOutCover_Btn.SetActive(false);
        WallGrab_Chk = false;
        Unarmed();
        PlayerCam.transform.parent.gameObject.GetComponent<Camera_Follow>().Change_CamPos();
    }
    /// <summary>
    /// Same exit as MoveOut_Cover, but without the exit animation, the camera move or the Call and
    /// grab button resets. Damage uses it when the player is hit in cover with no weapon wielded.
    /// </summary>
    public void MoveOut_CoverAfterGrab()
    {
        In_Cover = false;
        MoveOutCover_Btn.SetActive(false);
        Active_TR_Btn();
        InC_LeftBtn.SetActive(false);
        InC_RightBtn.SetActive(false);
        InCoverTurn_Check = false;
        Player_Anim.SetBool("SneakRight", false);
        Player_Anim.SetBool("SneakLeft", false);
        WallGrab_Chk = false;
        Attack_BtnChk = true;
        foreach(GameObject g in Btns)
        {
            if(g.name != "TakeCover")
                g.SetActive(true);
        }
        MoveOutCover_Btn.SetActive(false);
        Unarmed();
    }

    public void InCover_TurnRight()
    {
        // InCoverTurn_Check is true after a right turn. The turn animation fires only when the
        // side actually changes, while the sneak bool and L_TurnCheck are set on every press.
        if(!InCoverTurn_Check)
        {
            Player_Anim.SetTrigger("TC_TurnLR");
            InCoverTurn_Check = true;
        }
            Player_Anim.SetBool("SneakRight", true);
            L_TurnCheck = false;

    }
    public void InCover_TurnLeft()
    {
        if(InCoverTurn_Check)
        {
            Player_Anim.SetTrigger("TC_TurnRL");
            InCoverTurn_Check = false;
        }
            Player_Anim.SetBool("SneakLeft", true);
            L_TurnCheck = true;

    }
    public void InCover_Idle()
    {
        // Stops the sideways sneak in both directions.
        Player_Anim.SetBool("SneakRight", false);
        Player_Anim.SetBool("SneakLeft", false);
    }
    public void NightVisionActive_Btn()
    {
        Laser_switch =  GameObject.FindGameObjectWithTag("LaserSwitch");
        // Alternates NVA_chk between 0 and 1 and enables the camera's ScreenOverlay to match.
        if (NVA_chk == 0)
        {
            NVA_chk = 1;
            PlayerCam.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().enabled = true;
        }
        else
        {
            NVA_chk = 0;
            PlayerCam.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().enabled = false;
        }

        // Lasers change only in scenes that have a "LaserSwitch"-tagged object.
        if (Laser_switch)
        {
            ActiveLasers();
        }
    }
    void ActiveLasers()
    {
        MeshRenderer[] Switch_Renderers;
        CapsuleCollider Switch_Collider;

            Switch_Renderers = Laser_switch.GetComponentsInChildren<MeshRenderer>();
            Switch_Collider = Laser_switch.GetComponentInChildren<CapsuleCollider>();
        GameObject[] Lasers = GameObject.FindGameObjectsWithTag("Laser");
        // With night vision on, the switch renderers and collider and every "Laser"-tagged
        // LineRenderer are shown; with it off, they are hidden.
        if (NVA_chk == 1)
        {
            Switch_Collider.enabled = true;
            foreach (MeshRenderer m in Switch_Renderers)
            {
                m.enabled = true;
            }
            foreach(GameObject g in Lasers)
            {
                g.GetComponent<LineRenderer>().enabled = true;
            }
            // Level 4 also shows "arrow1". Hiding it later reuses the stored Arrow, so night
            // vision must already have been on in that level.
            if(Game_Controller.Instance.LevelNo == 4)
            {
                Arrow = GameObject.Find("arrow1");
                Arrow.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            Switch_Collider.GetComponent<CapsuleCollider>().enabled = false;
            Switch_Collider.enabled = false;
            foreach (MeshRenderer m in Switch_Renderers)
            {
                m.enabled = false;
            }
            foreach(GameObject g in Lasers)
            {
                g.GetComponent<LineRenderer>().enabled = false;
            }

            if(Game_Controller.Instance.LevelNo == 4)
            {
                Arrow.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }

    void Aim_Target()
    {
        if(Fight_AimCheck)
        {
            Aim = null;
            Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, 5);
            // Starting at 10, above the search radius of 5, lets the first enemy or dog found be
            // taken, and each closer one then replaces Aim.
            float Distance = 10;
            foreach(Collider col in cols)
            {
                if(col.gameObject.tag == "Enemy" || col.gameObject.tag == "Dog" )
                {
                    GameObject G = col.gameObject;
                    if(Vector3.Distance(gameObject.transform.position, G.transform.position) < Distance)
                    {
                        Distance = Vector3.Distance(gameObject.transform.position, G.transform.position);
                        Aim = G;
                    }
                    // The player turns toward the nearest match so far after each match, so the
                    // final turn faces the nearest one.
                    gameObject.transform.LookAt(Aim.transform.position);

                    // Aim_toHit takes every match in turn and ends as the last collider listed,
                    // which need not be the one in Aim.
                    Aim_toHit = G;
                    // Targeting a dog swaps to the dog punch; otherwise the punch or knife attack
                    // bool follows the state, and guns get neither.
                    if(Aim_toHit != null && Aim_toHit.tag == "Dog")
                    {
                        Player_Anim.SetBool("Punch", false);
                        Player_Anim.SetBool("Rod_Knife_Attack", false);
                        Player_Anim.SetBool ("PunchDog" , true);
                    }
                    else
                    {
                        Player_Anim.SetBool("PunchDog", false);
                        switch(PlayerState)
                        {
                            case State.Unarmed:
                                Player_Anim.SetBool("Punch", true);
                                break;
                            case State.Knife_Or_Rod:
                                Player_Anim.SetBool("Rod_Knife_Attack", true);
                                break;
                        }
                    }
                }
            }
        }
    }

    void Aim_AssinationTarget()
    {
            // Like Aim_Target, but it always runs and considers only "Enemy"-tagged colliders.
            Aim = null;
            Collider[] cols = Physics.OverlapSphere(gameObject.transform.position, 5);
            float Distance = 10;
            foreach(Collider col in cols)
            {
                if(col.gameObject.tag == "Enemy")
                {
                    GameObject G = col.gameObject;
                    if(Vector3.Distance(gameObject.transform.position, G.transform.position) < Distance)
                    {
                        Distance = Vector3.Distance(gameObject.transform.position, G.transform.position);
                        Aim = G;
                    }
                    gameObject.transform.LookAt(Aim.transform.position);
                }
            }
    }

    public void Alert_Enemy(int R)
    {
        // Every collider within R units is checked for enemies and dogs to alert; Dis_PVE keeps R.
        Cols = Physics.OverlapSphere(gameObject.transform.position, R);
        Alerting_Enemy();
        Dis_PVE = R;
    }

    void Throw_Rock()
    {
        // Spawns a rock at Hand2 on the player's heading and pushes it with a force of 500 along
        // its own forward axis.
        GameObject G = Instantiate(Rock, Hand2.transform.position, Quaternion.identity);
        G.transform.eulerAngles = gameObject.transform.eulerAngles;
        G.AddComponent<Rigidbody>();
        G.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 500);
        RockThrown++;
        if(RockThrown == 3)
        {
            ThrowRock_Btn.SetActive(false);
        }
    }
    public void Mislead_Enemy(GameObject Obj)
    {
        int I = 0;
        // All colliders within 5 units of Obj are collected, and the Call button is hidden.
        R_AlertCols = Physics.OverlapSphere(Obj.transform.position, 5);
        Call_Btn.SetActive(false);
        foreach(Collider R_col in R_AlertCols)
        {
            if(R_col.gameObject.GetComponent<Enemy_Behaviour>() != null)
            {
                if(I == 0)
                {
                    R_col.gameObject.GetComponent<Enemy_Behaviour>().Enemy_Called(Obj);
                }
                I++;
            }
        }
        Play_WallSound();
    }

    void Alerting_Enemy()
    {
        foreach( Collider col in Cols)
        {
            // A fresh path is made for each collider, but it is only computed for colliders that
            // carry both Enemy_Behaviour and a NavMeshAgent.
            UnityEngine.AI.NavMeshPath P = new UnityEngine.AI.NavMeshPath();
            if (col.gameObject.GetComponent<Enemy_Behaviour>() != null && col.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>() != null)
            {
                col.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().CalculatePath(gameObject.transform.position,P); 
            }
            // An enemy is alerted only if it is alive, not yet alert and has a complete path to
            // the player; dogs are alerted without a path check.
            if(col.gameObject.GetComponent<Enemy_Behaviour>() != null && !col.gameObject.GetComponent<Enemy_Behaviour>().Alert_Chk && P.status == UnityEngine.AI.NavMeshPathStatus.PathComplete && !col.gameObject.GetComponent<Enemy_Behaviour>().Death_Chk)       //Enemy Alerting
            {
                col.gameObject.GetComponent<Enemy_Behaviour>().Alert();
            }
            if(col.gameObject.GetComponent<DogBehaviour>() != null && !col.gameObject.GetComponent<DogBehaviour>().Alert_Chk)                   //Dog Alerting
            {
                col.gameObject.GetComponent<DogBehaviour>().Alert();
            }
        }
    }

    public void Player_Idle()
    {
        // While crawling the stance is left alone and only the Crawl bool is cleared.
        if(!Crawl_Check)
        {
            switch(PlayerBehaviour)
            {
                case Behaviour.Idle:
                    PlayerCurrentState_Var = 0.5f;
                    break;
                case Behaviour.Crouch:
                    PlayerCurrentState_Var = 0.25f;
                    break;
            }
        }
        else
        {
            Player_Anim.SetBool("Crawl", false);
        }
    }
    public void Player_Walk()
    {
        // Idle maps to walk 0.75 and Crouch to crouch move 0; any other behaviour keeps the
        // current stance.
        switch(PlayerBehaviour)
        {
            case Behaviour.Idle:
                PlayerCurrentState_Var = 0.75f;
                break;
            case Behaviour.Crouch:
                PlayerCurrentState_Var = 0f;
                break;
        }
    }

    public void Player_Crawl()
    {
        Player_Anim.SetBool("Crawl", true);
        Player_Anim.SetFloat("Blend", 1);
    }

    public void Player_Run()
    {
        // Idle maps to run 1, while Crouch keeps the crouch-move value 0.
        switch(PlayerBehaviour)
        {
            case Behaviour.Idle:
                PlayerCurrentState_Var = 1;
                break;
            case Behaviour.Crouch:
                PlayerCurrentState_Var = 0;
                break;
        }
    }

    public void Weapon_Picked(string Weapon)
    {
        // Unlocks for this session only; unlike the pickup branch in OnCollisionEnter, nothing is
        // saved to PlayerPrefs.
        switch(Weapon)
        {
            case "Knife_Rod":
                KnifeORROD_Check = true;
                break;
            case "Pistol":
                Pistol_Check = true;
                break;
            case "Rifle":
                Rifle_Check = true;
                break;
        }
    }

    public void PlayerBehaviour_OnBtnReleased ()
    {
        // While input is allowed, the stance returns to idle or crouch idle, all attack bools are
        // cleared, the weapon Blend is restored, the Animator speed returns to 1 and both hand
        // colliders go off.
        if(Allow_BtnPress)
        {
            switch(PlayerBehaviour)
            {
                case Behaviour.Idle:
                    PlayerBehaviour = Behaviour.Idle;
                    PlayerCurrentState_Var = 0.5f;
                    break;
                case Behaviour.Crouch:
                    PlayerBehaviour = Behaviour.Crouch;
                    PlayerCurrentState_Var = 0.25f;
                    break;
            }
            Player_Anim.SetBool("Crawl", false);
            Player_Anim.SetBool("Punch", false);
            Player_Anim.SetBool("Rod_Knife_Attack", false);
            Player_Anim.SetBool("PistolShoot", false);
            Player_Anim.SetBool("RifleShoot", false);
            Player_Anim.SetBool("PunchDog", false);
            Player_Anim.SetFloat("Blend", BlendValue);
            Player_Anim.speed = 1;

            Hand1.GetComponent<BoxCollider>().enabled = false;
            Hand2.GetComponent<BoxCollider>().enabled = false;
        }
        Fight_AimCheck = false;
        Btn_PressedChk = false;
        // Input is locked for 0.025 s after each release, whether or not the branch above ran.
        Allow_BtnPress = false;
        StartCoroutine(AllowBtn_Press());
    }
    IEnumerator AllowBtn_Press()
    {
        yield return new WaitForSeconds(.025f);
        Allow_BtnPress = true;
    }

    /// <summary>
    /// All five blend trees share one stance value, so changing weapon never needs a stance change.
    /// </summary>
    void AllBlendTrees_ValueChanger(float Val)
    {
        Player_Anim.SetFloat("Unarmed", Val);
        Player_Anim.SetFloat("Knife", Val);
        Player_Anim.SetFloat("Pistol", Val);
        Player_Anim.SetFloat("Rifle", Val);
        Player_Anim.SetFloat("Stealth", Val);
    }

    /// <summary>
    /// Called with the weapon fired. It shows and plays the muzzle effect, spawns a bullet there
    /// with the player's rotation and turns the bullet toward PG_Aim.
    /// </summary>
    public void StartFlash()
    {
        switch(PlayerState)
        {
            case State.Pistol:
                Pistol_Muzzle.SetActive(true);
                Pistol_Muzzle.GetComponent<ParticleSystem>().Play();
                B = Instantiate(Bullet, Pistol_Muzzle.transform.position, gameObject.transform.rotation);    
                B.transform.LookAt(PG_Aim.transform.position);
                B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.PistolBullet;
                Play_Sound(PlayerSounds[4]);
                break;
            case State.Rifle:
                Muzzles[WeaponNo].SetActive(true);
                Muzzles[WeaponNo].GetComponent<ParticleSystem>().Play();
                Muzzles[WeaponNo].transform.LookAt(PG_Aim.transform.position);
                B = Instantiate(Bullet, Muzzles[WeaponNo].transform.position, gameObject.transform.rotation);
                B.transform.LookAt(PG_Aim.transform.position);
                // The bullet type follows WeaponNo, and only WeaponNo 0 plays a clip here.
                switch(WeaponNo)
                {
                    case 0:
                        B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.RifleBullet;
                        Play_Sound(PlayerSounds[5]);
                        break;
                    case 1:
                        B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.SMGBullet;
                        break;
                    case 2:
                        B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.MachineGunBullet;
                        break;
                }
                break;  
        }
    }

    public void EndFlash()
    {
        // Stops and hides whichever muzzle StartFlash used for the current state.
        switch(PlayerState)
        {
            case State.Pistol:
                Pistol_Muzzle.GetComponent<ParticleSystem>().Stop();
                Pistol_Muzzle.SetActive(false);
                break;
            case State.Rifle:
                Muzzles[WeaponNo].GetComponent<ParticleSystem>().Stop();
                Muzzles[WeaponNo].SetActive(false);
                break;  
        }    
    }

    public void Hit()
    {
        // Plays the hit blood effect and starts the one-second recovery.
        BloodEffect.GetComponent<ParticleSystem>().Play();
        hideHitEffect();
    }

    public void DogBite()
    {
        DogBite_BloodEffect.GetComponent<ParticleSystem>().Play();
        hideHitEffect();
    }

    public void hideHitEffect()
    {
        // The string form is needed so OnCollisionEnter can stop a pending run by name; each new
        // hit therefore restarts the 1 s wait.
        Btn_PressedChk = true;
        StartCoroutine("Remove_HitEffects");
    }

    void OnCollisionEnter(Collision collision)
    {
        // With && binding tighter than ||, a hit counts in three cases: an enemy's hand or bar
        // while Col_Check is set, a dog's "bone1" while Col_Check is set, or any "EnemyBullet".
        if ( (collision.gameObject.name == "mixamorig:RightHand" || collision.gameObject.name == "mixamorig:LeftHand" || collision.gameObject.name == "Bar") && 
            (collision.gameObject.transform.root.tag == "Enemy" && Col_Check) || (collision.gameObject.name == "bone1" && collision.gameObject.transform.root.tag == "Dog" && Col_Check || collision.gameObject.name == "EnemyBullet") )
        {
            // The striking collider is switched off so one contact counts only once; bullets use a
            // SphereCollider, while hands, bars and bones use a BoxCollider.
            if(collision.gameObject.name == "EnemyBullet")
            {
                collision.gameObject.GetComponent<SphereCollider>().enabled = false;
            }
            else
            {
                collision.gameObject.GetComponent<BoxCollider>().enabled = false; 
            }

            StopCoroutine("Remove_HitEffects");

            if (collision.gameObject.name == "bone1") 
            {
                DogBite ();
            }
            else 
            {
                Hit ();
            }

            // Damage per hit: 5 for a hand, 5.5 for a bar, 4 for a dog bite, 6 for a bullet.
            switch (collision.gameObject.name)
            {
                case "mixamorig:RightHand":
                case "mixamorig:LeftHand":
                    Damage (5f);
				    Kill_Colliders(collision);
                    break;
                case "Bar":
                    Damage(5.5f);
				    Kill_Colliders(collision);
                    break;
                case "bone1":
                    Damage (4f);
				    Kill_Colliders(collision);
                    break;
                case "EnemyBullet":
                    Damage(6f);
				    Kill_Colliders(collision);
                    break;
            }
			// A hit from anything other than the current stealth target cancels the stealth
			// attack.
			if(Stealth_Chk)
			{
				if(collision.gameObject.transform.root.gameObject != Stealth_Aim && collision.gameObject != Stealth_Aim)
				{
					StopStealth_Attack();
				}
			}
			if(In_Cover)
			{
				PlayerCam.transform.parent.gameObject.GetComponent<Camera_Follow>().Change_CamPos();
			}
        }
        // Pickups tagged "DO" are matched by their spawned clone names.
        if (collision.gameObject.tag == "DO")
        {
            switch (collision.gameObject.name) 
            {
                case "Bar(Clone)": 
                // A bar raises saved progress to 1 only when it is below 2, so it never lowers a
                // pistol or rifle unlock; it also shows a message for 1.5 s.
                if (PlayerPrefs.GetInt ("Weapon") < 2)
                {
                    Game_Controller.Instance.Pk_Msg.SetActive (true);
                    StartCoroutine(Hide_Msg());
                    PlayerPrefs.SetInt ("WeaponPicked", 1);
                    Game_Controller.Instance.WC_Btn.SetActive (true);
                    PlayerPrefs.SetInt ("Weapon", 1);
                    KnifeORROD_Check = true;

                }
                    break;
                case "Pistol(Clone)":
                    // A pistol writes 2 only when progress is below 3, so a rifle unlock is kept.
                    if (PlayerPrefs.GetInt ("Weapon") < 3) 
                    {
                        PlayerPrefs.SetInt ("Weapon", 2);
                        Pistol_Check = true;
                    }
                    break;
                case "Rifle(Clone)":
                    PlayerPrefs.SetInt ("Weapon", 3);
                    Rifle_Check = true;
                    break;
                case "Key(Clone)":
                    Game_Controller.Instance.Level_Complete ();
                    break;
                case "Money(Clone)":
                    // Money adds 100 to the saved cash.
                    PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + 100);
                    Game_Controller.Instance.Cash_Picked ();
                    break;
                case "HealthBox(Clone)":
                    // A health box refills to 100 and reports the new value.
                    HealthValue = 100;
                   if (HealthValue > 0) 
                    {
                        Game_Controller.Instance.Count_Health (HealthValue);
                    }
                    break;
            }
        // Every "DO"-tagged object plays the pickup sound and is destroyed, including names not
        // matched above.
        Play_Sound (PlayerSounds [6]);
			Destroy (collision.gameObject);
    }

    }
	void Kill_Colliders(Collision collision)
	{
		// Disables the collider of the other side of the contact and sets Col_Check again.
		collision.collider.enabled = false;
		Col_Check = true;
	}
	IEnumerator Hide_Msg()
	{
		yield return new WaitForSeconds(1.5f);
		Game_Controller.Instance.Pk_Msg.SetActive (false);
	}
	void OnCollisionExit(Collision collision)
	{
		// When an enemy's hand, bar or the named head leaves contact, Col_Check is cleared.
		// OnCollisionEnter then ignores enemy hand, bar and dog hits until a bullet hit runs
		// Kill_Colliders and sets it again.
		if(collision.gameObject.name == "mixamorig:RightHand" || collision.gameObject.name == "STANDARD_WOLF_ Head" ||
			collision.gameObject.name == "mixamorig:LeftHand" || collision.gameObject.name == "Bar")
		{
			if(collision.gameObject.transform.root.tag == "Enemy")
			{
				Col_Check = false;
			}
		}
	}

    public void Damage(float D)
    {
		// At 0 health or below, any call runs the death path: controls hidden, coroutines stopped,
		// heartbeat swapped, collider off, death animation and game over.
		if(HealthValue <=0)
		{
			Controller_UI.SetActive(false);
			StopAllCoroutines();
			HeartBeat.enabled =false;
			DeadBeat.enabled = true;
			GetComponent<CapsuleCollider>().enabled = false;
			Play_Sound(PlayerSounds[0]);
			Player_Anim.SetTrigger("Death");
			Game_Controller.Instance.Level_GameOver("ENEMY");
		}
		else if(HealthValue > 0)
		{
			Play_Sound (PlayerSounds [1]);
			Player_Anim.SetTrigger ("Hit");
			// Health and life bar drop together. Example: 100 health hit for 5 gives 95, HA =
			// 0.05, the life bar loses 0.05 and the heartbeat animator speeds up by 0.05. At 3
			// health the same hit gives −2, so Damage(0) runs the death path.
			HealthValue -= D;
			float HA = D / 100;
			HeartBeat.GetComponent<Animator> ().speed += HA;
			LifeBar.fillAmount -= HA;
			if (HealthValue > 0) {
				Game_Controller.Instance.Count_Health (HealthValue);
			}
			else {
				// The hit that takes the last health kills at once.
				Damage (0);
			}
		}
		// A hit taken in cover while no weapon is wielded leaves cover, and a held grab target is
		// released and the stealth attack stopped; this runs after both branches above.
		if (!PlayerCam.gameObject.transform.parent.gameObject.GetComponent<MouseLooking_TC> ().Weapon_Weilded && In_Cover) 
		{
			MoveOut_CoverAfterGrab ();
		}
		if (Grab_Target) 
		{
			Grab_Target.GetComponent<Enemy_Behaviour> ().Stop_Assination ();
			Grab_Target = null;
			StopStealth_Attack ();
		}	
    }
    IEnumerator Remove_HitEffects()
    {
        // After a 1 s wait the "Go" trigger fires and input is unlocked again.
        yield return  new WaitForSeconds(1f);
        Player_Anim.SetTrigger("Go");
        Allow_BtnPress = true;
        Btn_PressedChk = false;
    }
    public void Weapon_Active()
    {
        // Enables the striking collider mid-swing: Hand2 for the second unarmed strike, or the
        // knife; Weapon_Disactive2 switches them off.
        switch(PlayerState)
        {
            case State.Unarmed:
                Hand2.GetComponent<BoxCollider>().enabled = true;
                Play_Sound(PlayerSounds[3]);
                break;
            case State.Knife_Or_Rod:
                Knife.GetComponent<BoxCollider>().enabled = true;
                Play_Sound(PlayerSounds[2]);
                break;
        }
    }
    public void Weapon_Disactive()
    {
        switch(PlayerState)
        {
            case State.Unarmed:
                break;
            case State.Knife_Or_Rod:
                break;
        }
    }
    public void Weapon_Disactive2()
    {
        switch(PlayerState)
        {
            case State.Unarmed:
                Hand1.GetComponent<BoxCollider>().enabled = false;
                Hand2.GetComponent<BoxCollider>().enabled = false;

                break;
            case State.Knife_Or_Rod:
                Knife.GetComponent<BoxCollider>().enabled = false;
                break;
        }
    }

    public void Play_Sound(AudioClip S)
    {
        // Every clip goes through this check of Constants.isSoundOn() before it plays.
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(S);
        }
    }
    public void Play_WallSound()
    {
        if (Constants.isSoundOn())
        {
            // Random.Range with ints excludes the upper bound, so PlayerSounds[8], [9] or [10]
            // plays; the array needs at least 11 clips.
            gameObject.GetComponent<AudioSource>().PlayOneShot(PlayerSounds[Random.Range(8, 11)]);   
        }
    }
    /// <summary>
    /// Revives the player at 50 health with the controls and collider back on.
    /// </summary>
    public void Return_Back_toLife()
    {
        Controller_UI.SetActive(true);
        HealthValue = 50;
        GetComponent<CapsuleCollider>().enabled = true;
        Player_Anim.SetTrigger("Return");
    }

    public void Stealth_Attack()
    {
		// Runs only while no stealth attack is active. The active buttons are hidden and cached.
		// If the target is set and unaware, it becomes Grab_Target, Stealth_Chk starts the chase
		// in FixedUpdate and the agent is switched off so Translate moves the player.
		if (!Stealth_Chk) 
		{
			Cam_Btns = GameObject.FindGameObjectsWithTag ("Buttons");
			for (int i = 0; i <= Cam_Btns.Length - 1; i++) {
				Cam_Btns [i].SetActive (false);
			}
			if (Stealth_Aim != null && !Stealth_Aim.GetComponent<Enemy_Behaviour> ().Alert_Chk) {
				Grab_Target = Stealth_Aim;
				Stealth_Chk = true;
				gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
				Weapon_Disactive2 ();
			}
			// Once and Alert_StealthChk are reset on every start, so the kill trigger and the
			// alert abort can each fire once.
			Alert_StealthChk = false;
			Once = true;
			PlayerState = State.Unarmed;
			TurnOff_Weapon_Incover ();
		}

    }

    public void StopStealth_Attack()
    {
        // Undoes a stealth attack: the agent and collider come back on, the parent set by
        // ReachEnemy is cleared, the stance and rock button are restored, and the cached buttons
        // are shown again.
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;    
        gameObject.transform.parent = null;
        GetComponent<CapsuleCollider>().enabled = true;
        Player_Idle();
        Active_TR_Btn();
        Stealth_Chk = false;
        Canvas_Btn_chk = false;

        // Falls back to a fresh lookup by tag when no buttons were cached.
        if(Cam_Btns.Length == 0)
        {
            Cam_Btns = GameObject.FindGameObjectsWithTag("Buttons");
        }
        if (Cam_Btns.Length > 0)
        {
            for (int i = 0; i <= Cam_Btns.Length - 1; i++)
            {
                Cam_Btns[i].SetActive(true);
            }
        }
        Unarmed();
    }

    public void PlayerWalk_Aiming()
    {
            // Walk stance plus the controller's Walk_Chk flag, used together with
            // PlayerIdle_Aiming while aiming.
            Player_Walk();
            Game_Controller.Instance.Walk_Chk = true;
    }

    public void PlayerIdle_Aiming()
    {
            Player_Idle();
            Game_Controller.Instance.Walk_Chk = false;
    }
}
