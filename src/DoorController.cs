/*
 * Polls once a second until Game_Controller.Instance exists, then schedules Open_Doors half a
 * second later, but Open_Doors has no body. Door_NavMeshObstacle turns on carving for the child
 * NavMeshObstacle, so NavMesh agents path around the door.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class DoorController : MonoBehaviour
{
    [HideInInspector]
    public NavMeshObstacle DoorObstacle;
    private bool Chk;
    // Use this for initialization
    private void Start()
    {
        DoorObstacle = gameObject.GetComponentInChildren<NavMeshObstacle>();
        StartCoroutine(OpenDoors());
    }
    private IEnumerator OpenDoors()
    {
        yield return new WaitForSeconds(1f);
        if (Game_Controller.Instance)
        {
            Invoke("Open_Doors", 0.5f);
        }
        else
        {
            StartCoroutine(OpenDoors());
        }
    }
    private void Open_Doors()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void Door_NavMeshObstacle()
    {
        DoorObstacle.carving = true;
        DoorObstacle.carvingTimeToStationary = 0.25f;
    }
}
