using UnityEngine;

/// <summary>
/// A trigger in front of the player: while it touches a wall the cover button shows.
/// </summary>
public class wall_Collider : MonoBehaviour
{
    public static wall_Collider instance;
    public GameObject Wall_Infornt;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Wall")
        {
            Wall_Infornt = other.gameObject;
            Player_BehaviourController.Instance.Cover_Btn.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == Wall_Infornt)
        {
            Wall_Infornt = null;
            Player_BehaviourController.Instance.Cover_Btn.SetActive(false);
        }
    }
}
