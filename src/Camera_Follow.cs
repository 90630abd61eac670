using UnityEngine;

/// <summary>
/// On the camera rig: follows the player at the normal offset, or at the cover offset while the
/// player is in cover or grabbing.
/// </summary>
public class Camera_Follow : MonoBehaviour
{
    public GameObject Player;
    public Vector3 Offset, Cover_Offset;
    public bool Cover_Chk;

    void LateUpdate()
    {
        transform.position = Player.transform.position + (Cover_Chk ? Cover_Offset : Offset);
    }

    public void Change_CamPos()
    {
        Cover_Chk = !Cover_Chk;
    }

    public void ReturnMode()
    {
        Cover_Chk = false;
    }
}
