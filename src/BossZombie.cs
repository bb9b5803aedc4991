/*
 * Runs a boss enemy that faces the player, takes hits only during damage windows, and on death
 * gives score and experience and leaves a death effect. A hit lowers its own health and the shared
 * HpBoss.Hp, and flashes its texture. Once health is at most 150 and the spawner flag is set, the
 * hit also starts an endless spawn timer and a repeating attack timer. Both timers drive the
 * animator through its Spawn and Attack triggers. FixedUpdate turns the collider on only while
 * enemy.canDamage is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossZombie : MonoBehaviour
{
    public int exp;
    public int score;

    /// <summary>
    /// Starts at 125 health. That is already below StartSpawnerZombie's 150 threshold, so the
    /// first hit that lands can start spawning.
    /// </summary>
    public Enemy enemy = new Enemy(125f, 125f, true, false);

    [Space]
    private Animator _anim;
    public GameObject[] zombies;
    public GameObject Portal;
    public GameObject Death;
    private BoxCollider _coll;
    public Texture orignal;
    public Texture newChange;
    public Renderer render;
    [SerializeField]
    private bool _activeSpawnerZombie;
    public Rigidbody spawnFireBall;
    public FireBallScript1 fireScript;
    public Transform spawnPoint;

    [Space]
    [SerializeField]
    private GameObject playerTarget;
    [SerializeField]
    private PlayerControls _player;
    [SerializeField]
    private SetScoreUi setupScore;
    [SerializeField]
    private Setexp ExpSetup;
    [SerializeField]
    private SetLevel LevelSetup;


    void Start()
    {
        _anim = GetComponent<Animator>();
        // Turns off collisions between layers 12 and 14 for the whole physics scene, not just for
        // this object.
        Physics.IgnoreLayerCollision(12, 14);
        _coll = GetComponent<BoxCollider>();
        _player = GameObject.Find("Player").GetComponent<PlayerControls>();
        setupScore = GameObject.Find("TxtValuePontos").GetComponent<SetScoreUi>();
        ExpSetup = GameObject.Find("EXP").GetComponent<Setexp>();
        LevelSetup = GameObject.Find("LevelCount").GetComponent<SetLevel>();
        // Integer Random.Range excludes the maximum, so this call comes 30 to 34 s after Start,
        // unless a first hit cancels it in StartSpawnerZombie.
        Invoke("SetTriggerAttack", Random.Range(30, 35));
    }

    public void SpawnZombie()
    {
        Instantiate(zombies[Random.Range(0, zombies.Length)], transform.position, Quaternion.identity);
        // Spawning also closes the damage window until DamageOn opens it again.
        enemy.canDamage = false;
    }

    public void SpawnPortal()
    {
        Instantiate(Portal, transform.position, Quaternion.identity);
    }

    public void DamageOFF()
    {
        enemy.canDamage = false;
    }

    public void DamageOn()
    {
        enemy.canDamage = true;
    }

    public void TakeDamage(int damage, int force)
    {
        //tomar dano
        if (enemy.canDamage)
        {
            // Clearing canDamage first means one window takes one hit; the collider then turns off
            // on the next physics step.
            enemy.canDamage = false;
            _anim.SetTrigger("Hit");
            // Damage and force add up: damage 10 with force 5 removes 15 from this boss and from
            // the shared bar value.
            enemy.health -= damage + force;
            HpBoss.Hp -= (damage + force);

            Change();
            StartSpawnerZombie();

            //morte
            if (enemy.health <= 0)
            {
                // Score and experience are added where the level, experience and score displays
                // read them.
                GameManager.instance.score += score;//soma o score
                GameManager.instance.VarSaves[9] += exp;
                LevelSetup.SetupLevel();
                ExpSetup.SetupEXP();
                setupScore.CustomUpdate();
                enemy.isDead = true;
                Instantiate(Death, transform.position, Quaternion.identity);
                Destroy(gameObject);

            }
        }
    }

    private void StartSpawnerZombie()
    {
        if (enemy.health <= 150 && _activeSpawnerZombie)
        {
            // Integer Random.Range gives 5 to 9 seconds before the first Spawn trigger.
            StartCoroutine(SpawnerTime(Random.Range(5, 10)));
            _activeSpawnerZombie = false;
            // The attack chain starts here; a pending first attack from Start would start another.
            CancelInvoke("SetTriggerAttack");
            Invoke("SetTriggerAttack", 3);
        }
    }

    private void SetTriggerAttack()
    {
        // Each call schedules the next one 5 to 11 seconds later, so once started the attacks
        // repeat until the object is destroyed.
        if (!_activeSpawnerZombie)
        {
            _anim.SetTrigger("Attack");
            Invoke("SetTriggerAttack", Random.Range(5, 12));
        }
    }

    public void AttackFireBall()
    {
        Rigidbody _fire = Instantiate(spawnFireBall, spawnPoint.transform.position, Quaternion.identity);

        float _speed = 700f;
        // The normalized direction times 700 gives a single force of 700 toward the player.
        Vector3 diff = (_player.transform.position - _fire.position).normalized;
        _fire.AddForce(diff.x * _speed, diff.y * _speed, diff.z * _speed);
    }

    IEnumerator SpawnerTime(float delay)
    {
        yield return new WaitForSeconds(delay);
        _anim.SetTrigger("Spawn");
        // After each wait a new coroutine starts with 10 to 19 seconds, so spawns repeat for the
        // boss's lifetime.
        StartCoroutine(SpawnerTime(Random.Range(10, 20)));
    }

    void Change()
    {
        StartCoroutine(ChangeColor(0.1f));
    }

    IEnumerator ChangeColor(float delay)
    {
        // Three swaps of 0.1 s each way make a 0.6 s flash.
        for (int i = 0; i < 3; i++)
        {
            render.material.mainTexture = newChange;
            yield return new WaitForSeconds(delay);
            render.material.mainTexture = orignal;
            yield return new WaitForSeconds(delay);
        }
    }


    void FixedUpdate()
    {
        // Turns the boss toward playerTarget on each physics step.
        transform.LookAt(playerTarget.transform);

        if (enemy.canDamage)
        {
            _coll.enabled = true;
        }
        else
        {
            _coll.enabled = false;
        }
    }
}
