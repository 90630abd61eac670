/*
 * The enemy list comes from a tag search that repeats each frame until it returns at least one
 * object and then stops, so enemies spawned later are never added. Target is cleared first, so it
 * stays null when no "Player" object exists or every listed enemy is gone.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the level's enemies and, each frame, the one nearest the player as Target.
/// </summary>
public class Indicator : MonoBehaviour
{
    public static Indicator Instance;
    public List<GameObject> Enemies = new List<GameObject>();
    public GameObject Target;
    bool Enemies_Found;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Update()
    {
        if (!Enemies_Found)
        {
            Enemies = new List<GameObject>(GameObject.FindGameObjectsWithTag("Enemy"));
            Enemies_Found = Enemies.Count > 0;
        }
        GameObject Player = GameObject.Find("Player");
        Target = null;
        if (Player == null)
            return;
        float nearest = float.MaxValue;
        foreach (GameObject enemy in Enemies)
        {
            // Destroyed enemies stay in the list and compare equal to null, so they are skipped
            // here.
            if (enemy == null)
                continue;
            float dist = Vector3.Distance(Player.transform.position, enemy.transform.position);
            if (dist < nearest)
            {
                nearest = dist;
                Target = enemy;
            }
        }
    }
}
