/*
 * Drives a UI Scrollbar as a slideshow. NextButton and PreviousButton move a target value k by a
 * fixed step, clamped to 0..1, and Update eases the bar toward k while ButtonClicked is set.
 * OnEnable derives the step from count and, when IsAutoScroll is on, starts a timed loop that
 * bounces between AutoNext and AutoBack. ContentDrag hands control back to manual dragging.
 */
using UnityEngine.UI;
using UnityEngine;

public class AutoScrolling : MonoBehaviour
{
    float k;
    bool ButtonClicked;
    int index = 1;
    float n;
    float ScrollSteps;
    public Scrollbar ScrollBar;
    public int count;
    public bool IsAutoScroll;
    public float scrollsteps;
    public float slideDelay;


    void OnEnable()
    {

        n = count-1;
        // The step is one slide's share of the 0..1 range plus the scrollsteps adjustment. For
        // example, count 5 gives n 4 and a step of 0.25 + scrollsteps. A count of 1 makes n zero,
        // so the float division gives infinity.
        ScrollSteps = (1 / n) + scrollsteps;

        if (IsAutoScroll)
        {
            Invoke("AutoNext", slideDelay);
        }
    }

    void Update()
    {
        if (ButtonClicked)
        {
            // Lerping by 0.1 per frame closes 10% of the remaining gap, so the motion slows near k
            // and its speed depends on frame rate.
            ScrollBar.GetComponent<Scrollbar>().value = Mathf.Lerp(ScrollBar.GetComponent<Scrollbar>().value, k, 0.1f);
        }
    }

    public void AutoNext()
    {
        // index runs from 1 to 5 whatever count is, so each forward run makes four steps before
        // turning back.
        if (index < 5)
        {
            NextButton();
            Invoke("AutoNext", slideDelay);
            index++;
        }
        else
        {
            CancelInvoke("AutoNext");
            Invoke("AutoBack", slideDelay);
        }
    }

    public void AutoBack()
    {
        if (index > 1)
        {
            PreviousButton();
            Invoke("AutoBack", slideDelay);
            index--;
        }
        else
        {
            CancelInvoke("AutoBack");
            Invoke("AutoNext", slideDelay);
        }
    }


    public void NextButton()
    {
        k = Mathf.Clamp(k + ScrollSteps, 0.0f, 1.0f);
        ButtonClicked = true;
    }

    public void PreviousButton()
    {
        k = Mathf.Clamp(k - ScrollSteps, 0.0f, 1.0f);
        ButtonClicked = true;
    }


    public void ContentDrag()
    {
        ButtonClicked = false;
        // Syncing k to the bar's current value means the next button press steps from wherever the
        // user dragged to.
        k = Mathf.Clamp(ScrollBar.GetComponent<Scrollbar>().value, 0.0f, 1.0f);

    }
}
