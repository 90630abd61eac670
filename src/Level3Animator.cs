/*
 * Runs a slowed-down cover tutorial. The player walks forward until stopWalk_Idle, then buttons
 * and pointers guide taking cover, moving right, calling the enemy and grabbing. Update moves the
 * player and the enemy according to the Walk, Right and EnemyWalk flags that the public steps
 * toggle. Start slows three animators and the global time scale. Call_Gameplay restores the time
 * scale and hands over to Gameplay.
 */
using UnityEngine;

public class Level3Animator : MonoBehaviour
{
    public GameObject Player, Enemy, Canvas, Cover_Btn, CoverOut_Btn, 
        L_btn, R_btn, Call_Btn,Grab_Btn, Enemypos;
    public GameObject Fader, Gameplay;
    public GameObject[] Pointers,Msg;
    bool Right,EnemyWalk;
    bool Walk=true;
	// Use this for initialization
	void Start () {
        Slow_Animators();
        // A timeScale of 0.75 also shrinks Time.deltaTime, so the movements in Update slow with it
        // until Call_Gameplay sets it back to 1.
        Time.timeScale = 0.75f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Walk)
        {
            Player.transform.Translate(Vector3.forward * Time.deltaTime * 0.5f);
        }

        if (Right)
        {
            // Vector3.left is in the player's local space, at 0.15 units per scaled second.
            Player.transform.Translate(Vector3.left * Time.deltaTime * 0.15f);
        }
        if(EnemyWalk)
        {
            Enemy.transform.Translate(Vector3.forward * Time.deltaTime * 0.5f);
            Vector3 dir = Enemypos.transform.position - Enemy.transform.position;
            dir.y = 0.0f;
            Quaternion rot = Quaternion.LookRotation(dir);
            // Lerp with t of 1 returns rot itself, so the enemy snaps to face Enemypos every
            // frame.
            Enemy.transform.localRotation = Quaternion.Lerp(gameObject.transform.localRotation, rot, 1.0f);
        }
    }

    public void stopWalk_Idle()
    {
        Walk = false;
        Player.GetComponent<Animator>().SetTrigger("StandIdle");

        Canvas.SetActive(true);
        Cover_Btn.SetActive(true);
    }

    public void TakeCover()
    {
        Player.GetComponent<Animator>().SetTrigger("TakeCover");

        Cover_Btn.SetActive(false);
        CoverOut_Btn.SetActive(true);
        L_btn.SetActive(true);
        R_btn.SetActive(true);
        Call_Btn.SetActive(true);
        DeActive_Pointers(0);
    }

    public void Slow_Animators()
    {
        // Needs an Animator on this object, on Enemy and on Player.
        GetComponent<Animator>().speed = 0.5f;
        Enemy.GetComponent<Animator>().speed = 0.5f;
        Player.GetComponent<Animator>().speed = 0.5f;
    }

    public void turnRight()
    {
        Player.GetComponent<Animator>().SetTrigger("TurnRight");

        Active_Pointers(1);
    }

    public void MoveRight()
    {
        Player.GetComponent<Animator>().SetBool("MoveRight", true);
        Right = true;
    }

    public void CallEnemy()
    {
        // CallEnemy only ends the rightward move; the enemy starts walking when Enemy_Move runs.
        Player.GetComponent<Animator>().SetBool("MoveRight", false);
        Right = false;
    }

    public void Enemy_Move()
    {
        Call_Btn.SetActive(false);
        Enemy.GetComponent<Animator>().SetBool("Walk",true);
        EnemyWalk = true;
    }

    public void Enemy_Stop()
    {
        Enemy.GetComponent<Animator>().SetBool("Walk", false);
        Grab_Btn.SetActive(true);
        EnemyWalk = false;
        Active_Pointers(3);
    }
    /// <summary>
    /// P indexes Pointers: pointer 0 is hidden in TakeCover, 1 is shown in turnRight and 3 in
    /// Enemy_Stop.
    /// </summary>
    public void Active_Pointers(int P)
    {
        Pointers[P].SetActive(true);
    }
    public void DeActive_Pointers(int P)
    {
        Pointers[P].SetActive(false);
    }

    public void Active_Msgs(int m)
    {
        Msg[m].SetActive(true);
    }

    public void DeActive_Msgs(int m)
    {
        Msg[m].SetActive(false);
    }

    public void Call_Fader()
    {
        Fader.GetComponent<Animator>().SetTrigger("FadeIn");
    }

    public void Call_Gameplay()
    {
        Time.timeScale = 1.0f;
        Gameplay.SetActive(true);
        // Deactivating the parent also deactivates this object, so Update stops running.
        transform.parent.gameObject.SetActive(false);
    }
}
