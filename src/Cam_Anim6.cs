using UnityEngine;

/// <summary>
/// Only forwards fade triggers and hands over to no further shot.
/// </summary>
public class Cam_Anim6 : MonoBehaviour
{
    public GameObject Fader;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void FadeIn()
    {
        Fader.GetComponent<Animator>().SetTrigger("FadeIn");
    }
    public void FadeOut()
    {
        Fader.GetComponent<Animator>().SetTrigger("FadeOut");
    }
}
