/*
 * Scripts a captured-player cutscene whose steps are public methods that take an int. The enemy
 * walks along a hoMove path, stops and turns to face the player, kicks, then walks back to a
 * return point, with door, fade and sound cues along the way. FixedUpdate applies the two steering
 * flags those steps set. StartGameplay ends the scene by swapping UI objects for gameplay objects.
 * Start needs objects named Enemy, Captured_Player and Return_Point.
 */
using UnityEngine;

public class Level1_EnemyAnimCon : MonoBehaviour {

    Animator Anim;
    hoMove HM;
    bool LookAtPlayer, LookAtReturnPoint;
    GameObject Player, Enemy, ReturnPoint;
    public GameObject[] Gameplay, UItoOff;
    public GameObject Door, Fader, Parent;
    public AudioClip[] Sounds;
	// Use this for initialization
	void Start () {
        Enemy = GameObject.Find("Enemy");
        Anim = Enemy.GetComponent<Animator>();
        HM = Enemy.GetComponent<hoMove>();
        Player = GameObject.Find("Captured_Player");
        ReturnPoint = GameObject.Find("Return_Point");
    }

    private void FixedUpdate()
    {
        if (LookAtPlayer)
        {
            Vector3 dir = Player.transform.position - Enemy.transform.position;
            // Zeroing y keeps the turn on the horizontal plane, so the enemy yaws without tilting.
            dir.y = 0.0f;
            Quaternion rot = Quaternion.LookRotation(dir);
            // A factor of 2.5 times deltaTime eases the turn toward the player; the walk back
            // turns faster, at 7.5.
            Enemy.transform.rotation = Quaternion.Lerp(Enemy.transform.rotation, rot, 2.5f * Time.deltaTime);
        }

        if (LookAtReturnPoint)
        {
            Vector3 dir = ReturnPoint.transform.position - Enemy.transform.position;
            dir.y = 0.0f;
            Quaternion rot = Quaternion.LookRotation(dir);
            Enemy.transform.rotation = Quaternion.Lerp(Enemy.transform.rotation, rot, 7.5f * Time.deltaTime);
            // Translate moves along the enemy's own forward axis at 1 unit per second, so its path
            // curves toward the point as it turns. It keeps moving until StopMove clears the flag.
            Enemy.transform.Translate(Vector3.forward * Time.deltaTime*1.0f);
        }
    }

    public void PlaySound(int S)
    {
        GetComponent<AudioSource>().PlayOneShot(Sounds[S]);
    }

    /// <summary>
    /// The int argument is not read here or in the other step methods.
    /// </summary>
    public void Walkin(int n)
    {
        Anim.SetTrigger("Walk");
        HM.StartMove();
    }

    public void StopWalk(int n)
    {
        Anim.SetTrigger("Idle");
        HM.Stop();
        HM.enabled = false;
        LookAtPlayer = true;
    }

    public void Kick(int n)
    {
        Anim.SetTrigger("Kick");

        Player.GetComponent<Animator>().SetTrigger("Kick_Hit");
        // Clearing the flag freezes the enemy's facing at the moment of the kick.
        LookAtPlayer = false;
    }


    public void MoveBack(int n)
    {
        Anim.SetTrigger("Walk");
        LookAtReturnPoint = true;
    }

    public void StopMove(int n)
    {
        Anim.SetTrigger("Idle");
        LookAtReturnPoint = false;
    }

    public void PlayerStand(int n)
    {
        Player.GetComponent<Animator>().SetTrigger("Stand");
    }


    public void OpenDoor(int n)
    {
        Door.GetComponent<Animator>().SetTrigger("OpenDoor");
    }

    public void CloseDoor(int n)
    {
        Door.GetComponent<Animator>().SetTrigger("CloseDoor");
    }

    public void Fade(int n)
    {
        Fader.GetComponent<gameplay_Fade>().FadeIn();
    }

    public void StartGameplay()
    {
        foreach(GameObject go in UItoOff)
        {
            go.SetActive(false);
        }
        foreach(GameObject go in Gameplay)
        {
            go.SetActive(true);
        }
        // Disabling Parent last turns off the cutscene's root once gameplay is active.
        Parent.SetActive(false);
    }
}
