/*
 * Swaps the continue button for a progress panel, then loads SceneName asynchronously and mirrors
 * the load progress in the image's fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour
{
    float value;
    public Image loadingSlider;
    public GameObject ContinueBtn, ProgressBarPanel;
    public string SceneName;


    public void ContinueBtnPressed()
    {
        ContinueBtn.SetActive(false);
        ProgressBarPanel.SetActive(true);

        StartCoroutine(loadAsync(SceneName));
    }


    IEnumerator loadAsync(string levelName)
    {
        // The 0.1-second wait is in scaled time, so it runs before the load begins.
        yield return new WaitForSeconds(0.1f);
        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);

        while (!operation.isDone)
        {
            // Unity's load progress holds near 0.9 during scene activation, so the fill rarely
            // shows full before the scene switches.
            loadingSlider.fillAmount = operation.progress;

            // Yielding a bool only waits one frame before the loop checks again.
            yield return operation.isDone;
        }

    }

}
