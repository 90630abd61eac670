using UnityEngine;

public class MoveBack : MonoBehaviour
{
    public float Speed;
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Translate uses local space, so this moves along the object's own -Z at Speed units per
        // second regardless of frame rate.
        gameObject.transform.Translate(Vector3.back * Time.deltaTime * Speed);
    }
}
