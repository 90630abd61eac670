using UnityEngine;

public class First_Enemy_Anim : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    /// <summary>
    /// The Animator on this object needs an "Angry" trigger.
    /// </summary>
    public void Call_GetAngryAnim()
    {
        gameObject.GetComponent<Animator>().SetTrigger("Angry");
    }
}
