using UnityEngine;

public class MissionSelectionUI : MonoBehaviour
{
    public static MissionSelectionUI instance;
    public int Mission_No = 1;

    /// <summary>
    /// The newest one (the menu's, whose buttons call it) takes over the mission being played and
    /// is kept across scenes; the older one goes.
    /// </summary>
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Mission_No = instance.Mission_No;
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void MissionClicked(int n)
    {
        Mission_No = n;
        Singleton<GameController>.Instance.SelectedMission = n;
    }
}
