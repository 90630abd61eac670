/*
 * Runs a five-column number-matching minigame. Each column shows five consecutive numbers that
 * rotate on a timer, and the player stops a column when its middle slot shows that column's
 * target. Start draws each column's range and starts its rotation coroutine, and each button
 * switches its column between stopped (checked against the target) and running. Access counts
 * matched columns, and the fifth match calls Got_Access. Got_Access can also be reached by paying
 * 500 Cash from PlayerPrefs, or by a completed rewarded video reported through the AdsManager
 * callback that is subscribed in OnEnable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ComputerHack : MonoBehaviour
{
    /// <summary>
    /// Each array holds one column's five slots. The Range methods fill indices 0 to 4, and index 2
    /// is the slot compared against the target when the column is stopped.
    /// </summary>
    public Text[] T1;
    public Text[] T2;
    public Text[] T3;
    public Text[] T4;
    public Text[] T5;
    /// <summary>
    /// These labels show each column's target number.
    /// </summary>
    public Text T1_C;
    public Text T2_C;
    public Text T3_C;
    public Text T4_C;
    public Text T5_C;
    public Text Msg;


    public Text Btn1_T;
    public Text Btn2_T;
    public Text Btn3_T;
    public Text Btn4_T;
    public Text Btn5_T;

    /// <summary>
    /// S is the start of each column's range. E is S + 5 and serves as the exclusive upper bound
    /// for the target draw.
    /// </summary>
    private int T1_S, T1_E;
    private int T2_S, T2_E;
    private int T3_S, T3_E;
    private int T4_S, T4_E;
    private int T5_S, T5_E;

    /// <summary>
    /// Access rises by one per matched column. A matched button is made non-interactable, so the
    /// same column cannot count twice through its button.
    /// </summary>
    private int T1_Target, T2_Target, T3_Target, T4_Target, T5_Target;
    private int Access;

    /// <summary>
    /// True while column n is stopped. The count coroutine checks this after each wait and stops
    /// rescheduling itself once it is set.
    /// </summary>
    private bool Chk_B1;
    private bool Chk_B2;
    private bool Chk_B3;
    private bool Chk_B4;
    private bool Chk_B5;

    /// <summary>
    /// These hold the most recent coroutine instance per column, because each tick starts a new
    /// one; the button handlers stop it through this handle.
    /// </summary>
    private Coroutine T1_Routine;
    private Coroutine T2_Routine;
    private Coroutine T3_Routine;
    private Coroutine T4_Routine;
    private Coroutine T5_Routine;

    /// <summary>
    /// Btn indices 0 to 4 match columns 1 to 5.
    /// </summary>
    public Button[] Btn;
    /// <summary>
    /// Index 0 is shown when a rewarded video is available and index 1 otherwise. If there is no
    /// AdsManager instance, neither is shown.
    /// </summary>
    public GameObject[] ContinueBtns;
    public GameObject G;
    public GameObject O;
    public GameObject Tip;
    public GameObject Laptop_MSg;

    /// <summary>
    /// Sounds are played as 0 for a click, 1 for a wrong stop and 2 for a right stop.
    /// </summary>
    public AudioClip[] Sounds;

    // Use this for initialization
    private void Start()
    {
        T1_Range();
        T2_Range();
        T3_Range();
        T4_Range();
        T5_Range();

        // The tip appears only while the "FirstTime_Hack" key is unset or 0, and it is marked as
        // seen right away.
        if (PlayerPrefs.GetInt("FirstTime_Hack", 0) == 0)
        {
            Tip.SetActive(true);
            PlayerPrefs.SetInt("FirstTime_Hack", 1);
        }

        if (AdsManager.Instance)
        {
            if (AdsManager.Instance.hasUnityAds_RewardedVideo())
            {
                ContinueBtns[0].SetActive(true);
            }
            else
            {
                ContinueBtns[1].SetActive(true);
            }
        }
    }
    private void OnEnable()
    {
        if (AdsManager.Instance)
        {
            // Got_Access deactivates this object, which runs OnDisable and removes this handler,
            // so a later video reward does not reach an inactive minigame.
            AdsManager.Instance.OnRewardedVideoCallBack += RewardAfterWatchVideo;
        }
    }
    private void OnDisable()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnRewardedVideoCallBack -= RewardAfterWatchVideo;

        }
    }
    public void WatchVideo()
    {
        if (AdsManager.Instance && AdsManager.Instance.hasUnityAds_RewardedVideo())
        {
            // The outcome comes back asynchronously through RewardAfterWatchVideo, not from this
            // call.
            AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.GrantAccess, 0);
        }
    }
    public void RewardAfterWatchVideo(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward)
    {
        // Only a completed video of the GrantAccess type grants access. Any other result or reward
        // type is ignored.
        if (_result.Equals(RewardVideoResults.Completed) && _rewardType.Equals(RewardType.GrantAccess))
        {
            Got_Access();
        }
    }
    public void EnoughCash()
    {
        // A missing "Cash" key reads as 0 and shows the message instead. For example, 650 Cash
        // becomes 150 before access is granted.
        if (PlayerPrefs.GetInt("Cash") >= 500)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 500);
            Got_Access();
        }
        else
        {
            Msg.text = "NOT ENOUGH COINS!";
        }
    }
    // Update is called once per frame
    private void Update()
    {
    }

    private void T1_Range()
    {
        // Example: S = 412 gives E = 417. The integer Random.Range excludes its max, so the target
        // is 412 to 416, which is always one of the five values written to the slots below.
        T1_S = Random.Range(0, 1000);
        T1_E = T1_S + 5;
        T1_Target = Random.Range(T1_S, T1_E);
        T1_C.text = T1_Target.ToString();

        // Slots start in ascending order, 412 to 416 in the example, with 414 in the middle slot.
        for (int i = 0; i <= 4; i++)
        {
            T1[i].text = (T1_S + i).ToString();
        }

        T1_Routine = StartCoroutine(T1_Count());
    }
    private void T2_Range()
    {
        T2_S = Random.Range(0, 1000);
        T2_E = T2_S + 5;
        T2_Target = Random.Range(T2_S, T2_E);
        T2_C.text = T2_Target.ToString();

        for (int i = 0; i <= 4; i++)
        {
            T2[i].text = (T2_S + i).ToString();
        }

        T2_Routine = StartCoroutine(T2_Count());
    }
    private void T3_Range()
    {
        T3_S = Random.Range(0, 1000);
        T3_E = T3_S + 5;
        T3_Target = Random.Range(T3_S, T3_E);
        T3_C.text = T3_Target.ToString();

        for (int i = 0; i <= 4; i++)
        {
            T3[i].text = (T3_S + i).ToString();
        }

        T3_Routine = StartCoroutine(T3_Count());
    }
    private void T4_Range()
    {
        T4_S = Random.Range(0, 1000);
        T4_E = T4_S + 5;
        T4_Target = Random.Range(T4_S, T4_E);
        T4_C.text = T4_Target.ToString();

        for (int i = 0; i <= 4; i++)
        {
            T4[i].text = (T4_S + i).ToString();
        }

        T4_Routine = StartCoroutine(T4_Count());
    }
    private void T5_Range()
    {
        T5_S = Random.Range(0, 1000);
        T5_E = T5_S + 5;
        T5_Target = Random.Range(T5_S, T5_E);
        T5_C.text = T5_Target.ToString();

        for (int i = 0; i <= 4; i++)
        {
            T5[i].text = (T5_S + i).ToString();
        }

        T5_Routine = StartCoroutine(T5_Count());
    }

    private IEnumerator T1_Count()
    {
        // The columns tick at 0.5, 0.45, 0.4, 0.35 and 0.3 seconds, so column 5 rotates fastest.
        yield return new WaitForSeconds(0.5f);
        if (Chk_B1 == false)
        {
            // Rotates left by one, saving slot 0 and wrapping it to slot 4. Example:
            // 412,413,414,415,416 becomes 413,414,415,416,412, and the middle slot moves from 414
            // to 415.
            string F = T1[0].text;

            for (int i = 0; i <= 4; i++)
            {
                if (i != 4)
                {
                    T1[i].text = T1[i + 1].text;
                }
                else
                {
                    T1[i].text = F;
                }
            }

            // The coroutine restarts itself instead of looping, so the handle is refreshed on
            // every tick for the button to stop.
            T1_Routine = StartCoroutine(T1_Count());
        }
    }
    private IEnumerator T2_Count()
    {
        yield return new WaitForSeconds(0.45f);
        if (Chk_B2 == false)
        {
            string F = T2[0].text;

            for (int i = 0; i <= 4; i++)
            {
                if (i != 4)
                {
                    T2[i].text = T2[i + 1].text;
                }
                else
                {
                    T2[i].text = F;
                }
            }

            T2_Routine = StartCoroutine(T2_Count());
        }
    }
    private IEnumerator T3_Count()
    {
        yield return new WaitForSeconds(0.4f);
        if (Chk_B3 == false)
        {
            string F = T3[0].text;

            for (int i = 0; i <= 4; i++)
            {
                if (i != 4)
                {
                    T3[i].text = T3[i + 1].text;
                }
                else
                {
                    T3[i].text = F;
                }
            }

            T3_Routine = StartCoroutine(T3_Count());
        }
    }
    private IEnumerator T4_Count()
    {
        yield return new WaitForSeconds(0.35f);
        if (Chk_B4 == false)
        {
            string F = T4[0].text;

            for (int i = 0; i <= 4; i++)
            {
                if (i != 4)
                {
                    T4[i].text = T4[i + 1].text;
                }
                else
                {
                    T4[i].text = F;
                }
            }

            T4_Routine = StartCoroutine(T4_Count());
        }
    }
    private IEnumerator T5_Count()
    {
        yield return new WaitForSeconds(0.3f);
        if (Chk_B5 == false)
        {
            string F = T5[0].text;

            for (int i = 0; i <= 4; i++)
            {
                if (i != 4)
                {
                    T5[i].text = T5[i + 1].text;
                }
                else
                {
                    T5[i].text = F;
                }
            }

            T5_Routine = StartCoroutine(T5_Count());
        }
    }

    /// <summary>
    /// The first press stops the column and checks it. A miss leaves the column stopped with the
    /// label "START", and the next press takes the else branch, shows "STOP" and resumes rotation.
    /// Btn2_Click to Btn5_Click repeat this logic for their own column, button index and label.
    /// </summary>
    public void Btn1_Click()
    {
        if (Chk_B1 == false)
        {
            Chk_B1 = true;
            // Chk_B1 is set and the coroutine stopped before the comparison, so the middle slot
            // cannot change after the check.
            if (T1_Routine != null) StopCoroutine(T1_Routine);
            // Both sides come from int.ToString, so equal numbers give equal strings.
            if (T1_Target.ToString() == T1[2].text)
            {
                Btn[0].image.color = new Color(0, 1, 0);
                Btn[0].interactable = false;
                T1[2].color = new Color(0, 1, 0);
                Btn1_T.color = new Color(0, 1, 0);
                Btn1_T.text = "HACKED";
                Access++;
                Right_Sound();
                // Reached only on the fifth distinct match, since each match disables its own
                // button.
                if (Access == 5)
                {
                    Got_Access();
                }
            }
            else
            {
                Btn1_T.text = "START";
                Wrong_Sound();
            }
        }
        else
        {
            Btn1_T.text = "STOP";
            Chk_B1 = false;
            T1_Routine = StartCoroutine(T1_Count());
        }
        // The click sound plays on every press, after any right or wrong sound.
        Btn_ClickSound();
    }
    public void Btn2_Click()
    {
        if (Chk_B2 == false)
        {
            Chk_B2 = true;
            if (T2_Routine != null) StopCoroutine(T2_Routine);
            if (T2_Target.ToString() == T2[2].text)
            {
                Btn[1].image.color = new Color(0, 1, 0);
                Btn[1].interactable = false;
                T2[2].color = new Color(0, 1, 0);
                Btn2_T.color = new Color(0, 1, 0);
                Btn2_T.text = "HACKED";
                Access++;
                Right_Sound();
                if (Access == 5)
                {
                    Got_Access();
                }
            }
            else
            {
                Btn2_T.text = "START";
                Wrong_Sound();
            }
        }
        else
        {
            Btn2_T.text = "STOP";
            Chk_B2 = false;
            T2_Routine = StartCoroutine(T2_Count());
        }
        Btn_ClickSound();
    }
    public void Btn3_Click()
    {
        if (Chk_B3 == false)
        {
            Chk_B3 = true;
            if (T3_Routine != null) StopCoroutine(T3_Routine);
            if (T3_Target.ToString() == T3[2].text)
            {
                Btn[2].image.color = new Color(0, 1, 0);
                Btn[2].interactable = false;
                T3[2].color = new Color(0, 1, 0);
                Btn3_T.color = new Color(0, 1, 0);
                Btn3_T.text = "HACKED";
                Access++;
                Right_Sound();
                if (Access == 5)
                {
                    Got_Access();
                }
            }
            else
            {
                Btn3_T.text = "START";
                Wrong_Sound();
            }
        }
        else
        {
            Btn3_T.text = "STOP";
            Chk_B3 = false;
            T3_Routine = StartCoroutine(T3_Count());
        }
        Btn_ClickSound();
    }
    public void Btn4_Click()
    {
        if (Chk_B4 == false)
        {
            Chk_B4 = true;
            if (T4_Routine != null) StopCoroutine(T4_Routine);
            if (T4_Target.ToString() == T4[2].text)
            {
                Btn[3].image.color = new Color(0, 1, 0);
                Btn[3].interactable = false;
                T4[2].color = new Color(0, 1, 0);
                Btn4_T.color = new Color(0, 1, 0);
                Btn4_T.text = "HACKED";
                Access++;
                Right_Sound();
                if (Access == 5)
                {
                    Got_Access();
                }
            }
            else
            {
                Btn4_T.text = "START";
                Wrong_Sound();
            }
        }
        else
        {
            Btn4_T.text = "STOP";
            Chk_B4 = false;
            T4_Routine = StartCoroutine(T4_Count());
        }
        Btn_ClickSound();
    }
    public void Btn5_Click()
    {
        if (Chk_B5 == false)
        {
            Chk_B5 = true;
            if (T5_Routine != null) StopCoroutine(T5_Routine);
            if (T5_Target.ToString() == T5[2].text)
            {
                Btn[4].image.color = new Color(0, 1, 0);
                Btn[4].interactable = false;
                T5[2].color = new Color(0, 1, 0);
                Btn5_T.color = new Color(0, 1, 0);
                Btn5_T.text = "HACKED";
                Access++;
                Right_Sound();
                if (Access == 5)
                {
                    Got_Access();
                }
            }
            else
            {
                Btn5_T.text = "START";
                Wrong_Sound();
            }
        }
        else
        {
            Btn5_T.text = "STOP";
            Chk_B5 = false;
            T5_Routine = StartCoroutine(T5_Count());
        }
        Btn_ClickSound();
    }

    /// <summary>
    /// All three routes end here: five matches, paid cash or a rewarded video. Deactivating this
    /// object at the end stops its rotation coroutines and runs OnDisable.
    /// </summary>
    public void Got_Access()
    {
        G.SetActive(true);
        O.SetActive(true);
        // Of the objects tagged "Cam", only those named "Move" get Hack_Cam, and each must carry a
        // CCTV_CAM component.
        GameObject[] cam = GameObject.FindGameObjectsWithTag("Cam");
        foreach (var item in cam)
        {
            if (item.name == "Move")
            {
                item.GetComponent<CCTV_CAM>().Hack_Cam();
            }
        }
        Laptop_MSg.SetActive(true);
        Game_Controller.Instance.Call_LockAgain();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// These need an AudioSource on this object and are skipped when Constants.isSoundOn() is
    /// false.
    /// </summary>
    private void Btn_ClickSound()
    {
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(Sounds[0]);
        }
    }
    private void Wrong_Sound()
    {
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(Sounds[1]);
        }
    }
    private void Right_Sound()
    {
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(Sounds[2]);
        }
    }
}
