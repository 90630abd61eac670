/*
 * Runs a lock-picking minigame. The pin sweeps horizontally until Tap makes it bob up and back
 * down, and then the sweep resumes. The fifth KeyCount call, a completed rewarded video or
 * spending 500 saved cash starts the Unlocked coroutine. That coroutine hides the continue
 * buttons, plays a sound and, after 1.25 seconds, hides the panel two levels above. It then shows
 * OtherObjs and tells Game_Controller to open the door. Each Update moves the pin according to
 * whichever of the flags Lock_chk, Tap_Chk and Unlock_Chk are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Moving_Pin : MonoBehaviour
{
    /// <summary>
    /// Only the first Moving_Pin to run Start is stored here, and later ones leave it unchanged.
    /// </summary>
    public static Moving_Pin Instance;
    public GameObject Lock;

    [HideInInspector]
    public GameObject Player;
    public GameObject[] OtherObjs;
    public GameObject[] Tip_Texts;
    public GameObject[] ContinueBtns;
    public AudioClip[] Lock_Sounds;
    public GameObject Lock_Scene_Changer;
    /// <summary>
    /// Lock_chk enables the sideways sweep, and R_Chk means it is moving right. Tap_Chk enables the
    /// vertical bob, and U_Chk means it is rising.
    /// </summary>
    bool Lock_chk, Tap_Chk, R_Chk, U_Chk;
    bool Unlock_Chk;
    int KeysNo;
    public bool False_Lock;
    public Text Msg;


    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        Player = GameObject.Find("Player");
        for (int i = 0; i <= OtherObjs.Length - 1; i++)
        {
            OtherObjs[i].SetActive(false);
        }

        // GetInt returns 0 for a missing key, so the tips appear only on the first run that saves
        // this key.
        if (PlayerPrefs.GetInt("Tutorial_Shown") != 1)
        {
            PlayerPrefs.SetInt("Tutorial_Shown", 1);
            for (int i = 0; i <= Tip_Texts.Length - 1; i++)
            {
                Tip_Texts[i].SetActive(true);
            }
        }

        Lock_chk = true;
        R_Chk = true;


        // This needs at least two continue buttons. Index 0 is used when a rewarded video is ready
        // and index 1 otherwise.
        if(AdsManager.Instance)
        {
            if (AdsManager.Instance.hasUnityAds_RewardedVideo())
                ContinueBtns[0].SetActive(true);
            else
                ContinueBtns[1].SetActive(true);
        }
            
    }

    void OnEnable()
    {
        if (AdsManager.Instance)
        {
            // Because OnEnable runs before Start, no handler is attached if AdsManager.Instance is
            // not set yet. OnDisable detaches the same handler.
            AdsManager.Instance.OnRewardedVideoCallBack += RewardAfterWatchingVideo;
        }
    }
    void OnDisable()
    {
        if (AdsManager.Instance)
            AdsManager.Instance.OnRewardedVideoCallBack -= RewardAfterWatchingVideo;
    }

    void Update()
    {
        if (Lock_chk)
        {
            if (R_Chk)
            {
                // The pin sweeps between x 1.8 and 6.8 at 3 units per second and turns once it
                // passes a bound, so each pass takes about 1.7 seconds.
                if (gameObject.transform.position.x < 6.8f)
                {
                    gameObject.transform.position = gameObject.transform.position + new Vector3(3 * Time.deltaTime, 0);
                    if (gameObject.transform.position.x > 6.8f)
                    {
                        R_Chk = false;
                    }
                }
            }

            if (!R_Chk)
            {
                if (gameObject.transform.position.x > 1.8f)
                {
                    gameObject.transform.position = gameObject.transform.position - new Vector3(3 * Time.deltaTime, 0);
                    if (gameObject.transform.position.x < 1.8f)
                    {
                        R_Chk = true;
                    }
                }
            }
        }

        if (Tap_Chk)
        {
            if (U_Chk)
            {
                // From y -0.8, the pin rises to -0.5 and falls back at 1.5 units per second, about
                // 0.2 seconds each way. It then hands control back to the sweep.
                if (gameObject.transform.position.y < -0.5f)
                {
                    gameObject.transform.position = gameObject.transform.position + new Vector3(0, 1.5f * Time.deltaTime);
                    if (gameObject.transform.position.y > -0.5f)
                    {
                        U_Chk = false;
                    }
                }
            }

            if (!U_Chk)
            {
                if (gameObject.transform.position.y > -0.8f)
                {
                    gameObject.transform.position = gameObject.transform.position - new Vector3(0, 1.5f * Time.deltaTime);
                    if (gameObject.transform.position.y < -0.8f)
                    {
                        Tap_Chk = false;
                        Lock_chk = true;
                    }
                }
            }
        }


        if (Unlock_Chk)
        {
            // There is no stop condition here, so the lock and pin drift right until Unlocked
            // hides their panel.
            Lock.transform.position = Lock.transform.position + new Vector3(1.5f, 0) * Time.deltaTime;
            gameObject.transform.position = gameObject.transform.position + new Vector3(2.5f, 0) * Time.deltaTime;
        }
    }

    public void Tap()
    {
        // A tap during a bob is ignored, and the sweep stays paused until the bob ends.
        if (!Tap_Chk)
        {
            Lock_chk = false;
            Tap_Chk = true;
            U_Chk = true;
        }
    }

    public void KeyCount()
    {
        // Only the count of exactly 5 triggers the unlock, so further calls do not restart it.
        KeysNo = KeysNo + 1;
        // Unlocks on the fifth call.
        if (KeysNo == 5)
        {
            Lock_chk = false;
            Unlock_Chk = true;
            StartCoroutine(Unlocked());
        }
    }

    public void WatchVideo()
    {
        
        if (AdsManager.Instance && AdsManager.Instance.hasUnityAds_RewardedVideo() ) 
			AdsManager.Instance.ShowUnityAds_RewardedVideo (RewardType.GrantAccess, 0);
    }



    void RewardAfterWatchingVideo(RewardVideoResults _result, RewardType _type, int val)
    {
        

        // Other results or reward types are ignored, so a skipped or failed video grants nothing.
        if (_result.Equals(RewardVideoResults.Completed) && _type.Equals(RewardType.GrantAccess))
        {
            
            
            StartCoroutine (Unlocked());
        }
            
        
    }



    public void EnoughCash()
    {
        if (PlayerPrefs.GetInt("Cash") >= 500)
        {
            // With 650 cash, 150 remains. A missing key reads as 0 and shows the message instead.
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 500);
            StartCoroutine(Unlocked());
        }
        else
        {
            Msg.text = "NOT ENOUGH COINS!";
        }
    }

    IEnumerator Unlocked()
    {
        // An unlock in progress takes no further payment.
        for (int i = 0; i <= ContinueBtns.Length - 1; i++)
        {
            ContinueBtns[i].SetActive(false);
        }
        Play_Sounds(0);
        // When sound is on, Game_Controller's AudioSource is disabled while the lock sound plays.
        Game_Controller.Instance.Call_LockAgain();
        if (Constants.isSoundOn())
        {
            Game_Controller.Instance.gameObject.GetComponent<AudioSource>().enabled = false;
        }
        // The 1.25-second wait lets the unlock sound and the drift play before the panel two
        // levels up is hidden.
        yield return new WaitForSeconds(1.25f);
        transform.parent.parent.gameObject.SetActive(false);
        for (int i = 0; i <= OtherObjs.Length - 1; i++)
        {
            OtherObjs[i].SetActive(true);
        }
        // This clears the alarm flag before opening the door.
        Game_Controller.Instance.Alarm_Chk = false; Game_Controller.Instance.Open_PickUPDoor();
        StopCoroutine(Unlocked());
    }

    void Play_Sounds(int N)
    {
        if (Constants.isSoundOn())
        {
            // This requires an AudioSource on this object and an entry at index N in Lock_Sounds.
            gameObject.GetComponent<AudioSource>().PlayOneShot(Lock_Sounds[N]);
        }
    }
}
