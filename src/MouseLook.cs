/*
 * Turns the object from mouse movement each frame in one of three modes. In the both-axes mode,
 * yaw is the current local Y angle plus the mouse X delta. Pitch builds up in rotationY, is
 * clamped to the minimum and maximum Y limits, and is applied negated. MouseX mode only turns
 * around Y, and MouseY mode keeps the current yaw. Start freezes any Rigidbody's rotation so
 * physics does not turn the object.
 */
using UnityEngine;


    [AddComponentMenu("Camera-Control/Mouse Look")]
    public class MouseLook : MonoBehaviour
    {
       

        public RotationAxes axes = RotationAxes.MouseXAndY;
        public  enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
        public  float sensitivityX = 15F;
        public  float sensitivityY = 15F;

        public  float minimumX = -360F;
        public  float maximumX = 360F;

        public  float minimumY = -60F;
        public  float maximumY = 60F;

        /// <summary>
        /// Pitch is kept here rather than read back from localEulerAngles, because Unity returns
        /// angles from 0 to 360 and a clamp to -60 through 60 would fail on them.
        /// </summary>
        float rotationY = 0F;
        

        void Update()
        {
            if (axes == RotationAxes.MouseXAndY)
            {
                float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;

                rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
                // For example, rotationY at 55 plus a mouse Y of 0.5 times 15 gives 62.5, which
                // clamps to 60.
                rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
                
                // Pitch is negated because a positive X euler angle tilts down in Unity. Z is
                // forced to 0 so no roll builds up.
                transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);

            }
            else if (axes == RotationAxes.MouseX)
            {
                transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
            }
            else
            {
                rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
                rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
                
                transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
            }
        }

        void Start()
        {
            // Make the rigid body not change rotation
            if (GetComponent<Rigidbody>())
                GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
