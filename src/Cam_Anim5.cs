/*
 * Moves every vehicle forward each frame with no start flag. Movement begins as soon as the object
 * is active. The fader triggers and Next_Anim match the other camera shots.
 */
using UnityEngine;

public class Cam_Anim5 : MonoBehaviour
{
    public GameObject[] Vehicles;
    public GameObject Fader;
    public GameObject Next;

    

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        {
            
            foreach(GameObject car in Vehicles)
            {
                car.transform.Translate(Vector3.forward * Time.deltaTime * 7.5f);

                // The name match is exact. An object named "Helicopter" gets a second move, for
                // 13.5 units per second in all. At a 0.02-second frame that is 0.15 plus 0.12, or
                // 0.27 units.
                if(car.name== "Helicopter")
                {
                    car.transform.Translate(Vector3.forward * Time.deltaTime * 6f);
                }
            }
        }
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
