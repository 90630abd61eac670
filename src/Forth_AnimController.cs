using UnityEngine;

/// <summary>
/// Fader must carry gameplay_Fade.
/// </summary>
public class Forth_AnimController : MonoBehaviour
{
    public GameObject Fader;
    public GameObject Next;
    public GameObject Parent;
    // Use this for initialization
    private void Start()
    {
	
	}
	
	// Update is called once per frame
	private void Update()
    {
	
	}
    public void Fade(int n)
    {
        Fader.GetComponent<gameplay_Fade>().FadeIn();
    }
    /// <summary>
    /// Next is activated before Parent is hidden.
    /// </summary>
    public void Next_()
    {
        Next.SetActive(true);
        Parent.SetActive(false);
    }
}
