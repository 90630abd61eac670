/*
 * Drives one enemy through patrolling, hearing a sound, spotting the player, chasing and
 * attacking, using fields and helpers inherited from EnemyCommonBehaviour. Start picks the
 * starting state, the weapon's attack timing, attack name and animator Blend value, and a random
 * outfit. After that, Update runs each frame while the player exists and Death_Chk is false: it
 * checks distance, the player's val and stealth flag, and whether a NavMesh path is complete, and
 * switches to Alert when they pass; then it chases and attacks. Patrol steps through
 * Enemy_Destinations via StayIdle_Turn, Enemy_Called and MoveTowardSound walk the enemy to a
 * noise, grab methods attach it to the player's wall-grab point, and collision callbacks apply
 * damage with Col_Check as a short lock.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class Enemy_Behaviour : EnemyCommonBehaviour
{
    /// <summary>
    /// Read once in Start: Walk2D fires the Alert trigger and begins patrolling from destination 0,
    /// while Idle sets the agent speed to 0 so the enemy stands still until something else moves
    /// it.
    /// </summary>
    public enum Enemy_StartState
    {
        Idle,
        Walk2D
    }

    public Enemy_StartState StartState;

    /// <summary>
    /// Back makes Update translate the enemy backwards at 1 unit per second; MoveBack clears it
    /// after 0.5 s. Col_Check gates player melee damage so one contact counts once until
    /// OnCollisionExit or Return_Collision sets it true again.
    /// </summary>
    public bool Back, Col_Check, EnemyGrabbed, EnemyBeingGrabbed;

    public Sprite Map_Marker;

    /// <summary>
    /// Makes Level_GameOver run only on this enemy's first attack, and only on levels numbered 2 or
    /// lower.
    /// </summary>
    private bool First_TimeAttack;

    private GameObject Sound_Obj;
    /// <summary>
    /// EnemyHeard, set by MoveTowardSound, makes Update walk toward a heard sound instead of
    /// following the patrol stop logic.
    /// </summary>
    [HideInInspector]
    public bool EnemyHeard, Called, SoundCall;

    /// <summary>
    /// One-shot latch: while true, the next in-range frame calls EnemyAttack and clears it; it is
    /// set true again only when the player goes out of range.
    /// </summary>
    public bool Attacking = true;

    // Use this for initialization
    void Start ()
    {
        Enemy_Anim = gameObject.GetComponent<Animator>();
        Player = GameObject.Find("Player");

        EnemyNav = gameObject.GetComponent<NavMeshAgent>();

        if (StartState == Enemy_StartState.Walk2D)
        {
            Enemy_Anim.SetTrigger("Alert");
            // Des_No indexes Enemy_Destinations; StayIdle_Turn advances it and wraps it.
            Des_No = 0;
            Enemy_CurrentState = Enemy_Behavior.Idle_Walk;
        }
        else
        {
            EnemyNav.speed = 0;
        }
        
        EnemyHealth = 100;
        Col_Check = true;

        // Each weapon sets Attack_Time, the Enemy_Attack name and a Blend of 0, 0.25, 0.5 or 0.75;
        // all types except Unarmed also show their weapon object.
        switch (EnemyType)
        {
            case State.Unarmed:
                Attack_Time = 1.25f;
                Enemy_Attack = "Punch";
                Enemy_Anim.SetFloat("Blend", 0.0f);
                break;
            case State.Knife_Or_Rod:
                Knife_Bat.SetActive(true);
                Attack_Time = 1;
                Enemy_Attack = "BatAttack";
                Enemy_Anim.SetFloat("Blend", 0.25f);
                break;
            case State.Pistol:
                Pistol.SetActive(true);
                Attack_Time = 1.75f;
                Enemy_Attack = "PistolFire";
                Enemy_Anim.SetFloat("Blend", 0.5f);
                break;
            case State.Rifle:
                // Weapon_No picks which entry of the Rifle array is shown.
                Rifle[Weapon_No].SetActive(true);
                Attack_Time = 1.75f;
                Enemy_Attack = "RifleFire";
                Enemy_Anim.SetFloat("Blend", 0.75f);
                break;
        }

        if (gameObject.name == "PatrolOfficer")
        {
            gameObject.GetComponent<MapMarker>().markerSprite = Map_Marker;
        }
        #region Enemy Layout
        // Random.Range with ints excludes the upper bound, so Jacket and Hat are 0 or 1 and
        // T_Shirt is 0, 1 or 2. The GetChild indices below depend on the child order of this
        // transform, so reordering children changes which objects get enabled.
        int Jacket = Random.Range(0, 2);
        int T_Shirt = Random.Range(0, 3);
        int Hat = Random.Range(0, 2);
        // A T-shirt child is only picked when the hat is hidden; with Hat 0 and T_Shirt 0 neither
        // child 3 nor child 4 is enabled.
        if (Hat == 0)
        {
            EnemyHat.SetActive(false);
            if (T_Shirt == 1)
            {
                gameObject.transform.GetChild(3).gameObject.SetActive(true);
            }
            else if (T_Shirt == 2)
            {
                gameObject.transform.GetChild(4).gameObject.SetActive(true);
            }
        }
        // Exactly one of children 1 and 2 is enabled, and child 5 is enabled in every case.
        if (Jacket == 1)
        {
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.GetChild(2).gameObject.SetActive(true);
        }
        gameObject.transform.GetChild(5).gameObject.SetActive(true);
        #endregion
    }

    /// <summary>
    /// Delays Alert by 0.25 s; any StopAllCoroutines on this component before then cancels it.
    /// </summary>
    IEnumerator Alert_Me()
    {
        yield return new WaitForSeconds(0.25f);
        Alert();
    }

    // Update is called once per frame
    void Update ()
    {
       

        // Player is found by name once in Start; nothing here runs after Death_Chk is set.
        if (Player.gameObject != null && Death_Chk == false)
        {
            // Detection and patrol run only when First_Enemy is false and the enemy is neither
            // grabbed nor already in Alert, Running or Attacking; the chase block further down
            // runs whatever First_Enemy is.
            if (First_Enemy == false)
            {
                if (Enemy_CurrentState != Enemy_Behavior.Alert && Enemy_CurrentState != Enemy_Behavior.Running &&
                    Enemy_CurrentState != Enemy_Behavior.Attacking && EnemyGrabbed == false)
                {
                    Debug.Log("Enemy current state: " + Enemy_CurrentState);
                    if (Enemy_CurrentState.Equals(Enemy_Behavior.Idle_Walk))
                    {
                        gameObject.GetComponent<BoxCollider>().enabled = false;

                    }
                    else
                    {
                        gameObject.GetComponent<BoxCollider>().enabled = true;
                    }
                    // Two detection rings: within 3.5 units the player's val must exceed 0.5, and
                    // within 2.5 units val above 0.15 is enough, but only while Enemy_E is null.
                    // Example: at 3 units with val 0.3 nothing happens; at 2 units with val 0.3
                    // and Enemy_E null the enemy alerts.
                    if (Vector3.Distance(gameObject.transform.position, Player.transform.position) < 3.5f)
                    {
                        if (Player.GetComponent<Player_Controller>().val > 0.5f)
                        {
                            if (Player.GetComponent<Player_BehaviourController>().StealthMode_check == false)
                            {
                                // Detection also needs a complete NavMesh path to the player, so a
                                // player the agent cannot reach is not noticed by these checks.
                                NavMeshPath path = new NavMeshPath();
                                EnemyNav.CalculatePath(Player.transform.position, path);

                                if (path.status == NavMeshPathStatus.PathComplete)
                                {
                                    // Cancels a pending StayIdle_Turn or Return_Collision before
                                    // switching to Alert.
                                    StopAllCoroutines();
                                    Alert();
                                    EnemyCurrentState_Var = 0;
                                    Enemy_CurrentState = Enemy_Behavior.Alert;
                                }
                            }
                        }
                    }
                    if (Enemy_E == null)
                    {
                        if (Vector3.Distance(gameObject.transform.position, Player.transform.position) < 2.5f)
                        {
                            if (Player.GetComponent<Player_Controller>().val > 0.15f)
                            {
                                if (Player.GetComponent<Player_BehaviourController>().StealthMode_check == false)
                                {
                                    NavMeshPath path = new NavMeshPath();
                                    EnemyNav.CalculatePath(Player.transform.position, path);

                                    if (path.status == NavMeshPathStatus.PathComplete)
                                    {
                                        StopAllCoroutines();
                                        Alert();
                                        EnemyCurrentState_Var = 0;
                                        Enemy_CurrentState = Enemy_Behavior.Alert;
                                    }
                                }
                            }
                        }
                    }
                    // While patrolling, the agent walks at speed 1 until within 0.1 of its
                    // destination, then starts StayIdle_Turn. Switching to Idle keeps it from
                    // starting twice, because the else-if needs Idle_Walk.
                    if (StartState == Enemy_StartState.Walk2D && EnemyHeard == false)
                    {
                        if (EnemyNav.isActiveAndEnabled && EnemyNav.remainingDistance > 0.1f)
                        {
                            EnemyNav.speed = 1;
                            EnemyCurrentState_Var = 0.5f;
                        }
                        else if (Enemy_CurrentState == Enemy_Behavior.Idle_Walk)
                        {
                            // Started by name so that StopCoroutine("StayIdle_Turn") in
                            // Enemy_Called can cancel it.
                            StartCoroutine("StayIdle_Turn");
                            Walk_Chk = false;
                            Enemy_CurrentState = Enemy_Behavior.Idle;
                        }
                    }
                    // Walks to the sound until within 1.25 units, then stops. Walk_Chk, set by
                    // MoveTowardSound, lets OpenEyes be scheduled only once, 1.5 s after arrival.
                    if (EnemyHeard)
                    {
                        if (EnemyNav.isActiveAndEnabled && EnemyNav.remainingDistance > 1.25f)
                        {
                            EnemyNav.speed = 1;
                            EnemyCurrentState_Var = 0.5f;
                        }
                        else
                        {
                            if (Walk_Chk)
                            {
                                Invoke("OpenEyes", 1.5f);
                            }
                            EnemyCurrentState_Var = 0;
                            EnemyNav.speed = 0;
                            Walk_Chk = false;
                            Enemy_CurrentState = Enemy_Behavior.Idle;
                        }
                    }
                }
            }
            if (EnemyNav.isActiveAndEnabled)
            {

                if (Enemy_CurrentState == Enemy_Behavior.Alert || Enemy_CurrentState == Enemy_Behavior.Running || Enemy_CurrentState == Enemy_Behavior.Attacking)
                {
                    // SetDestination every frame keeps the path aimed at the player's current
                    // position; LookAt turns the whole transform, including pitch when heights
                    // differ.
                    EnemyNav.SetDestination(Player.transform.position);

                    gameObject.transform.LookAt(Player.transform.position);

                    RaycastHit hit;

                    // The raycast only feeds Debug.DrawLine and does not change behaviour.
                    if (Physics.Raycast(transform.position, -Vector3.up, out hit))
                    {
                        Debug.DrawLine(transform.position, hit.collider.gameObject.transform.position);
                    }

                    // Enemys_Distance is the attack range, compared with the agent's remaining
                    // path. In range, Pistol and Rifle set it and stoppingDistance to 4.5 or 7.5.
                    // Out of range, both shrink by 0.02 per frame while stoppingDistance is above
                    // 1; a Rifle at 7.5 takes about 325 such frames to reach 1.
                    if (EnemyNav.remainingDistance < Enemys_Distance)
                    {
                        if (Attacking == true)
                        {
                            EnemyAttack();
                            Attacking = false;
                        }
                        switch (EnemyType)
                        {
                            case State.Pistol:
                                EnemyNav.stoppingDistance = 4.5f;
                                Enemys_Distance = 4.5f;
                                break;
                            case State.Rifle:
                                EnemyNav.stoppingDistance = 7.5f;
                                Enemys_Distance = 7.5f;
                                break;
                        }
                    }
                    else
                    {
                        // Out of range: re-arm the attack latch, stop running coroutines,
                        // including an Attack in progress, and switch to running after the player.
                        Attacking = true;
                        StopAllCoroutines();
                        Run_Behind_Player();
                        Enemy_CurrentState = Enemy_Behavior.Running;
                        EndFlash();
                        Distance_Chk = true;

                        if (EnemyType == State.Pistol || EnemyType == State.Rifle)
                        {
                            if (EnemyNav.stoppingDistance > 1)
                            {
                                EnemyNav.stoppingDistance -= 0.02f;
                                Enemys_Distance -= 0.02f;
                            }
                        }

                    }
                }
            }
            // Running uses speed 3; patrol and sound walking use speed 1.
            if (Enemy_CurrentState == Enemy_Behavior.Running)
            {
                EnemyNav.speed = 3;
            }

            if (Back)
            {
                gameObject.transform.Translate(Vector3.back * 1 * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// On levels numbered 2 or lower the first attack calls Level_GameOver("ENEMY"); the attack
    /// coroutine still starts afterwards.
    /// </summary>
    void EnemyAttack()
    {
        
        if (Game_Controller.Instance.LevelNo <= 2)
        {
            if (First_TimeAttack == false)
            {
                Game_Controller.Instance.Level_GameOver("ENEMY");
                First_TimeAttack = true;
            }
            
        }
        Diactive_AllAnimationBools();
        Enemy_CurrentState = Enemy_Behavior.Attacking;
        StartCoroutine(Attack());
    }

    /// <summary>
    /// Does nothing while Back is true.
    /// </summary>
    void Enemy_Run()
    {
        if (Back == false)
        {
            StopAllCoroutines();
            Run_Behind_Player();
            Enemy_CurrentState = Enemy_Behavior.Running;
        }
    }

    /// <summary>
    /// Turns on the melee hit colliders and plays EnemySounds[3] for fists or EnemySounds[4] for
    /// the knife or rod; Pistol and Rifle do nothing here. Weapon_Disactive turns the same
    /// colliders off again.
    /// </summary>
    public void Weapon_Active()
    {
        switch (EnemyType)
        {
            case State.Unarmed:
                Hand1.GetComponent<BoxCollider>().enabled = true;
                Hand2.GetComponent<BoxCollider>().enabled = true;
                Play_Sound(EnemySounds[3]);
                break;
            case State.Knife_Or_Rod:
                Knife_Bat.GetComponent<BoxCollider>().enabled = true;
                Play_Sound(EnemySounds[4]);
                break;
        }
    }

    public void Weapon_Disactive()
    {
        switch (EnemyType)
        {
            case State.Unarmed:
                Hand1.GetComponent<BoxCollider>().enabled = false;
                Hand2.GetComponent<BoxCollider>().enabled = false;
                break;
            case State.Knife_Or_Rod:
                Knife_Bat.GetComponent<BoxCollider>().enabled = false;
                break;
        }
    }

    /// <summary>
    /// Player hands or Bar, whose root is tagged Player, count only while Col_Check is true;
    /// Bullet(Clone) counts whatever Col_Check is, as long as this object is not named
    /// mixamorig:Head. Damage: right hand 20, Bar 25, bullet 25 and the agent stops until
    /// Return_Collision restores speed 3 after 0.15 s.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if ((collision.gameObject.name == "mixamorig:RightHand" || collision.gameObject.name == "mixamorig:LeftHand" ||
            collision.gameObject.name == "Bar") && collision.gameObject.transform.root.tag == "Player" && Col_Check || collision.gameObject.name == "Bullet(Clone)" && gameObject.name != "mixamorig:Head")
        {
            Col_Check = false;
            
            switch (collision.gameObject.name)
            {
                case "mixamorig:RightHand":
                    Enemy_Health(20, "Hand");
                    break;
                case "Bar":
                    Enemy_Health(25, "Bar");
                    break;
                case "Bullet(Clone)":
                    Enemy_Health(25, "Bullet");
                    EnemyNav.speed = 0;
                    break;
            }
            if (collision.gameObject.name == "mixamorig:RightHand" || collision.gameObject.name == "Bar")
            {
                // Disabling the striking collider stops the same swing from counting again.
                collision.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            
            StartCoroutine(Return_Collision());
        }
    }

    /// <summary>
    /// Leaving contact with a hand or Bar re-opens melee damage before the 0.15 s timer would.
    /// </summary>
    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.name == "mixamorig:RightHand" || collision.gameObject.name == "mixamorig:LeftHand" ||
            collision.gameObject.name == "Bar")
        {
            Col_Check = true;
        }
    }

    IEnumerator Return_Collision()
    {
        yield return new WaitForSeconds(0.15f);
        EnemyNav.speed = 3;
        Col_Check = true;
    }

    IEnumerator MoveBack()
    {
        yield return new WaitForSeconds(0.5f);
        Back = false;
    }

    /// <summary>
    /// Waits 6.5 s on level 0 and 4.5 s on other levels, then moves to the next destination,
    /// wrapping after the last: with 3 destinations Des_No goes 0, 1, 2, 0. If EnemyStart_Pos is
    /// set, non-wrapping steps go there while Des_No still advances. If Victim is true, no new
    /// destination is set, but the state still returns to Idle_Walk.
    /// </summary>
    IEnumerator StayIdle_Turn()
    {
        EnemyNav.speed = 0;
        EnemyCurrentState_Var = 0;
        if (Game_Controller.Instance.LevelNo == 0)
        {
            yield return new WaitForSeconds(6.5f);
        }
        else
        {
            yield return new WaitForSeconds(4.5f);
        }
        if (Des_No != Enemy_Destinations.Length - 1 && Victim == false)
        {
            Des_No++;
            if (EnemyNav.isActiveAndEnabled)
            {
                if (EnemyStart_Pos != null)
                {
                    EnemyNav.SetDestination(EnemyStart_Pos.transform.position);
                }
                else
                {
                    EnemyNav.SetDestination(Enemy_Destinations[Des_No].transform.position);
                }
            }
        }
        else if (Victim == false)
        {
            Des_No = 0;
            if (EnemyNav.isActiveAndEnabled)
            {
                EnemyNav.SetDestination(Enemy_Destinations[0].transform.position);
            }
        }
        // Returns Update to the patrol branch.
        Enemy_CurrentState = Enemy_Behavior.Idle_Walk;
    }

    /// <summary>
    /// Only "Left" and "Right" play a turn trigger, but any Side sets EnemyBeingGrabbed, which
    /// later stops OpenEyes from turning Enemy_E and FC back on.
    /// </summary>
    public void EnemyTurn(string Side)
    {
        if (Side == "Left")
        {
            Enemy_Anim.SetTrigger("TurnL");
        }
        else if (Side == "Right")
        {
            Enemy_Anim.SetTrigger("TurnR");
        }
        EnemyBeingGrabbed = true;
    }

    /// <summary>
    /// Setting EnemyGrabbed drops the enemy out of Update's detection branch. Coroutines are
    /// cancelled and the Hand1, Knife_Bat and body colliders are disabled before it is attached to
    /// the grab point.
    /// </summary>
    public void EnemyGrabbed_Wall(string Side)
    {
        if (Side == "Left")
        {
            Enemy_Anim.SetTrigger("A_Left");
        }
        else if (Side == "Right")
        {
            Enemy_Anim.SetTrigger("A_Right");
        }
        EnemyGrabbed = true;
        StopAllCoroutines();
        Hand1.GetComponent<BoxCollider>().enabled = false;
        Knife_Bat.GetComponent<BoxCollider>().enabled = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        Enemy_Grabbed();
    }
    /// <summary>
    /// Parents the enemy to the parent of the player's Wall_GrabPos and copies that point's
    /// position and local rotation, so the enemy moves with that parent. It also clears the
    /// player's cover and wall-grab flags.
    /// </summary>
    public void Enemy_Grabbed()
    {
        EnemyGrabbed = true;
        gameObject.transform.parent = Player.GetComponent<Player_BehaviourController>().Wall_GrabPos.transform.parent;
        gameObject.transform.position = Player.GetComponent<Player_BehaviourController>().Wall_GrabPos.transform.position;
        gameObject.transform.localEulerAngles = Player.GetComponent<Player_BehaviourController>().Wall_GrabPos.transform.localEulerAngles;
        Player.GetComponent<Player_BehaviourController>().InCoverTurn_Check = false;
        Player.GetComponent<Player_BehaviourController>().In_Cover = false;
        Player.GetComponent<Player_BehaviourController>().WallGrab_Chk = false;
    }

    /// <summary>
    /// After unparenting, localPosition is in world space, so x and z stay and y takes the player's
    /// local y. Destroy_Assinated runs 1.5 s later, and the player's button state is released.
    /// </summary>
    public void Grab_Fall()
    {
        gameObject.transform.parent = null;
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, Player.gameObject.transform.localPosition.y,
        gameObject.transform.localPosition.z);
        Invoke("Destroy_Assinated", 1.5f);
        Player.GetComponent<Player_BehaviourController>().Btn_PressedChk = false;
        Player.GetComponent<Player_BehaviourController>().PlayerBehaviour_OnBtnReleased();
    }

    /// <summary>
    /// Disables the agent, cancels a pending patrol wait and plays Heard; MoveTowardSound runs 1.5
    /// s later. Setting SoundCall keeps MoveTowardSound from scheduling a second
    /// Play_EnemyWallSound.
    /// </summary>
    public void Enemy_Called(GameObject S_Obj)
    {
        EnemyNav.enabled = false;
        Enemy_CurrentState = Enemy_Behavior.Idle;
        StopCoroutine("StayIdle_Turn");
        Enemy_Anim.SetTrigger("Heard");
        Sound_Obj = S_Obj;
        Invoke("MoveTowardSound", 1.5f);
        Invoke("Play_EnemyWallSound", .35f);
        SoundCall = true;
    }

    /// <summary>
    /// Re-enables the agent and walks at speed 1 toward the stored Sound_Obj, which has to still
    /// exist when this runs. For anything other than a Rock(Clone), it sets Called and hides FC and
    /// Enemy_E until OpenEyes.
    /// </summary>
    public void MoveTowardSound()
    {
        EnemyNav.enabled = true;
        EnemyHeard = true;
        EnemyNav.speed = 1;
        EnemyCurrentState_Var = 0.5f;
        EnemyNav.SetDestination(Sound_Obj.transform.position);
        Enemy_CurrentState = Enemy_Behavior.Idle_Walk;
        Walk_Chk = true;
        if (Sound_Obj.name != "Rock(Clone)")
        {
            Called = true;
        }
        if (Sound_Obj.name != "Rock(Clone)")
        {
            if (FC.activeInHierarchy)
            {
                FC.SetActive(false);
            }
            if (Enemy_E.activeInHierarchy)
            {
                Enemy_E.SetActive(false);
            }
        }
        if (SoundCall == false)
        {
            
            Invoke("Play_EnemyWallSound", .45f);
            SoundCall = false;
        }
        
    }

    /// <summary>
    /// Skipped once EnemyBeingGrabbed is set, so a grabbed enemy's vision objects stay hidden.
    /// </summary>
    void OpenEyes()
    {
        if (EnemyBeingGrabbed == false)
        {
            Enemy_E.SetActive(true);
            FC.SetActive(true);
        }
       
    }
}
