// Stand-ins for small third-party assets: the RTS camera (RTS_Cam), the waypoint mover (hoMove)
// and the screen-overlay image effect (UnityStandardAssets.ImageEffects).
using UnityEngine;

namespace RTS_Cam
{
    /// <summary>While it has a target it follows it on the ground plane, keeping its height.</summary>
    public class RTS_Camera : MonoBehaviour
    {
        public Transform targetFollow;
        public Vector3 targetOffset;

        public void SetTarget(Transform target) => targetFollow = target;
        public void ResetTarget() => targetFollow = null;

        void LateUpdate()
        {
            if (targetFollow != null)
                transform.position = new Vector3(targetFollow.position.x, transform.position.y, targetFollow.position.z) + targetOffset;
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class ScreenOverlay : MonoBehaviour { }
}

/// <summary>Walks the object along its waypoints at its speed once StartMove is called.</summary>
public class hoMove : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 5f;
    int next;
    bool moving;

    public void StartMove() { moving = true; next = 0; }
    public void Stop() => moving = false;

    void Update()
    {
        if (!moving || waypoints == null || next >= waypoints.Length) return;
        Vector3 target = waypoints[next].position;
        transform.LookAt(target);
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target && ++next >= waypoints.Length) moving = false;
    }
}
