/*
 * Drives a touch-controlled look for this transform and poses a player's weapon toward an aim
 * object. LateUpdate first branches on Weapon_Weilded. With no finger down, it snaps AimCam's
 * pitch and eases this transform's pitch toward a stored target. When wielded, it poses the body
 * bones and weapon toward PG_Aim and turns Player to match this transform's yaw. Then, only while
 * ScreenPressed is set by the pointer handlers, it converts the drag of one tracked touch into yaw
 * and pitch on this transform or on root. In wielded mode, the resulting pitch also sets V1, Xval
 * and AimCam's pitch, which the no-touch branch reuses on later frames.
 */
using UnityEngine;

public class MouseLooking_TC : MonoBehaviour
{
    public float sensitivityX = 1F;
    public float sensitivityY = 1F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;
    public float delayMouse = 1f;

    /// <summary>
    /// These are the accumulated yaw and pitch in degrees. Each drag frame adds the scaled touch
    /// delta to the previous frame's values.
    /// </summary>
    float rotationX = 0F;
    float rotationY = 0F;

    float rotationXtemp = 0F;
    float rotationYtemp = 0F;

    /// <summary>
    /// This is the base that every look rotation is multiplied onto. Start sets it, and
    /// SetOriginalRot replaces it 2 seconds later.
    /// </summary>
    Quaternion originalRotation;

    float stunY = 0;
    Vector2 controllerPositionTemp;
    Vector2 controllerPositionNext;
    /// <summary>
    /// With 1, pitch is previous plus delta.y in top-origin coordinates, so dragging down the
    /// screen raises rotationY.
    /// </summary>
    public int dir = 1;

    public Texture2D tex;
    Rect bounds;
    int width;

    public Transform root;

    /// <summary>
    /// Start finds this object by the name "Player", and the weapon-pose code reads its
    /// Player_BehaviourController every frame.
    /// </summary>
    [HideInInspector]
    public GameObject Player;
    public GameObject P_Body1;
    public GameObject P_Body2;
    public GameObject Crosshair;
    public GameObject AimCam;
    /// <summary>
    /// When ScreenPressed is false, LateUpdate returns before any touch handling. The idle easing
    /// above that return still runs.
    /// </summary>
    public bool ScreenPressed;
    public bool Weapon_Weilded;
    public bool incover_chk;
    private Quaternion R;
    private Quaternion PR;
    private Quaternion CR;
    /// <summary>
    /// V1 is half of V3, the signed pitch from the wielded branch. V2 is reset to 25 and subtracted
    /// from P_Body1's yaw.
    /// </summary>
    public float V1;
    public float V3;
    public float Xval;
    public float CR_Xval;
    public float TestMinX;
    public float TestMaxX;
    public float V2 = 25;


    void Awake()
    {
    }

    void Start()
    {
        if (GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().freezeRotation = true;
        }

        originalRotation = transform.localRotation;

        // Invoke looks the method up by its name string, so renaming SetOriginalRot silently stops
        // the second capture.
        Invoke("SetOriginalRot", 2);

        Player = GameObject.Find("Player");
        // This uses the same formula as the wielded update, so the first wielded frame with no
        // finger aims AimCam consistently.
        Xval = transform.localEulerAngles.x + V1 + 7.5f;
    }

    private void OnEnable()
    {
        // This negates the pitch and zeroes the roll. A local x of 10 becomes -10, which reads
        // back as 350.
        transform.localEulerAngles = new Vector3(-transform.localEulerAngles.x, transform.localEulerAngles.y, 0);

    }

    int index = -1;


    public void On_ImagePointerDown()
    {
        ScreenPressed = true;
    }
    public void On_ImagePointerUP()
    {
        ScreenPressed = false;
    }





    public void Weapon_Wield()
    {
        Weapon_Weilded = true;
    }

    public void Weapon_UnWield()
    {
        Weapon_Weilded = false;
    }


    void SetOriginalRot()
    {
        originalRotation = transform.localRotation;
    }

