/*
 * On a left click, casts a ray from this camera through the mouse position. If the hit object has
 * targetsTag, it becomes the RTS_Camera target; any other hit clears the target. A click that hits
 * nothing leaves the target as it was.
 */
using UnityEngine;
using RTS_Cam;

[RequireComponent(typeof(RTS_Camera))]
public class TargetSelector : MonoBehaviour
{
    private RTS_Camera cam;
    /// <summary>
    /// The new modifier hides the inherited Component.camera member. This field needs a Camera on
    /// the same object, or the ray call throws.
    /// </summary>
    private new Camera camera;

    public string targetsTag;

    private void Start()
    {
        cam = gameObject.GetComponent<RTS_Camera>();
        camera = gameObject.GetComponent<Camera>();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.CompareTag(targetsTag))
                    cam.SetTarget(hit.transform);
                else
                    cam.ResetTarget();
            }
        }
    }
}
