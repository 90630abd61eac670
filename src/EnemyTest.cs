using UnityEngine;

/// <summary>
/// Empty component: none of its methods do anything.
/// </summary>
public class EnemyTest : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
    private void Destroy_This()
    {
    }
}
