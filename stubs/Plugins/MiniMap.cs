// Stand-in for the mini-map asset's runtime, which is not in the project: a MapMarker shows itself
// each frame as an icon (an Image with its marker sprite) under the map's MarkerGroup, placed by its
// offset from the player and kept within the InnerMap's radius, and the MapArrow is turned to the
// player's heading. The asset's InnerMap, MarkerGroup and MapArrow are among the game's scripts,
// which this library cannot name, so they are reached by their type names.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour
{
    public Sprite markerSprite;
    GameObject icon;

    static MonoBehaviour Part(string type) => FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == type);

    void LateUpdate()
    {
        MonoBehaviour map = Part("InnerMap"), group = Part("MarkerGroup"), arrow = Part("MapArrow");
        GameObject player = GameObject.Find("Player");
        if (map == null || group == null || player == null) return;
        if (icon == null)
        {
            icon = new GameObject(name + "Icon");
            icon.transform.SetParent(group.transform, false);
            icon.AddComponent<Image>().sprite = markerSprite;
        }
        Vector3 offset = transform.position - player.transform.position;
        var at = new Vector2(offset.x, offset.z);
        float radius = ((dynamic)map).getMapRadius();
        icon.transform.localPosition = at.magnitude > radius ? at * (radius / at.magnitude) : at;
        if (arrow != null) ((dynamic)arrow).rotate(Quaternion.Euler(0, 0, -player.transform.eulerAngles.y));
    }
}
