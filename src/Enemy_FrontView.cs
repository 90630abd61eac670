/*
 * Runs a vision trigger for an enemy or a CCTV camera. It grows and shrinks its parent's scale
 * like a view cone and reacts when the Player enters. For objects that are not FC, not tagged Cam
 * and not under a PoliceCar, the parent grows, other colliders inside shrink it, and entering one
 * collapses it; growth resumes 2 s after an obstacle leaves. On player entry, an enemy eye sends
 * Alert upward and destroys both eyes, while a Cam-tagged one hides its sprites, shows AlertEye
 * and stops its CCTV_CAM until 15 s after the player leaves.
 */
using UnityEngine;
using System.Collections;

public class Enemy_FrontView : MonoBehaviour
{
    public GameObject Other_Eye, AlertEye, Parent;

    private bool Something_inFront, Wall_Chk;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Growth is per frame: z +0.0275, and x +0.0075 while x is below 0.5. From a collapsed 0,
        // z passes 1.5 after 55 frames, when x has only reached about 0.41, because x grows only
        // in those same frames.
        if (gameObject.name != "FC" && Something_inFront == false && gameObject.tag != "Cam" && gameObject.transform.parent.parent.gameObject.name != "PoliceCar")
        {
            if (gameObject.transform.parent.localScale.z < 1.5f)
            {
                gameObject.transform.parent.localScale += new Vector3(0, 0, 0.0275f);

                if (gameObject.transform.parent.localScale.x < 0.5f)
                {
                    gameObject.transform.parent.localScale += new Vector3(0.0075f, 0, 0);
                }
            }
            else
            {
                // Stops growth until Call_ColliderSize clears the flag.
                Something_inFront = true;
            }
        }
    }

    /// <summary>
    /// Each physics step another collider stays inside, the parent shrinks by 0.045 in x and 0.075
    /// in z while z is above 0.1.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name != "Player" && gameObject.tag != "Cam")
        {
            if (gameObject.transform.parent.localScale.z > 0.1f && gameObject.name != "FC" && gameObject.transform.parent.parent.gameObject.name != "PoliceCar")
            {
                gameObject.transform.parent.localScale -= new Vector3(0.045f, 0, 0.075f);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            // CloseCollision, FarCollision and FC react the same way.
            switch (gameObject.name)
            {
                case "CloseCollision":
                    if (gameObject.tag == "Cam")
                    {
                        Cam_Alert();
                        // CCTV
                    }
                    else
                    {
                        Kill_Colliders();
                    }
                    break;
                case "FarCollision":
                    if (gameObject.tag == "Cam")
                    {
                        Cam_Alert();
                        // CCTV
                    }
                    else
                    {
                        Kill_Colliders();
                    }
                    break;
                case "FC":
                    if (gameObject.tag == "Cam")
                    {
                        Cam_Alert();
                        // CCTV
                    }
                    else
                    {
                        Kill_Colliders();
                    }
                    break;
            }
        }
        else
        {
            if (gameObject.tag != "Cam")
            {
                // A non-player object entering collapses x and z to 0 at once, with y 1.25.
                if (gameObject.transform.parent.localScale.z > 0.1f && gameObject.name != "FC" && gameObject.transform.parent.parent.gameObject.name != "PoliceCar")
                {
                    gameObject.transform.parent.localScale = new Vector3(0, 1.25f, 0);
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            print("I am out");
            // Stops running coroutines first so only one 15 s SwitchOn is pending; both eye
            // colliders stay off until it finishes.
            StopAllCoroutines();
            StartCoroutine(SwitchOn());
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Other_Eye.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            if (gameObject.tag != "Cam")
            {
                // Restarting by name resets the 2 s timer each time an obstacle leaves.
                StopCoroutine("Call_ColliderSize");
                StartCoroutine("Call_ColliderSize");
            }
        }
    }

    IEnumerator Call_ColliderSize()
    {
        yield return new WaitForSeconds(2f);
        Something_inFront = false;
        StopCoroutine(Call_ColliderSize());
    }
    /// <summary>
    /// SendMessageUpwards calls Alert on this object and its ancestors; DontRequireReceiver avoids
    /// an error if none has Alert. Both eye objects are then destroyed, so they cannot trigger
    /// again.
    /// </summary>
    public void Kill_Colliders()
    {
      
        SendMessageUpwards("Alert", SendMessageOptions.DontRequireReceiver);
        Destroy(this.gameObject);
        Destroy(Other_Eye);
    }

    /// <summary>
    /// Parent must carry a CCTV_CAM, and Other_Eye a SpriteRenderer.
    /// </summary>
    public void Cam_Alert()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        Other_Eye.GetComponent<SpriteRenderer>().enabled = false;
        AlertEye.SetActive(true);
        Parent.GetComponent<CCTV_CAM>().StopMovement();
    }

    /// <summary>
    /// Undoes Cam_Alert and re-enables both colliders that OnTriggerExit disabled.
    /// </summary>
    IEnumerator SwitchOn()
    {
        yield return new WaitForSeconds(15);
        this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        Other_Eye.GetComponent<SpriteRenderer>().enabled = true;
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
        Other_Eye.GetComponent<BoxCollider>().enabled = true;

        AlertEye.SetActive(false);
        Parent.GetComponent<CCTV_CAM>().StartMovement();
    }
}
