/*
 * Sets a posed character's starting animation once at Start. It maps the State picked in the
 * inspector to the Animator integer "State": Idle is 0, Sitting is 1 and Laying is 2. It needs an
 * Animator on the same object.
 */
using UnityEngine;

public class Prisoner_State : MonoBehaviour
{
    public enum  State { Idle,Sitting,Laying}

    public State Enemy_State;

	// Use this for initialization
	void Start ()
    {
        // GetComponent returns null with no Animator here, and then any SetInteger call throws.
        Animator Enemy_Anim = this.gameObject.GetComponent<Animator>();
        switch (Enemy_State)
        {
            case State.Idle:
                Enemy_Anim.SetInteger("State",0);
                break;
            case State.Sitting:
                Enemy_Anim.SetInteger("State", 1);
                break;
            case State.Laying:
                Enemy_Anim.SetInteger("State",2);
                break;
            default:
                break;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
