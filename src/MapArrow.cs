/*
 * A minimap arrow that caches its RectTransform and sets the arrow's world rotation from a given
 * quaternion.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour {
    private RectTransform _arrowRect;
    public RectTransform ArrowRect
    {
        get
        {
            if(!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();
                // Without a RectTransform, an error is logged and null is returned, and the lookup
                // repeats on every access.
                if(!_arrowRect)
                {
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
                }
            }

            return _arrowRect;
        }
    }

    public void rotate(Quaternion quat)
    {
        // This sets the world rotation, so the parent's rotation is not added on top.
        ArrowRect.transform.rotation =  quat;
    }

}
