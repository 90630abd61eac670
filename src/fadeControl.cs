/*
 * Fires the Animator's FadeIn trigger on start. The two coroutines fire FadeOut after 2 seconds
 * and FadeIn after 7 seconds, and Kill_Parent deactivates the object two levels up, so it needs an
 * Animator here and at least two parent levels.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class fadeControl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        gameObject.GetComponent<Animator>().SetTrigger("FadeIn");
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    IEnumerator Fade_Out()
    {
        yield return new WaitForSeconds(2);
        gameObject.GetComponent<Animator>().SetTrigger("FadeOut");
    }
    IEnumerator Fade_In()
    {
        yield return new WaitForSeconds(7);
        gameObject.GetComponent<Animator>().SetTrigger("FadeIn");
    }
    public void Kill_Parent()
    {
        gameObject.transform.parent.parent.gameObject.SetActive(false);
    }
}
