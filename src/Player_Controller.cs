using UnityEngine;

/// <summary>
/// Moves the player with the stick. val is the stick's strength 0..1: up to 0.5 walks, above it
/// runs. With Move_Check off the player stays still until the stick is let go.
/// </summary>
public class Player_Controller : MonoBehaviour
{
    public static Player_Controller Instance;
    public bool Move_Check = true;
    public float val;
    public float Walk_Speed = 1.5f, Run_Speed = 4f;
    bool Moving;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Update()
    {
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        float stick = Mathf.Clamp01(new Vector2(h, v).magnitude);
        if (!Move_Check)
        {
            val = 0;
            if (stick == 0)
            {
                Move_Check = true;
            }
        }
        else
        {
            val = stick;
        }

        Player_BehaviourController behaviour = GetComponent<Player_BehaviourController>();
        if (val > 0)
        {
            transform.rotation = Quaternion.LookRotation(new Vector3(h, 0, v));
            transform.Translate(Vector3.forward * (val > 0.5f ? Run_Speed : Walk_Speed) * val * Time.deltaTime);
            if (val > 0.5f)
                behaviour.Player_Run();
            else
                behaviour.Player_Walk();
            Moving = true;
        }
        else if (Moving)
        {
            behaviour.Player_Idle();
            Moving = false;
        }
    }
}
