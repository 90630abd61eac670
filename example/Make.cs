// Small helpers the scene builders use to make objects as the editor would.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Make
{
    /// <summary>
    /// Parenting passes false for worldPositionStays, so the child keeps its local pose under the
    /// parent; the tag is set only when one is given, and SetActive runs last, after parent and
    /// tag.
    /// </summary>
    public static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    public static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Returns the component already on the object, or adds one only when none is found, so calling
    /// it twice does not stack a second copy.
    /// </summary>
    public static T With<T>(this GameObject go) where T : Component => go.GetComponent<T>() ?? go.AddComponent<T>();

    public static Text Text(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Go(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, GameObject parent, bool active = true) => Go(name, parent, active).AddComponent<Image>();

    /// <summary>
    /// The button's own Image is its graphic, and each given action becomes a click listener in the
    /// order passed.
    /// </summary>
    public static Button Button(string name, GameObject parent, params UnityAction[] onClick)
    {
        GameObject go = Go(name, parent);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        foreach (UnityAction a in onClick) b.onClick.AddListener(a);
        return b;
    }

    /// <summary>
    /// A one-second mono clip: 44100 samples at 44100 Hz, not streamed.
    /// </summary>
    public static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    public static Texture2D Texture(string name) => new Texture2D(64, 64) { name = name };
}
