/*
 * Runs a chase shot that starts at once, because Run is true from the start. Each frame Prisoner
 * and every dog move forward at 3 units per second. Start sets Prisoner's Animator speed to 1, so
 * it needs an Animator on Prisoner. P_Run only sets Run to true again.
 */
using UnityEngine;

public class Cam_Anim4 : MonoBehaviour
{
    public GameObject Prisoner;
    public GameObject Fader;
    public GameObject Next;
    public GameObject[] Dogs;
    private bool Run = true;

    

    // Use this for initialization
    void Start ()
    {
        Prisoner.GetComponent<Animator>().speed = 1f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Run) //run prpritory to true
        {
            Prisoner.transform.Translate(Vector3.forward * Time.deltaTime * 3f);
            // The dogs share Prisoner's speed, so the gaps between them stay the same for as long
            // as the shot runs.
            for (int i = 0; i < Dogs.Length; i++)
            {
                Dogs[i].transform.Translate(Vector3.forward * Time.deltaTime * 3f);
            }
        }
    }
    public void P_Run()
    {
        Run = true;
    }

    public void FadeIn()
    {
        Fader.GetComponent<Animator>().SetTrigger("FadeIn");
    }
    public void FadeOut()
    {
        Fader.GetComponent<Animator>().SetTrigger("FadeOut");
    }
    public void Next_Anim()
    {
        Next.SetActive(true);
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }
}
