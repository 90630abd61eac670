/*
 * Sweeps this object back and forth around its local Y axis at 125 degrees per second. It reverses
 * when localRotation's y passes 0.75 or -0.75. Left_Chk and Right_Chk hold the direction, starting
 * with Left_Chk from Start.
 */
using UnityEngine;

public class Enemy_Eyes : MonoBehaviour
{
    private bool Left_Chk, Right_Chk;
    public GameObject FrontEyes;
	// Use this for initialization
	void Start ()
    {
        Left_Chk = true;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        if (Left_Chk)
        {
            transform.Rotate(0, 125 * Time.deltaTime, 0);
            // localRotation is a quaternion, so y is a component, not an angle in degrees.
            if (gameObject.transform.localRotation.y > 0.75f)
            {
                Left_Chk = false;
                Right_Chk = true;
            }
        }
        if (Right_Chk)
        {
            transform.Rotate(0, -125 * Time.deltaTime, 0);
            if (gameObject.transform.localRotation.y < -0.75f)
            {
                Left_Chk = true;
                Right_Chk = false;
            }
        }
    }
}
