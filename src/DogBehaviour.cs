/*
 * Drives a dog enemy on a NavMesh that either idles in place or patrols the Des waypoints in
 * order. It switches to a chase once the player is within 6 units and attacks within 1.075 units.
 * Update reads the player distance each frame and reacts to the Walk, Alert_Chk, Run_Chk, Hit_Chk
 * and Death_Chk flags, which the coroutines and handlers also set. OnCollisionEnter turns player
 * hands, the bar and bullets into damage through Dog_Health, which either plays a hit reaction or
 * kills the dog and destroys it 2.5 seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class DogBehaviour : MonoBehaviour
{
    public GameObject Player;
    public GameObject BloodEffect;
    public GameObject body;
    private Animation Anim;
    public StartBehviour SB;
    public enum StartBehviour { Idle, Walking };

    private NavMeshAgent Nav;
    public bool Alert_Chk;
    private bool Walk;
    private bool Run_Chk;
    private bool Col_Chk;
    private bool Hit_Chk;
    private bool Death_Chk;
    private int Des_No;
    /// <summary>
    /// Set to 100 in Start and reduced only through Dog_Health.
    /// </summary>
    private float health;

    public BoxCollider Jaw;

    /// <summary>
    /// Patrol waypoints are visited through Des_No, which wraps back to 0 after the last one.
    /// </summary>
    public GameObject[] Des;

    /// <summary>
    /// The sounds are read as 0 for the chase bark, 1 for an attack, 2 for hurt and 3 for death.
    /// Each use checks only that the array is not empty.
    /// </summary>
    public AudioClip[] DogSounds;
    AudioSource AS;
    // Use this for initialization
    private void Start()
    {
        // The player is looked up by the object name "Player".
        Player = GameObject.Find("Player");
        Anim = gameObject.GetComponent<Animation>();
        Nav = gameObject.GetComponent<NavMeshAgent>();
        Des_No = 0;
        Walk = true;
        Col_Chk = true;
        switch (SB)
        {
            case StartBehviour.Idle:
                int _randomIdle = Random.Range(0, 2);
                if (_randomIdle == 0)
                {
                    Anim.Play("IdleA");
                }
                else
                {
                    Anim.Play("ProneIdle");
                }
                break;
            case StartBehviour.Walking:
                Anim.Play("Walk");
                Nav.SetDestination(Des[Des_No].transform.position);
                break;
        }
        health = 100;
        gameObject.transform.parent = null;
        AS = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    private void Update()
    {
        float Player_Dist = Vector3.Distance(gameObject.transform.position, Player.transform.position);
        if (Player_Dist < 6 && Alert_Chk == false)
        {
            Alert();
        }

        // A waypoint counts as reached within stoppingDistance + 0.1. Clearing Walk makes
        // Stay_Idle start once per arrival rather than every frame.
        if (SB == StartBehviour.Walking && Nav.remainingDistance <= Nav.stoppingDistance + 0.1f && Walk == true && !Alert_Chk)
        {
            StartCoroutine("Stay_Idle");
            Walk = false;
        }

        if (Hit_Chk == false && Death_Chk == false)
        {
            // Attack starts only on the frame Run_Chk goes true, and the Attack loop then keeps
            // itself going.
            if (Player_Dist < 1.075f && Alert_Chk == true)
            {
                if (Run_Chk == false)
                {
                    StartCoroutine(Attack());
                }

                Run_Chk = true;
            }
            else if (Run_Chk == true && Player_Dist > 1.075f)
            {
                // StopAllCoroutines cancels the self-restarting Attack loop before the dog goes
                // back to running.
                StopAllCoroutines();
                Anim.Play("Run");
                Anim["Run"].speed = 0.75f;
                Nav.speed = 3f;
                Run_Chk = false;
                if (DogSounds.Length != 0)
                {
                    AS.PlayOneShot(DogSounds[0]);
                }
            }

            if (Alert_Chk == true)
            {
                Nav.SetDestination(Player.transform.position);
                gameObject.transform.LookAt(Player.transform.position);
            }
        }
        else
        {
            // A hit or dead dog is held still until Col_Return clears Hit_Chk.
            Nav.speed = 0f;
        }
    }
    private IEnumerator Attack()
    {
        Anim.Play("Graze");
        if (DogSounds.Length != 0)
        {
            AS.PlayOneShot(DogSounds[1]);
        }
        Active_Jaw();
        yield return new WaitForSeconds(3f);
        // The attack repeats every 3 seconds until StopAllCoroutines ends it.
        StartCoroutine(Attack());
    }
    public void Alert()
    {
        // Cancels a pending patrol pause, so the dog does not walk back to a waypoint mid-chase.
        StopCoroutine("Stay_Idle");
        Walk = false;
        Anim.Play("Run");
        Anim["Run"].speed = 0.75f;
        Nav.speed = 3f;
        // The stopping distance matches the 1.075 attack range in Update, so the agent halts where
        // the attack begins.
        Nav.stoppingDistance = 1.075f;
        Alert_Chk = true;
        if (DogSounds.Length != 0)
        {
            AS.PlayOneShot(DogSounds[0]);
        }
    }
    private IEnumerator Stay_Idle()
    {
        Nav.stoppingDistance = 0.8f;
        int _randomIdle = Random.Range(0, 2);
        if (_randomIdle == 0)
        {
            Anim.Play("IdleA");

        }
        else
        {
            Anim.Play("IdleA");
        }
        Nav.speed = 0;
        yield return new WaitForSeconds(2.5f);
        // Example with three waypoints: Des_No goes 0, 1, 2, then back to 0.
        if (Des_No != Des.Length - 1)
        {
            Des_No++;
        }
        else
        {
            Des_No = 0;
        }

        Nav.SetDestination(Des[Des_No].transform.position);
        Anim.Play("Walk");
        Nav.speed = 1;
        Walk = true;
    }
    private void OnCollisionEnter(Collision collision)
    {
        // Since && binds tighter than ||, "Bullet(Clone)" passes on its own. Hands and the bar
        // also need a root tagged "Player" and Col_Chk true.
        if ((collision.gameObject.name == "mixamorig:RightHand"
            || collision.gameObject.name == "mixamorig:LeftHand" || collision.gameObject.name == "Bar")
            && collision.gameObject.transform.root.tag == "Player"
            && Col_Chk == true || collision.gameObject.name == "Bullet(Clone)")
        {
            // LeftHand passes the filter but has no case here, so it deals no damage, though its
            // collider is still disabled below.
            switch (collision.gameObject.name)
            {
                case "mixamorig:RightHand":
                    Dog_Health(25f);
                    break;
                case "Bar":
                    Dog_Health(30);
                    break;
                case "Bullet(Clone)":
                    Dog_Health(40);
                    StartCoroutine(Return_Collision());
                    break;
            }
            // Disabling the hitting collider means one contact is counted once.
            collision.collider.enabled = false;
        }
    }
    private IEnumerator Return_Collision()
    {
        yield return new WaitForSeconds(0.5f);
        Col_Chk = true;
    }
    public void Hit()
    {
        // StopAllCoroutines also ends Attack and any Stay_Idle pause. Col_Return then lifts the
        // stun after 0.5 seconds and re-alerts an alerted dog.
        Hit_Chk = true;
        BloodEffect.GetComponent<ParticleSystem>().Play();
        Anim["Hit"].speed = 1.5f;
        Anim.Play("Hit");
        StopAllCoroutines();
        StartCoroutine(Col_Return());
    }
    private IEnumerator Col_Return()
    {
        StopCoroutine(Attack());
        yield return new WaitForSeconds(0.5f);
        Hit_Chk = false;
        Run_Chk = false;
        if (Alert_Chk)
        {
            // Back on its feet, an alerted dog takes up the chase again.
            Alert();
        }
    }
    public void Active_Jaw()
    {
        Jaw.enabled = true;
    }
    public void Deactive_Jaw()
    {
        Jaw.enabled = false;
    }
    private void Dog_Health(float Damage)
    {
        // Example: at 100 health, bar hits of 30 leave 70, 40 and 10. A fourth hit gives -20, and
        // the recursive call then takes this death branch, where the damage argument is unused.
        if (health <= 0)
        {
            print("Die");
            StopAllCoroutines();
            Anim.Play("FallDown");
            if (DogSounds.Length != 0)
            {
                AS.PlayOneShot(DogSounds[3]);
            }
            Death_Chk = true;
            // Turning off the dog's own BoxCollider stops further collision hits during the 2.5
            // seconds before it is destroyed.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Destroy(gameObject, 2.5f);
        }
        else
        {
            print("Hit");
            health = health - Damage;
            if (health <= 0)
            {
                Dog_Health(50f);
            }
            else
            {
                Hit();
                if (DogSounds.Length != 0)
                {
                    AS.PlayOneShot(DogSounds[2]);
                }
            }
        }
    }
}
