using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is an empty component; it holds no state and does nothing each frame.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
