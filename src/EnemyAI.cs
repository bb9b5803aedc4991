/*
 * Enemy holds one set of combat stats used by several scripts. Its shorter constructors fill only
 * the fields that kind of object needs and leave the rest at zero or false. EnemyAI finds the
 * player object at start. On each physics step while its Enemy is alive, it passes the distance to
 * the player into the Animator's "Distance" parameter for melee enemies, so the Animator's
 * transitions can react to range. It also latches _stopGame once the player is dead.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Enemy //varaiveis e contrutores
{
    public float speed, accuracy, rotSpeed, health, maxHealth;
    public int damage, force;
    [HideInInspector]
    public bool canDamage, isDead;


    public Enemy(float speed, float accuracy, float rotSpeed, float health, float maxHealth, int damage,
                 int force, bool canDamage, bool isDead)
    {
        this.speed  = speed;
        this.accuracy = accuracy; 
        this.rotSpeed = rotSpeed;
        this.health = health; 
        this.maxHealth = maxHealth;
        this.force = force;
        this.damage = damage;
        this.canDamage = canDamage;
        this.isDead = isDead;
    }

    /// <summary>
    /// speed, accuracy and rotSpeed stay at 0 with this constructor.
    /// </summary>
    public Enemy(float health, float maxHealth, int damage, int force, bool canDamage, bool isDead) //const para trap
    {
        this.health = health;
        this.maxHealth = maxHealth;
        this.damage = damage;
        this.force = force;
        this.canDamage = canDamage;
        this.isDead = isDead;
    }

    /// <summary>
    /// damage and force also stay at 0 here, along with speed, accuracy and rotSpeed.
    /// </summary>
    public Enemy(float health, float maxHealth, bool canDamage, bool isDead) //const para explosion barrel
    {
        this.health = health;
        this.maxHealth = maxHealth;
        this.canDamage = canDamage;
        this.isDead = isDead;
    }

}

public class EnemyAI : MonoBehaviour
{

    [HideInInspector]
    public GameObject player;

    private Animator _anim;
    private bool _stopGame;
    public bool IsRangAttack;

    //inimigo
    Enemy enemy = new Enemy(0.5f, 1f, 0.5f, 100f, 100f, 50,20, true, false);

    public float damage = 20f;
    public float force = 5;
    //move
    private bool turning = false;

    public GameObject GetPlayer()
    {
        return player;
    }
    void Start()
    {

        // If no object is named "Player", GameObject.Find returns null and FixedUpdate then fails
        // on player.transform.
        player = GameObject.Find("Player");
        _anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (enemy.isDead == false)
        {
            // Ranged enemies never update "Distance", so their Animator keeps whatever value it
            // already had.
            if (!IsRangAttack)
            {
                _anim.SetFloat("Distance", Vector3.Distance(transform.position, player.transform.position));
            }

           

            // StopAttack only sets _stopGame, and that flag keeps this check from calling it
            // again.
            if (PlayerControls.instance.player.isDead == true && _stopGame == false)
            {
                StopAttack();
            }
        }
        
    }


    private void OnDrawGizmos()
    {
        Debug.DrawLine(this.transform.position, transform.position + transform.forward, Color.yellow);
    }

    public void StopAttack()
    {
        _stopGame = true;
    }

  }
