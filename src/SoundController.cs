/*
 * Plays music and button clicks through the AudioSource on this object. Music replaces the
 * source's clip and loops, while a click plays over it, and only when Constants.isSoundOn()
 * allows.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController instance;
    public AudioClip GamePlayMusic, ButtonClick;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void PlayInGameMusic()
    {
        AudioSource source = GetComponent<AudioSource>();
        source.clip = GamePlayMusic;
        source.loop = true;
        source.Play();
    }

    public void StopMusic()
    {
        GetComponent<AudioSource>().Stop();
    }

    public void PlayButtonClick()
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(ButtonClick);
        }
    }
}
