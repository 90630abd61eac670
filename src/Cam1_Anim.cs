/*
 * Plays a scripted prison-break sequence through public steps. Once P_Run sets Run, Update moves
 * Prisoner forward at 3.5 units per second. The other steps enable the gate and alarm Animators
 * and fire the fader's "FadeIn" trigger. Next_Anim hands over by activating Next and deactivating
 * this object's parent.
 */
using UnityEngine;

public class Cam1_Anim : MonoBehaviour
{
    public GameObject Prisoner;
    public GameObject jailGate;
    public GameObject Alarm;
    public GameObject Fader;
    public GameObject Next;
    private bool Run = false;


	// Use this for initialization
	void Start ()
    {
		
	}

	// Update is called once per frame
	void Update ()
    {
        if (Run) //run prpritory to true
        {
            Prisoner.transform.Translate(Vector3.forward * Time.deltaTime * 3.5f);
        }
    }


    public void P_Run()
    {
        Run = true;
    }

    public void OpenGate()
    {
        jailGate.GetComponent<Animator>().enabled = true;
    }

    public void CallAlarm()
    {
        Alarm.GetComponent<Animator>().enabled = true;        
    }

    public void FadeIn()
    {
        Fader.GetComponent<Animator>().SetTrigger("FadeIn");
    }
    public void Next_Anim()
    {
        Next.SetActive(true);
        // Turning off the parent also stops this component's Update, so Prisoner stops moving once
        // the next shot starts.
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }
}
