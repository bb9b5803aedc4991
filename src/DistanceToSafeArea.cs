using UnityEngine;

public class DistanceToSafeArea : MonoBehaviour
{
    public GameObject refAreaSafe;
    public GameObject Spawner;

    private GameObject _player;
    private Spawning _spawning;

    // Start is called before the first frame update
    void Start()
    {
        _spawning = GameObject.Find("Spawner").GetComponent<Spawning>();
        _player = GameObject.Find("Player");
    }
}
