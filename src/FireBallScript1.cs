/*
 * A projectile that spawns SpawnExplosion at its position and then deactivates itself instead of
 * being destroyed. This happens when it touches a collider tagged Solo or Parede, or when
 * Explosion is called.
 */
using UnityEngine;

public class FireBallScript1 : MonoBehaviour
{
    public GameObject SpawnExplosion;
    private Rigidbody _Body;

    public void Explosion()
    {
        Instantiate(this.SpawnExplosion, this.transform.position, Quaternion.identity);
        this.gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        switch (other.gameObject.tag)
        {
            case "Solo":
            case "Parede":
                {

                    Instantiate(this.SpawnExplosion, this.transform.position, Quaternion.identity);
                    this.gameObject.SetActive(false);
                }
                break;
        }
    }
}
