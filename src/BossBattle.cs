using UnityEngine;

/// <summary>
/// Pairs a name with a boss prefab so bosses can be listed in the inspector.
/// </summary>
[System.Serializable]
public class BossBattle
{
    public string name;      // "Warrior", "Archer", etc... for debugging/future use
    public GameObject boss; // Warrior Preab, Archer Prefab, etc...
}
