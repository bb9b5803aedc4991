using UnityEngine;

/// <summary>
/// Switches the scene's mob spawner on and off. The Spawner object stays active, since other
/// scripts find it by name.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    public SpawnerMobs spawner;

    void Awake()
    {
        instance = this;
    }

    public void ActiveSpawner()
    {
        spawner.enabled = true;
        AudioManager.instance.PlayMusic("CombatMobs");
    }

    public void DesactiveSpawner()
    {
        spawner.enabled = false;
    }
}
