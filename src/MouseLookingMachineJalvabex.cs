/*
 * Turns a touch drag into yaw and pitch angles and applies them each frame to this transform, or
 * applies yaw to forRoot and pitch to this transform. Update tracks one finger by its touch index
 * and measures its drag against a smoothed reference point. It adds that delta onto the previous
 * frame's angles, wraps and clamps them, and builds the rotation on top of the originalRotation
 * captured in Start. A pitch offset set by Stun decays toward zero on every update.
 */
using UnityEngine;

public class MouseLookingMachineJalvabex : MonoBehaviour
{
    public float sensitivityX = 1F;
    public float sensitivityY = 1F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;
    public float delayMouse = 1f;

    public float rotationX = 0F;
    public float rotationY = 0F;

    /// <summary>
    /// These hold the previous frame's angles. A new angle is this value plus the delta, times
    /// sensitivity, times Time.deltaTime.
    /// </summary>
    float rotationXtemp = 0F;
    float rotationYtemp = 0F;

    Quaternion originalRotation = Quaternion.identity;

    /// <summary>
    /// This is extra pitch added on top of rotationY. Update removes a twentieth of it per frame,
    /// so 10 becomes 9.5 and then 9.025.
    /// </summary>
    float stunY = 0;
    public GameObject Rotation;
    /// <summary>
    /// The reference and current drag points use a flipped y, so the origin is at the top of the
    /// screen.
    /// </summary>
    Vector2 controllerPositionTemp;
    Vector2 controllerPositionNext;
    /// <summary>
    /// With -1, the pitch formula becomes previous plus delta.y, so dragging down the screen raises
    /// rotationY.
    /// </summary>
    public int dir = -1;

    public Texture2D tex;
    Rect bounds;
    int width;

    public Transform forRoot;

    public bool leftTouch = true;
    public bool bothAxis = true;

    bool IsChange = false;



    void Awake()
    {
        bounds = new Rect(0, 0, Screen.width / 6, Screen.height);
    }

    void Start()
    {
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }

