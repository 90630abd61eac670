using UnityEngine;

public class UIScreensHandler : MonoBehaviour
{
    public GameObject[] Screens;
    public GameObject CashPanel;
    public int LevelScreen = 2;

    /// <summary>
    /// Coming back from a completed level opens the level screen, otherwise the main screen.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.GetInt("Gameplay_Check", 0) == 1)
            setScreen(LevelScreen);
        else
            setScreen(0);
    }

    /// <summary>
    /// Screen n shows before the others hide, so a screen closing finds one showing.
    /// </summary>
    public void setScreen(int n)
    {
        Screens[n].SetActive(true);
        for (int i = 0; i < Screens.Length; i++)
        {
            if (i != n)
                Screens[i].SetActive(false);
        }
    }

    public void OpenCashPanel(string from)
    {
        print("cash panel opened from " + from);
        CashPanel.SetActive(true);
    }

    /// <summary>
    /// When the level screen closes and no screen is showing, the main screen shows again.
    /// </summary>
    public void LevelDisabled()
    {
        foreach (GameObject screen in Screens)
        {
            if (screen.activeSelf)
                return;
        }
        setScreen(0);
    }
}
