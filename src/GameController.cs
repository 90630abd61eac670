using UnityEngine;

public class GameController : Singleton<GameController>
{
    public SoundController soundController;
    public StoreManager storeManager;
    public int SelectedMission = 1;
    public int SelectedLevel;
    public int Total_Levels = 15;

    /// <summary>
    /// The saved count of unlocked levels, 1 when none is saved.
    /// </summary>
    public int getUnlockedLevels()
    {
        return PlayerPrefs.GetInt("UnlockedLevels", 1);
    }

    /// <summary>
    /// Only finishing the newest unlocked level unlocks the next one; replaying an older level
    /// changes nothing.
    /// </summary>
    public void UnlockNextStage()
    {
        int unlocked = getUnlockedLevels();
        if (PlayerPrefs.GetInt("Level") == unlocked && unlocked < Total_Levels)
        {
            PlayerPrefs.SetInt("UnlockedLevels", unlocked + 1);
        }
    }

    /// <summary>
    /// Unlocks every level once the "all missions" purchase is saved. Nothing here can buy it.
    /// </summary>
    public void Open_All_MISSIONS()
    {
        if (PlayerPrefs.GetInt("AllMissionsPurchased", 0) == 1)
        {
            PlayerPrefs.SetInt("UnlockedLevels", Total_Levels);
        }
    }
}
