using System.Collections;
using UnityEngine;

public class EP_Activator : MonoBehaviour
{
    public GameObject E;
    public GameObject P;
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
    /// <summary>
    /// After 0.75 s, E and P are activated in the same frame.
    /// </summary>
    private IEnumerator Active_All()
    {
        yield return new WaitForSeconds(0.75f);
        E.SetActive(true);
        P.SetActive(true);
    }
}
