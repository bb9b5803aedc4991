using UnityEngine;

/// <summary>
/// On the main camera: while shouldShake is set, the local position jumps randomly by up to power
/// for duration seconds, then it is restored and the flag cleared.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float power = 0.2f;
    public float duration = 0.3f;
    public bool shouldShake;

    private Vector3 startPosition;
    private float timeLeft;

    void Start()
    {
        startPosition = transform.localPosition;
        timeLeft = duration;
    }

    void Update()
    {
        if (shouldShake)
        {
            if (timeLeft > 0)
            {
                transform.localPosition = startPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * power;
                timeLeft -= Time.deltaTime;
            }
            else
            {
                shouldShake = false;
                timeLeft = duration;
                transform.localPosition = startPosition;
            }
        }
    }
}