        // Without Rotation, the base stays identity. With it, that object's world rotation becomes
        // the base for the local rotations.
        if (Rotation != null)
        {
            originalRotation = Rotation.transform.rotation;
        }
    }

    void FixedUpdate()
    {
    }

    public void ChangePosition()
    {
        // This forgets the tracked finger. A new Began touch, or the single-finger rule in Update,
        // picks one again.
        index = -1;
    }
    void EnableTouch()
    {
    }

    int index = -1;

    void Update()
    {
        // While IsChange is set, nothing updates, including the stun decay and the transform.
        if (IsChange)
        {
            return;
        }

        if (Input.touchCount <= 0)
        {
            index = -1;
        }


        // This is overwritten every frame, so sensitivityX alone drives both axes.
        sensitivityY = sensitivityX;
        stunY += (0 - stunY) / 20;




        for (int j = 0; j < Input.touchCount; j++)
        {

            if (leftTouch)
            {
                Touch touch = Input.touches[j];
                // Screen.width / 2 uses integer division and the second term is a float. At width
                // 1000, touches right of x 803 are ignored and the rest steer.
                if (touch.position.x > Screen.width / 2 + Screen.width / 3.3f)
                {
                    if (touch.phase == TouchPhase.Began)
                    {



                    }
                    else if (touch.phase == TouchPhase.Moved)
                    {
                    }

                }
                else
                {
                    if (touch.phase == TouchPhase.Began)
                    {

                        // A new touch sets both points to itself, so its first delta is zero and
                        // the view does not jump.
                        controllerPositionNext = new Vector2(touch.position.x, Screen.height - touch.position.y);
                        controllerPositionTemp = controllerPositionNext;
                        index = j;
                    }
                    else if (index == j)
                    {

                        controllerPositionNext = new Vector2(touch.position.x, Screen.height - touch.position.y);


                        Vector2 delta = (controllerPositionNext - controllerPositionTemp);

                        rotationX = (rotationXtemp + delta.x * sensitivityX * Time.deltaTime);
                        rotationY = (rotationYtemp - dir * delta.y * sensitivityY * Time.deltaTime);
                        // The reference moves 40% toward the finger. If the finger stops 100 px
                        // away, the following frames see deltas of 100, 60 and then 36.
                        controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.4F);

                        // When the finger is cancelled, tracking moves to a remaining finger with
                        // fresh points, and the frame ends before any rotation is applied.
                        if (touch.phase == TouchPhase.Canceled)
                        {

                            if (Input.touchCount == 2 && index == 0)
                            {

                                controllerPositionNext = new Vector2(Input.touches[1].position.x, Screen.height - Input.touches[1].position.y);
                                controllerPositionTemp = controllerPositionNext;
                                index = 0;
                                return;

                            }
                            else if (Input.touchCount == 1)
                            {

                                controllerPositionNext = new Vector2(Input.touches[0].position.x, Screen.height - Input.touches[0].position.y);
                                controllerPositionTemp = controllerPositionNext;
                                index = 0;
                                return;
                            }
                        }
                        break;

                    }
                    // Any touch inside the drag region ends the loop, so no touches after it are
                    // examined this frame.
                    break;
                }
            }
            else
            {
                // With leftTouch off, integer Screen.width / 6 applies. At width 1000, touches
                // left of x 334 are ignored.
                if (Input.GetTouch(j).position.x < Screen.width / 2 - Screen.width / 6)
                {
                    if (Input.GetTouch(j).phase == TouchPhase.Began)
                    {



                    }
                    else if (Input.GetTouch(j).phase == TouchPhase.Moved)
                    {
                    }

                }
                else
                {
                    // This branch keeps no index, so every non-starting touch in the region
                    // steers, and the reference eases halfway each frame.
                    if (Input.GetTouch(j).phase == TouchPhase.Began)
                    {


                        controllerPositionNext = new Vector2(Input.GetTouch(j).position.x, Screen.height - Input.GetTouch(j).position.y);
                        controllerPositionTemp = controllerPositionNext;

                    }
                    else
                    {


                        controllerPositionNext = new Vector2(Input.GetTouch(j).position.x, Screen.height - Input.GetTouch(j).position.y);


                        Vector2 delta = (controllerPositionNext - controllerPositionTemp);

                        rotationX = (rotationXtemp + delta.x * sensitivityX * Time.deltaTime);
                        rotationY = (rotationYtemp - dir * delta.y * sensitivityY * Time.deltaTime);
                        controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.5F);


                    }
                    break;
                }
            }
        }



        /////////////////from 1 to 0 runtime
        if (Input.touchCount == 1 && index != 0)
        {

            // A lone finger that is not tracked as index 0 is adopted with fresh points, so
            // lifting one of two fingers causes no jump.
            controllerPositionNext = new Vector2(Input.touches[0].position.x, Screen.height - Input.touches[0].position.y);
            controllerPositionTemp = controllerPositionNext;
            index = 0;
        }


        // A full turn in either direction resets both the yaw and its stored base to 0.
        if (rotationX >= 360)
        {
            rotationX = 0;
            rotationXtemp = 0;

        }

        if (rotationX <= -360)
        {

            rotationX = 0;
            rotationXtemp = 0;


        }

        // ClampAngle wraps once by 360 and then limits the value to the range. With the default
        // limits, a pitch of 70 becomes 60.
        rotationX = ClampAngle(rotationX, minimumX, maximumX);
        rotationY = ClampAngle(rotationY, minimumY, maximumY);

        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);

        if (bothAxis)
        {
            Quaternion finalQ = originalRotation * xQuaternion * yQuaternion;
            // The slerp factor is Time.deltaTime * 2.5, so at 50 fps it closes 5% of the remaining
            // gap each frame.
            transform.localRotation = Quaternion.Slerp(transform.localRotation, finalQ, Time.deltaTime * 2.5f);
        }
        else
        {
            // When bothAxis is false and forRoot is unset, the yaw is computed but not applied.
            if (forRoot != null)
            {
                transform.localRotation = originalRotation * yQuaternion;
                forRoot.localRotation = originalRotation * xQuaternion;

            }
            else
            {
                transform.localRotation = originalRotation * yQuaternion;
            }
        }
        rotationXtemp = rotationX;
        rotationYtemp = rotationY;

    }

    void Stun(float val)
    {
        stunY = val;
    }

    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

    public float GetRotationX()
    {
        return rotationX;
    }

    public float GetRotationY()
    {
        return rotationY;
    }
}
