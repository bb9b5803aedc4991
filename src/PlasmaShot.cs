/*
 * A projectile that reacts by the tag of what it hits, then destroys itself. Walls ("Paredes") get
 * the large explosion, and "Plantas" and "Enemy" get the smaller one, each removed after 1.2
 * seconds. Wall and plant hits also play a sound and shake the camera, and enemy hits deal
 * EnemyDamage.TakeDamage(10, 50).
 */
using UnityEngine;

public class PlasmaShot : MonoBehaviour
{
    public GameObject Explosion;
    public GameObject ExplosionMenor;
    // Start is called before the first frame update
    void Start()
    {
    }
    void OnCollisionEnter(Collision Other)
    {		
        if (Other.gameObject.CompareTag("Paredes"))
        {
            AudioManager.instance.PlaySFX("ExplosionRock");
            var explosion = Instantiate(Explosion, transform.position, Quaternion.LookRotation(transform.position));

            Destroy(explosion, 1.2f);
            FindObjectOfType<CameraShake>().shouldShake = true;
            Destroy(gameObject);
        }

		if (Other.gameObject.CompareTag("Plantas"))
		{
			AudioManager.instance.PlaySFX("ExplosionRock");
			var explosion = Instantiate(ExplosionMenor, transform.position, Quaternion.LookRotation(transform.position));

			Destroy(explosion, 1.2f);
			FindObjectOfType<CameraShake>().shouldShake = true;
			Destroy(gameObject);
		}

		// An object has a single tag, so at most one of these branches runs per collision.
		if (Other.gameObject.CompareTag("Enemy"))
		{
			var explosion = Instantiate(ExplosionMenor, transform.position, Quaternion.LookRotation(transform.position));
			Destroy(explosion, 1.2f);
			// The hit enemy must carry EnemyDamage.
			EnemyDamage enemyDamage = Other.gameObject.GetComponent<EnemyDamage>();
			enemyDamage.TakeDamage(10,50);
			Destroy(gameObject);
		}
	}
}
