/*
 * Fills level thumbnail buttons with sprites from a ReadData found in the scene and stores a link
 * for each slot. OnBtnClick opens the link for the clicked button, so Start must have run first to
 * fill playStoreLinks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetData : MonoBehaviour
{
    public ReadData readData;
    public List<Button> LevelThumbnails;
    public string[] playStoreLinks;
    void Start()
    {
        readData = FindObjectOfType<ReadData>();

        if (readData != null)
        {
            playStoreLinks = new string[readData.PlayStoreLink.Length];
            // The loop is bounded by GameScreenshot but indexes LevelThumbnails and PlayStoreLink
            // with the same i, so both need at least as many entries.
            for (int i = 0; i < readData.GameScreenshot.Length; i++)
            {
                if (readData.Getdata(i) != null)
                {
                    Debug.Log("get image data");

                    // The sprite covers the whole texture, has its pivot at the bottom-left and
                    // uses 100 pixels per unit.
                    LevelThumbnails[i].GetComponent<Image>().overrideSprite = Sprite.Create(readData.Getdata(i), new Rect(0, 0, readData.Getdata(i).width, readData.Getdata(i).height), new Vector2(0f, 0f), 100.0f);
                    if (readData.PlayStoreLink[i] != null)
                    {
                        playStoreLinks[i] = readData.PlayStoreLink[i];
                    }
                }
            }
        }
    }


    public void OnBtnClick(int index)
    {
        for (int i = 0; i < readData.PlayStoreLink.Length; i++)
        {
            // Buttons are matched by reference, so every slot holding the same Button as index has
            // its link opened.
            if (LevelThumbnails[i] == LevelThumbnails[index])
            {
                Application.OpenURL(playStoreLinks[i]);

            }
        }
    }
}
