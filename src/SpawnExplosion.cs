/*
 * Self-detonating enemy. Each frame it measures the distance to the player. Once it is within 4
 * units and alive, it shows Carregar, and two seconds later it spawns the explosion at ground
 * height and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnExplosion : MonoBehaviour
{
    public GameObject Explosion;
    public GameObject Carregar;
    [HideInInspector]
    public GameObject player;
    EnemyDamage _enemyDamage;
    float _Distance;


    public GameObject GetPlayer()
    {
        return player;
    }
    void Start()
    {
        player = GameObject.Find("Player");
        _enemyDamage = GetComponent<EnemyDamage>();
    }

    IEnumerator Explosao(float Delay)
    {

        yield return new WaitForSeconds(Delay);
        // The effect's height is forced to y = 0, and the effect is destroyed after 2 seconds.
        var Effect = Instantiate(Explosion, new Vector3(transform.position.x, 0, transform.position.z), transform.rotation);
        Destroy(Effect, 2f);
        gameObject.SetActive(false);
    }

    void Update()
    {
        _Distance = Vector3.Distance(transform.position, player.transform.position);

        if(_Distance <4f && !_enemyDamage.enemy.isDead)
        {
            Carregar.SetActive(true);
           // A new coroutine starts on every frame spent in range. The first one to finish
           // deactivates the object, which stops the rest.
           StartCoroutine(Explosao(2f));
            
        }
    }
}
