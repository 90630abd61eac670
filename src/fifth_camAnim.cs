using UnityEngine;

public class fifth_camAnim : MonoBehaviour
{
    public GameObject Fader;
    public GameObject Tip;
    public GameObject Parent;
    // Use this for initialization
    private void Start()
    {
	
	}
	
	// Update is called once per frame
	private void Update()
    {
	
	}

    /// <summary>
    /// Fader must carry gameplay_Fade. The call always fades in.
    /// </summary>
    public void Fade(int n)
    {
        Fader.GetComponent<gameplay_Fade>().FadeIn();
    }
    /// <summary>
    /// Tip is activated before Parent is hidden.
    /// </summary>
    public void Open_Tip()
    {
        Tip.SetActive(true);
        Parent.SetActive(false);
    }
}
