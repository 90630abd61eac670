/*
 * Handles the player reaching one of three interaction points, chosen by this object's name:
 * Laptop, Passcode or LockPickUp. On contact it hides the marker, stops player movement, aligns
 * the player and triggers an animation. After 1.5 seconds Open_locks shows the matching panel and
 * deactivates this object. OnEnable restores the collider, renderer, indicator and star and hides
 * the banner. A Passcode point shows MSG instead until Game_Controller reports the code found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lock_Changer : MonoBehaviour
{
    public GameObject Lock, CodePanel, Laptop, MSG, PlayerIndicator, Indi, Star;
    public GameObject[] OtherObjs;
    bool R_Chk;
    // Use this for initialization
    void Start()
    {
        // The "indi" preference makes Indi appear only the first time Start runs on this device.
        if (PlayerPrefs.GetInt("indi", 0) != 1)
        {
            Indi.SetActive(true);
            PlayerPrefs.SetInt("indi", 1);
        }
    }

    private void OnEnable()
    {
        GetComponent<BoxCollider>().enabled = true;
        GetComponent<MeshRenderer>().enabled = true;
        PlayerIndicator.SetActive(true);
        Star.SetActive(true);
        if(AdsManager.Instance)
        AdsManager.Instance.HideBanner();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.name == "Player")
        {
            if (gameObject.name == "Passcode" && !Game_Controller.Instance.FoundCode_Chk && !R_Chk)
            {
                MSG.SetActive(true);
                // Restarting the coroutine on every contact frame keeps MSG up until five seconds
                // after the last contact.
                StopCoroutine("Stop_MSg");
                StartCoroutine("Stop_MSg");
            }

            else
            {
                Star.SetActive(false);
                GetComponent<MeshRenderer>().enabled = false;
                // Disabling the collider ends further OnCollisionStay calls, so this branch runs
                // once per activation.
                GetComponent<BoxCollider>().enabled = false;
                // The player takes this point's rotation so it lines up with the interaction
                // animation.
                collision.gameObject.transform.rotation = gameObject.transform.rotation;
                StartCoroutine(Open_locks());
                Player_Controller.Instance.Move_Check = false;
                switch (gameObject.name)
                {
                    case "Laptop":
                        Game_Controller.Instance.Player_Lock_Rot("L");
                        break;

                    case "Passcode":
                            Game_Controller.Instance.Player_Lock_Rot("P");
                        break;

                    case "LockPickUp":
                        Game_Controller.Instance.Player_Lock_Rot("LP");
                        break;
                }
                
                for (int i = 0; i <= OtherObjs.Length- 1; i++)
                {
                    OtherObjs[i].SetActive(false);
                }

                // LockPickUp plays the OpenDoor trigger; the other two names play Laptop.
                if (this.gameObject.name == "LockPickUp")
                    GameObject.Find("Player").GetComponent<Animator>().SetTrigger("OpenDoor");
                else
                    GameObject.Find("Player").GetComponent<Animator>().SetTrigger("Laptop");

                collision.gameObject.GetComponent<Player_BehaviourController>().PlayerIdle_Aiming();
            }
        }
    }
    
    IEnumerator Stop_MSg()
    {
        yield return new WaitForSeconds(5.0f);
        MSG.SetActive(false);
    }

    IEnumerator Open_locks()
    {
        yield return new WaitForSeconds(1.5f);
        if (this.gameObject.name == "LockPickUp")
        {
            Lock.SetActive(true);
        }

        else if (this.gameObject.name == "Passcode")
        {
            CodePanel.SetActive(true);
            CodePanel.GetComponent<CodePanel>().enabled = true;
        }

        else if (this.gameObject.name == "Laptop")
        {
            Laptop.SetActive(true);
        }

        // After deactivation, OnEnable restores the hidden renderer, collider and star if this
        // point is enabled again.
        this.gameObject.SetActive(false);
    }
}
