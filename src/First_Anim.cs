/*
 * Shows the intro only while the "FirstAnim" PlayerPrefs key is unset or 0, stops the music and
 * marks the intro as seen. Otherwise it enables the level controller and hides itself at once, as
 * Start_GamePlay also does.
 */
using UnityEngine;

public class First_Anim : MonoBehaviour
{
    public GameObject Level_AController;
    public GameObject FirstAnim;
    public GameObject G_Btn;
    private void Awake()
    {
        if (PlayerPrefs.GetInt("FirstAnim", 0) == 0)
        {
            FirstAnim.SetActive(true);
            PlayerPrefs.SetInt("FirstAnim", 1);
            SoundController.instance.StopMusic();
        }
        else
        {
            Level_AController.SetActive(true);
            gameObject.SetActive(false);
        }
    }
    public void Start_GamePlay()
    {
        Level_AController.SetActive(true);
        gameObject.SetActive(false);
    }
}