    void LateUpdate()
    {
        if (Weapon_Weilded)
        {
            if (Input.touchCount == 0)
            {
                // A Lerp factor of 1 returns R itself, so AimCam jumps to pitch Xval. This
                // transform instead moves 10% of the way toward zero pitch each frame.
                R = Quaternion.Euler(new Vector3(Xval, AimCam.transform.localEulerAngles.y, AimCam.transform.localEulerAngles.z));
                AimCam.transform.localRotation = Quaternion.Lerp(AimCam.transform.localRotation, R, 1f);


                CR = Quaternion.Euler(new Vector3(0f, gameObject.transform.localEulerAngles.y, gameObject.transform.localEulerAngles.z));
                gameObject.transform.localRotation = Quaternion.Lerp(gameObject.transform.localRotation, CR, 0.1f);
            }


            // At or above 0.7, PG_Aim is hidden and no bones are posed. Below it, offsets are
            // added onto the bones' current Euler angles.
            if (Player.GetComponent<Player_BehaviourController>().PlayerCurrentState_Var < 0.7f)
            {
                Player.GetComponent<Player_BehaviourController>().PG_Aim.SetActive(true);



                if (Player.GetComponent<Player_BehaviourController>().PlayerState == Player_BehaviourController.State.Pistol)
                {
                    // For the pistol, P_Body1 gains pitch V1, loses yaw V2 and loses 10 degrees of
                    // roll. P_Body2 gets the opposite pitch and the same roll.
                    P_Body1.transform.localEulerAngles = new Vector3(P_Body1.transform.localEulerAngles.x + V1, P_Body1.transform.localEulerAngles.y - V2, P_Body1.transform.localEulerAngles.z - 10f);
                    P_Body2.transform.localEulerAngles = new Vector3(P_Body2.transform.localEulerAngles.x - V1, P_Body2.transform.localEulerAngles.y, P_Body2.transform.localEulerAngles.z - 10f);
                    Player.GetComponent<Player_BehaviourController>().Pistol.transform.LookAt(Player.GetComponent<Player_BehaviourController>().PG_Aim.transform.position);
                }

                else if (Player.GetComponent<Player_BehaviourController>().PlayerState == Player_BehaviourController.State.Rifle)
                {
                    // For the rifle, only P_Body1 changes, with pitch -V1, yaw -V2 and 1.5 degrees
                    // less roll.
                    P_Body1.transform.localEulerAngles = new Vector3(P_Body1.transform.localEulerAngles.x - V1, P_Body1.transform.localEulerAngles.y - V2, P_Body1.transform.localEulerAngles.z - 1.5f);
                    Player.GetComponent<Player_BehaviourController>().Rifle.transform.LookAt(Player.GetComponent<Player_BehaviourController>().PG_Aim.transform.position);
                }



            }

            else
            {
                Player.GetComponent<Player_BehaviourController>().PG_Aim.SetActive(false);
            }


            // Player keeps its own pitch and roll and moves halfway toward this transform's yaw
            // each frame.
            PR = Quaternion.Euler(new Vector3(Player.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, Player.transform.localEulerAngles.z));
            Player.transform.localRotation = Quaternion.Lerp(Player.transform.localRotation, PR, 0.5f);

        }

        else
        {
            if (Input.touchCount == 0)
            {
                // When not wielded, the idle pitch target is CR_Xval, the pitch last written by
                // the touch path, and AimCam snaps to a fixed 12.59 degrees.
                CR = Quaternion.Euler(new Vector3(CR_Xval, gameObject.transform.localEulerAngles.y, gameObject.transform.localEulerAngles.z));
                gameObject.transform.localRotation = Quaternion.Lerp(gameObject.transform.localRotation, CR, 0.1f);


                R = Quaternion.Euler(new Vector3(12.59f, AimCam.transform.localEulerAngles.y, AimCam.transform.localEulerAngles.z));
                AimCam.transform.localRotation = Quaternion.Lerp(AimCam.transform.localRotation, R, 1f);
            }
        }

        if (!ScreenPressed)
        {
            // The angles are kept, so the next press continues from rotationXtemp and
            // rotationYtemp.
            index = -1;
            return;
        }
        if (Input.touchCount == 0)
        {
            index = -1;
        }


        // This is overwritten every frame, so sensitivityX alone drives both axes.
        sensitivityY = sensitivityX;
        // Stun's offset loses a twentieth per frame, so 10 becomes 9.5 and then 9.025.
        stunY += (0 - stunY) / 20;




        for (int j = 0; j < Input.touchCount; j++)
        {
            Touch touch = Input.touches[j];
            // Screen.width / 2 uses integer division. At width 1000, 500 - 416.7 leaves touches
            // left of about x 83 ignored.
            if (touch.position.x < Screen.width / 2 - Screen.width / 2.4f)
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

                    // A new touch sets both points to itself, so its first delta is zero and it
                    // becomes the tracked finger.
                    controllerPositionNext = new Vector2(touch.position.x, Screen.height - touch.position.y);
                    controllerPositionTemp = controllerPositionNext;
                    index = j;
                }
                else if (index == j)
                {
                    controllerPositionNext = new Vector2(touch.position.x, Screen.height - touch.position.y);


                    Vector2 delta = (controllerPositionNext - controllerPositionTemp);

                    rotationX = (rotationXtemp + delta.x * sensitivityX * Time.deltaTime);
                    rotationY = (rotationYtemp + dir * delta.y * sensitivityY * Time.deltaTime);
                    // The reference moves 30% toward the finger. If the finger stops 100 px away,
                    // the following frames see deltas of 100, 70 and then 49.
                    controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.3F);

                    // When the finger is cancelled, tracking moves to a remaining finger with
                    // fresh points, and the frame ends before any rotation or aim update.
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
                    // This leaves the loop once the tracked touch is handled, so only one finger
                    // steers per frame.
                    break;

                }
            }
        }



        /////////////////from 1 to 0 runtime
        if (Input.touchCount == 1 && index != 0)
        {

            // A lone finger not tracked as index 0 is adopted with fresh points, so lifting one of
            // two fingers causes no jump.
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
        // limits, a pitch of -75 becomes -60.
        rotationX = ClampAngle(rotationX, minimumX, maximumX);
        rotationY = ClampAngle(rotationY, minimumY, maximumY);

        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);

        // If there's a root node assigned, rotate the root node left and right
        if (root != null)
        {
            // This transform keeps only the yaw and root keeps only the pitch, because the other
            // Euler components are zeroed right after each assignment.
            transform.localRotation = originalRotation * xQuaternion;
            // Clamp the vertical euler angle to make sure it doesn't loop
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);

            root.localRotation = originalRotation * yQuaternion;

            root.localEulerAngles = new Vector3(root.localEulerAngles.x, 0, 0);

        }

        else
        {
            // Without root, yaw and pitch combine on this transform, and the pitch is then negated
            // in Euler form.
            transform.localRotation = originalRotation * xQuaternion * yQuaternion;
            // Clamp the vertical euler angle to make sure it doesn't loop
            transform.localEulerAngles = new Vector3(-transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
            // The unwielded idle branch eases back toward this pitch while no finger is down.
            CR_Xval = transform.localEulerAngles.x;

            if (Weapon_Weilded)
            {
                //	21 is the extreem end point
                if (gameObject.transform.localEulerAngles.x <= 21)
                {
                    // Euler x reads back in [0, 360). At or below 21, V3 is the negated pitch, and
                    // above 21 it is 360 minus the pitch. An x of 10 gives V3 = -10, and an x of
                    // 340 gives V3 = 20 and V1 = 10.
                    V3 = -gameObject.transform.localEulerAngles.x;
                }else
                {
                    V3 = (360 - gameObject.transform.localEulerAngles.x);
                }



                V2 = 25;

                V1 = V3 / 2;


                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);

                // AimCam pitch is this pitch plus V1 plus 7.5, so an x of 340 with V1 of 10 gives
                // 357.5. Xval keeps that value for frames without a touch.
                R = Quaternion.Euler(new Vector3(transform.localEulerAngles.x + V1 + 7.5f, AimCam.transform.localEulerAngles.y, AimCam.transform.localEulerAngles.z));
                AimCam.transform.localRotation = Quaternion.Lerp(AimCam.transform.localRotation, R, 1f);
                Xval = transform.localEulerAngles.x + V1 + 7.5f;

                // In wielded mode this transform keeps only its yaw, which Player follows through
                // the lerp earlier in LateUpdate.
                transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);

            }
        }
        // These are saved as the base for the next frame's deltas.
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

    /// <summary>
    /// This shifts the angle once by 180, not 360, before clamping, so 200 becomes 20.
    /// </summary>
    static float ClampAngle_Wall(float angle, float min, float max)
    {

        if (angle < -180)
            angle += 180;
        if (angle > 180)
            angle -= 180;
        return Mathf.Clamp(angle, min, max);
    }
}
