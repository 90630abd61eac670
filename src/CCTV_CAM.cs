using UnityEngine;

/// <summary>
/// Security camera: sweeps left and right while moving. Seeing the player stops it and loses the
/// level; once hacked it stops for good and its views see no more.
/// </summary>
public class CCTV_CAM : MonoBehaviour
{
    public float Sweep_Angle = 45f, Sweep_Speed = 20f;
    public bool Moving = true, Hacked;
    float Angle;
    int Direction = 1;

    void Update()
    {
        if (Moving && !Hacked)
        {
            Angle += Direction * Sweep_Speed * Time.deltaTime;
            if (Mathf.Abs(Angle) >= Sweep_Angle)
            {
                Angle = Mathf.Clamp(Angle, -Sweep_Angle, Sweep_Angle);
                Direction = -Direction;
            }
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, Angle, transform.localEulerAngles.z);
        }
    }

    public void StopMovement()
    {
        Moving = false;
        Game_Controller.Instance.Level_GameOver("CAM");
    }

    public void StartMovement()
    {
        if (!Hacked)
        {
            Moving = true;
        }
    }

    public void Hack_Cam()
    {
        Hacked = true;
        Moving = false;
        foreach (Enemy_FrontView view in GetComponentsInChildren<Enemy_FrontView>())
        {
            view.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
