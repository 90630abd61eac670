/*
 * Reports the inner minimap image's radius as the smaller half-extent of its RectTransform,
 * looking the RectTransform up once and caching it.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(UnityEngine.UI.Image))]
public class InnerMap : MonoBehaviour
{

    private RectTransform _innerMapRect;

    public RectTransform InnerMapRect
    {
        get
        {
            // Unity's bool test on a component is false for both unassigned and destroyed
            // references, so either case triggers a fresh lookup.
            if (!_innerMapRect)
            {
                _innerMapRect = GetComponent<RectTransform>();
            }

            return _innerMapRect;
        }
    }

    public float getMapRadius()
    {
        Vector3[] v = new Vector3[4];
        InnerMapRect.GetLocalCorners(v);

        float mapRadius;
        // Corner 0 is the bottom-left in local space, so with a centred pivot its coordinates are
        // minus half the width and height; a 200x100 rect gives a radius of 50.
        if (Mathf.Abs(v[0].x) < Mathf.Abs(v[0].y))
        {
            mapRadius = Mathf.Abs(v[0].x);
        }
        else
        {
            mapRadius = Mathf.Abs(v[0].y);
        }

        return mapRadius;
    }



}
