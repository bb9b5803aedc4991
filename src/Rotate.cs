using UnityEngine;

public class Rotate : MonoBehaviour
{

    public float speed;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes speed mean degrees per second around the local Y axis,
        // whatever the frame rate.
        transform.Rotate(0, Time.deltaTime * speed, 0);
    }
}
