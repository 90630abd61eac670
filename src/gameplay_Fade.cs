/*
 * Starts a fade by firing the "FadeIn" trigger on this object's Animator.
 */
using UnityEngine;

public class gameplay_Fade : MonoBehaviour
{
    public void FadeIn()
    {
        GetComponent<Animator>().SetTrigger("FadeIn");
    }
}
