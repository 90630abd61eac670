/*
 * Decides at Start whether to show the daily bonus, using a login time saved as a string in
 * PlayerPrefs. With no "HasLogin" key, it saves the current time and shows the popup and reward
 * button after one second. Otherwise it shows them only when more than 24 hours have passed.
 * RewardCollected adds the reward to "Cash", moves the gift index on and restarts the clock
 * through ResetTime.
 */
using UnityEngine;

public class CheckDailyBonuns : MonoBehaviour
{
    public GameObject DailyBonus;
    private DailyBonusUiController refDailyBonusUIController;

    void Start()
    {
        System.DateTime date = System.DateTime.Now;

        // "HasLogin" is written only by RewardCollected, so every start before the first
        // collection takes this branch and overwrites the saved time.
        if (!PlayerPrefs.HasKey("HasLogin"))
        {
            print("user has login first time");

            PlayerPrefs.SetString("LoginDayTime", date.ToString());

            print("use is login first time . give reward");

            // Invoke finds these methods by name, so renaming them makes the delayed calls do
            // nothing.
            Invoke("ShowDailyBonusPopUp", 1.0f);
            Invoke("ShowRewardButton", 1.0f);
        }
        else
        {
            print("pprevious time is :  " + System.Convert.ToDateTime(PlayerPrefs.GetString("LoginDayTime")));

            System.TimeSpan differnce = date - System.Convert.ToDateTime(PlayerPrefs.GetString("LoginDayTime"));

            print("time difference is : " + differnce.Hours + " dfsd" + differnce.TotalHours + "days : " + differnce.TotalDays + "min" + differnce.Minutes);
            // TotalDays > 1 means the same as TotalHours > 24. For example, a save at 10:00 and a
            // start at 10:30 the next day gives 24.5 hours, so the bonus shows.
            if (differnce.TotalHours > 24 || differnce.TotalDays > 1)
            {
                print("it is login after 24 hours");
                Invoke("ShowDailyBonusPopUp", 1.0f);
                Invoke("ShowRewardButton", 1.0f);
            }
        }

    }

    void Awake()
    {
        // Awake runs before Start, so the reference is set before any Invoke can reach
        // ShowRewardButton.
        refDailyBonusUIController = DailyBonus.GetComponent<DailyBonusUiController>();
    }
    void Update()
    {

    }
    public void ShowDailyBonusPopUp()
    {
        DailyBonus.SetActive(true);
    }
    public void ShowRewardButton()
    {
        // This check skips the call when DailyBonus has no DailyBonusUiController.
        if (refDailyBonusUIController != null)
        {
            refDailyBonusUIController.ActiveRewardImage();
        }
    }

    public int CurrentGiftStatus()
    {
        int currentGiftStatus = PlayerPrefs.GetInt("CurrentGiftCollected", 0);

        print("current gift status is : " + currentGiftStatus);

        return currentGiftStatus;
    }

    public void RewardCollected(int reward)
    {
        PlayerPrefs.SetInt("HasLogin", 0);
        // The old index is read before it is written. The stored value runs 1 to 6, and when the
        // old value is 6 it writes 7 and then 0, giving a seven-step cycle from 0 to 6.
        int currentGiftStatus = PlayerPrefs.GetInt("CurrentGiftCollected", 0);

        PlayerPrefs.SetInt("CurrentGiftCollected", (currentGiftStatus + 1));

        int currentCash = PlayerPrefs.GetInt("Cash", 0);
        print("cash before addition is : " + currentCash);

        currentCash = currentCash + reward;

        PlayerPrefs.SetInt("Cash", currentCash);

        currentCash = PlayerPrefs.GetInt("Cash", 0);

        print("current after addition is : " + currentCash);

        if (currentGiftStatus >= 6)
        {
            PlayerPrefs.SetInt("CurrentGiftCollected", 0);
        }
        ResetTime();
    }

    public void ResetTime()
    {
        System.DateTime dailyBonusGiftCollected = System.DateTime.Now;

        PlayerPrefs.SetString("LoginDayTime", dailyBonusGiftCollected.ToString());

    }

    public void OpenDailybonus()
    {
        DailyBonus.SetActive(true);
    }
}
