/*
 * Drives one enemy's animation, movement and combat in a Unity scene. Alert sets a stopping range
 * by weapon type and sends the NavMeshAgent toward the player. After one second it starts a
 * coroutine loop: Attack holds the attack animator bool for Attack_Time, then Stop_Attack clears
 * it, waits 2.5 seconds and starts Attack again, and only StopAllCoroutines ends or resets this
 * loop. Enemy_Health lowers health, plays hit reactions and calls Enemy_Death at zero, which hides
 * the weapon and reports the kill through Destroy_This. FixedUpdate eases a shared value into
 * every weapon's blend tree, and StartFlash and EndFlash spawn bullets and muzzle effects for
 * armed types.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;


public class EnemyCommonBehaviour : MonoBehaviour
{
    /// <summary>
    /// Weapon kind; it picks the stopping range in Alert, which weapon object is hidden in
    /// Destroy_This, and whether StartFlash fires a pistol or rifle bullet.
    /// </summary>
    public enum State
    {
    Unarmed,
    Knife_Or_Rod,
    Pistol,
    Rifle,

    }
    public State EnemyType;

    public enum Enemy_Behavior
{
    Attacking,
    Running,
    Idle_Walk,
    Alert,
    Idle
};
    
    /// <summary>
    /// Only Alert assigns this in the code here, always to Alert.
    /// </summary>
    public Enemy_Behavior Enemy_CurrentState;

    [HideInInspector]
    public Animator Enemy_Anim;

    [HideInInspector]
    public bool Walk_Chk, Distance_Chk, Alert_Chk, Death_Chk, Died;

    public GameObject EnemyStart_Pos,Player, Enemy_E, Hand1,Hand2, Knife_Bat, Pistol, PistolMuzzle, Bullet, BloodEffect, Canvas,Stealth_Pos;


    public GameObject FC, EnemyHat;

   public GameObject[] Rifle,Muzzles,Enemy_Destinations,FACES,HAIR;
    GameObject B;

    /// <summary>
    /// Name of the animator bool that Attack sets and that Stop_Attack and
    /// Diactive_AllAnimationBools clear.
    /// </summary>
    [HideInInspector]
    public string Enemy_Attack;

    [HideInInspector]
    public float  Distance, Enemys_Distance, Attack_Time, EnemyHealth;
    [HideInInspector]
    public NavMeshAgent EnemyNav;
    /// <summary>
    /// EnemyLastState_Var eases toward EnemyCurrentState_Var in FixedUpdate; Run_Behind_Player sets
    /// the target to 1 and Stop_Attack sets it to 0.
    /// </summary>
    [HideInInspector]
    public float  BlendValue, EnemyCurrentState_Var, EnemyLastState_Var;

    public bool First_Enemy,Victim;

   /// <summary>
   /// Indexed directly: 0 to 2 hit, 5 shot, 7 alert, 8 to 9 death, 10 bone break, 11 to 14 wall, so
   /// the array needs at least 15 clips.
   /// </summary>
   public AudioClip[] EnemySounds;

    /// <summary>
    /// For rifle enemies Weapon_No indexes both Rifle and Muzzles and picks the animation speed and
    /// bullet type, so it must be valid in both arrays.
    /// </summary>
    public  int Weapon_No, WalkTime,Des_No;

    /// <summary>
    /// Set by Enemy_Death; together with Death_Chk it keeps Enemy_Health from starting a second
    /// death.
    /// </summary>
    bool Death;


    void Start()
    {  
      

            }

    void FixedUpdate()
    {

        // Easing stops once the value reaches 1 or death has begun. At a 0.02 step the lerp factor
        // is 7.5 * 0.02 = 0.15, so from 0 toward 1 the value goes 0.15, then 0.2775.
        if (EnemyLastState_Var<1 && !Death_Chk)
        {
            EnemyLastState_Var = Mathf.Lerp(EnemyLastState_Var, EnemyCurrentState_Var, 7.5f * Time.fixedDeltaTime);
            AllBlendTrees_ValueChanger(EnemyLastState_Var);


                }
        }

    public IEnumerator Attack()
    { 
        Enemy_Anim.SetBool(Enemy_Attack, true);
       

        // Rifle variants play the attack clip at different speeds: weapon 0 at 1.25x, 1 at 6x, 2
        // at 7x; any other number keeps the current speed.
        if(EnemyType==State.Rifle)
        {
            switch (Weapon_No)
            {
                case 0:
                    Enemy_Anim.speed = 1.25f;
                    break;
                case 1:

                    Enemy_Anim.speed = 6f;

                    break;
                case 2:
                    Enemy_Anim.speed = 7f;
                    break;
            
            }
              
        }
       
        // After Attack_Time seconds control passes to Stop_Attack; the two coroutines keep
        // starting each other until StopAllCoroutines runs.
        yield return new WaitForSeconds(Attack_Time);
        StartCoroutine(Stop_Attack());
    }

    public IEnumerator Stop_Attack()
    {
        
        Enemy_Anim.SetBool(Enemy_Attack, false);
        // A target of 0 only has an effect while the eased value is still below 1, since
        // FixedUpdate stops easing at 1.
        EnemyCurrentState_Var = 0;
        Enemy_Anim.speed = 1f;
        // Pause between attack bursts before the next Attack.
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(Attack());
    }
    public void MoveToSound()
    { 
            
    }

    public void Alert()
    {
       Enemy_Anim.SetTrigger("Alert");
        Diactive_AllAnimationBools();
      

        // Stopping distance grows with weapon reach, from 1.3 unarmed to 7.5 for rifles; knife
        // users stop at 1.35 but get an Enemys_Distance of 1.45.
        switch (EnemyType)
        {
            case State.Unarmed:
                EnemyNav.stoppingDistance = 1.3f;
                Enemys_Distance = 1.3f;
               
                break;
            case State.Knife_Or_Rod:
                EnemyNav.stoppingDistance = 1.35f;
                Enemys_Distance = 1.45f;
                break;
            case State.Pistol:
                EnemyNav.stoppingDistance = 4.5f;
                Enemys_Distance = 4.5f;
                break;
            case State.Rifle:
                EnemyNav.stoppingDistance = 7.5f;
                Enemys_Distance = 7.5f;


                break;
        }
        // SetDestination needs an active, enabled agent; death and the stealth attack disable it.
        if(EnemyNav.isActiveAndEnabled)
        EnemyNav.SetDestination(Player.transform.position);

        Enemy_CurrentState = Enemy_Behavior.Alert;
        // These effects run on the first alert only: sound 7 plays and Enemy_E and FC are hidden,
        // and later calls skip them.
        if(!Alert_Chk)
        {
            Play_Sound(EnemySounds[7]);
            Alert_Chk = true;
            Enemy_E.SetActive(false);
            FC.SetActive(false);

        }
        gameObject.GetComponent<BoxCollider>().enabled = true;

        // The attack loop starts after a one-second delay, through AttackNow.
        StartCoroutine(AttackNow());
    }

   public IEnumerator AttackNow()
    {
        yield return new WaitForSeconds(1f);        
        StartCoroutine(Attack());
    }

    public void Run_Behind_Player()
    {
        Enemy_Anim.speed = 1f;
        Diactive_AllAnimationBools();
        // A target of 1 drives the blend trees upward in FixedUpdate.
        EnemyCurrentState_Var = 1;

    }

    public void Diactive_AllAnimationBools()
    {
        Enemy_Anim.SetBool(Enemy_Attack, false);
    }


    #region Enemy_Hit_n_Death

   public void Enemy_Health(float D,string HitObj)
    {
        // Damage is ignored once death has started.
        if (!Death_Chk && !Death)
        {
                // If health is already at or below zero, a new hit goes straight to death without
                // subtracting.
                if (EnemyHealth <= 0)
                {
                    Death_Chk = true;
                    Enemy_Death();
                    print("D1");
                }

                else if (EnemyHealth > 0 && !Death_Chk)
                {
                    EnemyHealth -= D;
                    if (EnemyHealth <= 0)
                    {
                        Death_Chk = true;
                        Enemy_Death();
                        print("D2");
                    }
                    else
                        if (!Death_Chk)
                    {
                        Enemy_Anim.SetTrigger("Hit");
                        Hit();
                    }
                }
          
        }
        // Health is read as out of 100, so 70 health gives 0.7; the value is clamped to 0..1, so
        // overkill shows an empty bar.
        var fillAmount = EnemyHealth / 100;

        GetComponent<EnemyLocator>().updateBarValue(Mathf.Clamp(fillAmount, 0, 1));


    }

  public  void Enemy_Death()
    {
        Death = true;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        // StartCoroutine runs Stop_Attack up to its first wait right away, so the bool is cleared
        // and the speed reset now; the StopAllCoroutines below cancels its 2.5 second wait, so
        // Attack never restarts.
        StartCoroutine(Stop_Attack());
        Enemy_Anim.SetBool("Death", true);
        GetComponent<EnemyLocator>().DestroyHealthBar();

        StopAllCoroutines();


        EnemyNav.enabled = false;
        // Random.Range with ints excludes the upper bound, so clip 8 or 9 plays.
        Play_Sound(EnemySounds[Random.Range(8, 10)]);
        Destroy_This();
        BloodEffect.GetComponent<ParticleSystem>().Play();



        
    }

    void Destroy_This()
    {
        // Unarmed enemies have no weapon object to hide.
        switch (EnemyType)
        {
            case State.Knife_Or_Rod:
                Knife_Bat.SetActive(false);
                break;
            case State.Pistol:
                Pistol.SetActive(false);
                break;
            case State.Rifle:
                Rifle[Weapon_No].SetActive(false);
                break;

        }
        // Every enemy except one named PatrolOfficer is passed to Game_Controller's Enemy_Count;
        // that one is destroyed 2.5 seconds later instead.
        if (gameObject.name != "PatrolOfficer")
            Game_Controller.Instance.Enemy_Count(gameObject);
        else
            Destroy(gameObject,2.5f);
    }
    #endregion

    // Blend tree all Values Changer
    void AllBlendTrees_ValueChanger(float Val)
    {
        // The same value goes to all four parameters so whichever weapon's blend tree is in use
        // follows it.
        Enemy_Anim.SetFloat("Unarmed", Val);
        Enemy_Anim.SetFloat("Knife", Val);
       Enemy_Anim.SetFloat("Pistol", Val);
      Enemy_Anim.SetFloat("Rifle", Val);
    }

   public void StartFlash()
    {
        switch(EnemyType)
        {
            case State.Pistol:
                PistolMuzzle.SetActive(true);
                PistolMuzzle.GetComponent<ParticleSystem>().Play();
                // The bullet spawns at the muzzle, takes the enemy's rotation and is named
                // EnemyBullet.
                B = Instantiate(Bullet, PistolMuzzle.transform.position, gameObject.transform.rotation);
                B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.PistolBullet;
                B.name = "EnemyBullet";
                break;

            case State.Rifle:
                Muzzles[Weapon_No].SetActive(true);
                Muzzles[Weapon_No].GetComponent<ParticleSystem>().Play();
                B = Instantiate(Bullet, Muzzles[Weapon_No].transform.position, gameObject.transform.rotation);
                B.name = "EnemyBullet";
                // Rifle variants map to bullet types: 0 rifle, 1 SMG, 2 machine gun; any other
                // number leaves the prefab's type.
                switch(Weapon_No)
                {
                    case 0:
                        B.GetComponent<Bullet_Move>().BT = Bullet_Move.BulletType.RifleBullet;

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

        // The shot sound plays for every type, unarmed and melee included.
        Play_Sound(EnemySounds[5]);
    }


   /// <summary>
   /// Undoes StartFlash's muzzle effect for the same weapon; unarmed and melee types do nothing
   /// here.
   /// </summary>
   public void EndFlash()
    {
        switch (EnemyType)
        {
            case State.Pistol:
                PistolMuzzle.GetComponent<ParticleSystem>().Stop();
                PistolMuzzle.SetActive(false);
                break;

            case State.Rifle:
                Muzzles[Weapon_No].GetComponent<ParticleSystem>().Stop();
                Muzzles[Weapon_No].SetActive(false);
                break;
        }
    }


    #region  Enemy_Sound_Play

    public void Hit()
    {
        Play_Sound(EnemySounds[Random.Range(0, 3)]);
        BloodEffect.GetComponent<ParticleSystem>().Play();

        // A hit restarts the attack cycle at its attack phase and drops any pending pause or
        // delayed start.
        StopAllCoroutines();
        StartCoroutine(Attack());
    }

    public void Play_Sound(AudioClip S)
    {
        // Every enemy sound is gated by Constants.isSoundOn.
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(S);
        }
    }

    public void Play_EnemyWallSound()
    {
        if (Constants.isSoundOn())
        {
            // Picks a random clip from 11 to 14, since the upper bound is excluded.
            gameObject.GetComponent<AudioSource>().PlayOneShot(EnemySounds[Random.Range(11, 15)]);
        }
    }
    #endregion

    public void Stealth_Assasinaiton()
        {
       // Ends the attack loop so it cannot restart during the stealth animation.
       StopAllCoroutines();
        // The hand and melee weapon colliders are turned off, and so is the body collider below.
        Hand1.GetComponent<BoxCollider>().enabled = false;
        Knife_Bat.GetComponent<BoxCollider>().enabled = false;
        Enemy_Anim.SetTrigger("StealthAttack");
        EnemyNav.enabled = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;

    }

    public void Stop_Assination()
    {
        Enemy_Anim.SetTrigger("StealthAlert");
        
        // The agent is enabled before Alert so that its SetDestination check passes.
        EnemyNav.enabled = true;
        gameObject.GetComponent<BoxCollider>().enabled = true;
        Alert();
        // Alert's delayed attack gives way to this one, so one attack loop runs.
        StopAllCoroutines();
        StartCoroutine(Attack());
    }

    public void Bone_BreakSound()
    {
        //audio clip 10
        Play_Sound(EnemySounds[10]);

    }

   public void Destroy_Assinated()
    {
        // This only hides the weapon and reports or destroys the object; it does not set Death or
        // play any sound or blood effect.
        Destroy_This();

        }

    


}
