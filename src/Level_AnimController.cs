/*
 * Chooses which opening to show for the current level. It plays a one-time intro for the third or
 * second level, otherwise that level's animation if one is set, otherwise starts gameplay
 * directly.
 */
using UnityEngine;

public class Level_AnimController : MonoBehaviour {

    public GameObject[] LevelAnimations;
    public GameObject Gameplay;
    public GameObject Third_Lvl_StartAnim;
    public GameObject Second_Level_Anim;
    int LevelNo;
	// Use this for initialization
	void Start () {
        // LevelNo is the zero-based saved "Level". Mission 2 adds 15, so any saved Level of 1 or
        // more lands at 15 or above and goes straight to gameplay.
        if (MissionSelectionUI.instance.Mission_No == 2)
            LevelNo = PlayerPrefs.GetInt("Level") - 1 + 15;
        else
            LevelNo = PlayerPrefs.GetInt("Level") - 1;
        
        if (LevelNo <= 2)
        {
            // FirstTime and SecFirstTime are set once their intros show, so later runs of levels 2
            // and 1 fall through to LevelAnimations.
            if (LevelNo == 2 && PlayerPrefs.GetInt("FirstTime", 0) == 0)
            {
                Third_Lvl_StartAnim.SetActive(true);
                PlayerPrefs.SetInt("FirstTime", 1);
            }

            else if (LevelNo == 1 && PlayerPrefs.GetInt("SecFirstTime", 0) == 0)
            {
                Second_Level_Anim.SetActive(true);
                PlayerPrefs.SetInt("SecFirstTime", 1);
            }

            else if (LevelAnimations[LevelNo] != null)
            {
                LevelAnimations[LevelNo].SetActive(true);
            }
            else
            {
                Gameplay.SetActive(true);
            }
        }
        else
        {
            Gameplay.SetActive(true);
        }
    }

	// Update is called once per frame
	void Update () {
		
	}

}
