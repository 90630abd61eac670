/*
 * Moves a group of enemies in a cutscene. After RunEnemies sets Run, Update moves every element of
 * Enemies forward at 1 unit per second, each in its own local frame. The fader triggers and
 * Next_Anim work the same way as in the other camera shots.
 */
using UnityEngine;

public class Cam_Anim3 : MonoBehaviour
{
    public GameObject[] Enemies;
    public GameObject Fader;
    public GameObject Next;
    private bool Run = false;

   

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Run) //run prpritory to true
        {
            // Every entry must be assigned; a null or destroyed element throws when its transform
            // is read.
            foreach (GameObject enemy in Enemies)
            {
                enemy.transform.Translate(Vector3.forward * Time.deltaTime  *1f);
            }
        }
    }

    public void RunEnemies()
    {
        Run = true;
    }

    public void FadeIn()
    {
        Fader.GetComponent<Animator>().SetTrigger("FadeIn");
    }
    public void FadeOut()
    {
        Fader.GetComponent<Animator>().SetTrigger("FadeOut");
    }
    public void Next_Anim()
    {
        Next.SetActive(true);
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }
}
