using UnityEngine;

public class MissionSelectionUI : MonoBehaviour
{
    public static MissionSelectionUI instance;
    public int Mission_No = 1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void MissionClicked(int n)
    {
        Mission_No = n;
        Singleton<GameController>.Instance.SelectedMission = n;
    }
}
