/*
 * Finds the player by tag at start. SpawnShooter creates a fireball body at Spawn and pushes it
 * toward the player's position at that moment.
 */
using UnityEngine;

public class FireBallEnemy : MonoBehaviour
{
    public Rigidbody Fireball;
    [SerializeField]
    public GameObject Spawn;
   // var posicionar player
   public Transform player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }
    void SpawnShooter()
    {
       

        Rigidbody projectile = Instantiate(Fireball, Spawn.transform.position, Quaternion.identity);	

	float speed = 600f;
     // The normalized direction scaled by 600 gives a force of 600 along the line to the player.
     // It is added once, with the default force mode.
     Vector3 myVector = (player.position - projectile.position).normalized;
     
     projectile.AddForce(myVector.x * speed, myVector.y * speed, myVector.z * speed);

    }

}
