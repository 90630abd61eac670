/*
 * Runs a second cutscene shot with the same step pattern. P_Run starts Prisoner moving forward at
 * 3.5 units per second. OpenGate and CallAlarm switch on the Gate and Light Animators, and FadeIn
 * and FadeOut fire the matching fader triggers. Next_Anim activates Next and disables this
 * object's parent.
 */
using UnityEngine;

public class Cam_Anim2 : MonoBehaviour
{
    public GameObject Prisoner;
    public GameObject Gate;
    public GameObject Light;
    public GameObject Fader;
    public GameObject Next;
    [Space]


    private bool Run = false;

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
        Gate.GetComponent<Animator>().enabled = true;
    }

    public void CallAlarm()
    {
        Light.GetComponent<Animator>().enabled = true;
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
        // The parent must not be Next or one of its ancestors, or the shot just shown would be
        // hidden again.
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }
}
