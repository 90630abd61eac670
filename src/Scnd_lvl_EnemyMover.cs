/*
 * Provides the steps of a second-level cutscene. They play a sound by index, open the door,
 * trigger Player's "Idle", start Enemy walking with the Walk trigger and hoMove.StartMove, and
 * fade through gameplay_Fade. StartGameplay switches to play: it hides every object in UItoOff,
 * turns on GameplayCam and Gameplay, and turns off Parent.
 */
using UnityEngine;

public class Scnd_lvl_EnemyMover : MonoBehaviour
{
    public GameObject Enemy, Fader,Gameplay,Parent,GameplayCam,CamCollider,Door,Player;
    public GameObject[] UItoOff;
    public AudioClip[] Sounds;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// S must be a valid index into Sounds, and this object needs an AudioSource.
    /// </summary>
    public void PlaySound(int S)
    {
        this.gameObject.GetComponent<AudioSource>().PlayOneShot(Sounds[S]);
    }
    public void OpenDoor()
    {
        Door.GetComponent<Animator>().enabled = true;
    }
    public void LookAround()
    {
        Player.GetComponent<Animator>().SetTrigger("Idle");
    }
    public void Move()
    {
        Enemy.GetComponent<Animator>().SetTrigger("Walk");
        Enemy.GetComponent<hoMove>().StartMove();
    }
    public void Fade(int n)
    {
        Fader.GetComponent<gameplay_Fade>().FadeIn();
    }
    public void StartGameplay()
    {
        foreach (GameObject o in UItoOff)
        {
            o.SetActive(false);
        }
       
        // CamCollider is turned off only when the parent's name is exactly "2ndLevel_SceneB".
        if (this.gameObject.transform.parent.gameObject.name == "2ndLevel_SceneB")
        {
            CamCollider.SetActive(false);
        }
        GameplayCam.SetActive(true);
        Gameplay.SetActive(true);
        // This comes last because Parent may hold this object; turning it off first would still
        // let this call finish.
        Parent.SetActive(false);
    }

}
