using UnityEngine;

public class DailyBonusUiController : MonoBehaviour
{
    public CheckDailyBonuns Daily_Bonus;
    public GameObject[] RewardImages;

    /// <summary>
    /// Shows the image of today's reward; the day buttons call CheckDailyBonuns.RewardCollected.
    /// </summary>
    public void ActiveRewardImage()
    {
        int day = Daily_Bonus.CurrentGiftStatus();
        for (int i = 0; i < RewardImages.Length; i++)
        {
            RewardImages[i].SetActive(i == day);
        }
    }
}
