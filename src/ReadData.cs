using UnityEngine;

public class ReadData : MonoBehaviour
{
    public string[] PlayStoreLink;
    public Texture2D[] GameScreenshot;

    /// <summary>
    /// The screenshot of entry i, null when it has none.
    /// </summary>
    public Texture2D Getdata(int i)
    {
        if (i < 0 || i >= GameScreenshot.Length)
            return null;
        return GameScreenshot[i];
    }
}
