using UnityEngine;

public class Lock_Cards : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Player")
        {
            // Deactivating the card ends further collisions, so Get_Codes runs once per pickup.
            Game_Controller.Instance.Get_Codes();
            gameObject.SetActive(false);
        }
    }
}
