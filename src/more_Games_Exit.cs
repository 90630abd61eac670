using UnityEngine;

public class more_Games_Exit : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

	public void Exit_Me()
	{
		// This only hides the panel; nothing is destroyed, so reactivating shows it again.
		gameObject.SetActive (false);
	}

}
