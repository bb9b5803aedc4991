/*
 * Wave holds the enemy prefabs and spawn points that SpawnerMobs reads by index; Spawning has no
 * members.
 */
using UnityEngine;

public class Spawning : MonoBehaviour
{
    
}

[System.Serializable]
public class Wave
{
    public string name;
    public Transform[] enemy;
    public int count;
    public float rate;
    public Transform[] spawnPoints;
}
