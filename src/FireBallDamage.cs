/*
 * Holds damage and force values for a fireball, for other scripts to read.
 */
using UnityEngine;

public class FireBallDamage : MonoBehaviour
{
    

    
    public float damage = 20f;
    public float force = 5;

}
