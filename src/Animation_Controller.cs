/*
 * Chooses at scene start between a cutscene and direct gameplay, using two saved integer keys.
 * When "Lvl3" is positive and "Level" equals 3, it hides area, shows Animation and increments
 * "Lvl3"; otherwise it shows Gameplay and area. OnDisable re-shows area under the same condition.
 */
using UnityEngine;

public class Animation_Controller : MonoBehaviour
{
    public GameObject Animation;
    public GameObject Gameplay;
    public GameObject area;

  

    // Use this for initialization
    void Start ()
    {
		if (AdsManager.Instance)
        {
            AdsManager.Instance.HideBanner();

        }
        print(PlayerPrefs.GetInt("Level"));
        print(PlayerPrefs.GetInt("Lvl3", 0));
        if ( PlayerPrefs.GetInt("Lvl3", 0)>0 && PlayerPrefs.GetInt("Level") ==3)
        {
            area.SetActive(false);
            Animation.SetActive(true);
            // The count only grows on runs that took the cutscene branch, so once it is positive
            // every later level-3 start plays the cutscene again.
            PlayerPrefs.SetInt("Lvl3", PlayerPrefs.GetInt("Lvl3") + 1);
        }
        else
        {
            Gameplay.SetActive(true);
            area.SetActive(true);
        }

    }

    private void OnDisable()
    {
        if (PlayerPrefs.GetInt("Lvl3", 0) > 0 && PlayerPrefs.GetInt("Level") == 3)
        {
          // The Unity bool check is false for a destroyed object, so this skips area if it is
          // already gone during teardown.
          if(area)
                area.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update ()
    {
		
	}
}
