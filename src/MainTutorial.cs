/*
 * Runs a three-panel tutorial unless the "Tutorial_Shown" preference is 1. Panel 0 shows at start,
 * panel 1 once the player comes within 8 units of the first spawned enemy, and panel 2 when
 * Active_Panel3 is called. Panels 1 and 2 hide Gameplay and stop player movement, and the public
 * handlers hide each panel and reactivate Gameplay. Nothing here sets Tutorial_Shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainTutorial : MonoBehaviour
{
    public GameObject[] Panels;
    public GameObject Gameplay, Player, FirstEnemy;
    bool Done_Chk;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Tutorial_Shown") == 1)
            Gameplay.SetActive(true);
        else
            Panels[0].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("Tutorial_Shown") != 1 && !Done_Chk)
        {
            // The enemy is looked up by its clone name every frame until it exists, because it is
            // created at runtime.
            FirstEnemy = GameObject.Find("Enemy 1(Clone)");
            if (FirstEnemy != null)
            {
                float Distance = Vector3.Distance(Player.transform.position, FirstEnemy.transform.position);
                // A distance limit of 8 units means panel 1 appears while the enemy is still some
                // way off.
                if (Distance <= 8.0f)
                {
                 
                    Panels[1].SetActive(true);
                    Player_Controller.Instance.Move_Check = false;
                    Gameplay.SetActive(false);
                    // Done_Chk ends the check, so panel 1 shows only once per run.
                    Done_Chk = true;
                }
            }
        }
    }

    public void Start_Game()
    {
        Panels[0].SetActive(false);
        Gameplay.SetActive(true);
    }

    public void Enemy_Tutorial_Kill()
    {
        Panels[1].SetActive(false);
        Gameplay.SetActive(true);
        
    }

    public void Active_Panel3()
    {
        Gameplay.SetActive(false);
        Panels[2].SetActive(true);
        Player_Controller.Instance.Move_Check = false;
    }

    public void Find_KeyPad()
    {
        Gameplay.SetActive(true);
        Panels[2].SetActive(false);
    }
}
