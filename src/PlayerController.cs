/*
 * Defines the Player stats record and a player controller. The controller moves a
 * CharacterController from CF2Input axes, turns a Rigidbody toward the pointer's raycast hit, and
 * triggers a spell animation. It takes damage from weapon and fireball triggers with a short
 * invulnerability window. Each frame it also refreshes the health and power bars and their
 * low-level and full alerts.
 */
using ControlFreak2;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable stats record; PlayerController and PlayerControls each build their own instance
/// with different defaults.
/// </summary>
[System.Serializable]
public class Player
{
    public float speed;
    public float energia;
    public float maxEnergia;
    public float health;
    public float maxHealth;

    public int damage;
    public int force;

    /// <summary>
    /// canDamage gates TakeDamage: a hit clears it, and ActiveDamage sets it again after a delay.
    /// </summary>
    [HideInInspector]
    public bool canDamage;
    [HideInInspector]
    public bool isDead;

    public Player(float speed, float energia, float maxEnergia, float health, float maxHealth, int damage, int force, bool canDamage, bool isDead)
    {
        this.speed = speed;
        this.energia = energia;
        this.maxEnergia = maxEnergia;
        this.health = health;
        this.maxHealth = maxHealth;
        this.damage = damage;
        this.force = force;
        this.canDamage = canDamage;
        this.isDead = isDead;
    }

}
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Needs at least three overlays, because ScreenHeartbeat picks an index from 0 to 2.
    /// </summary>
    [SerializeField]
    private GameObject[] _screenHeartbeat;
    [SerializeField]
    private GameObject _animScreenHeartbeat;
    [SerializeField]
    private Rigidbody _spell;
    [SerializeField]
    private GameObject SpawnMagic;    
    [SerializeField]
    private Image _lifeBar;
    [SerializeField]
    private Image _lifePower;
    [SerializeField]
    private float _maxPower = 100;
    [SerializeField]
    private float _power;

    [SerializeField]
    private Text _messageBarLifeTxt;
    [SerializeField]
    private Text _messageBarPowerTxt;
    /// <summary>
    /// These are false while a blink is running, so touching another full orb does not start a
    /// second "Full" blink.
    /// </summary>
    private bool  _activeMessageBarLife = true;
    private bool  _activeMessageBarPower = true;
    /// <summary>
    /// These record that a low-level alarm has already fired, so it sounds once per drop to 30 and
    /// is re-armed only at 31 or more.
    /// </summary>
    private bool  _alertEndPower;
    private bool  _alertEndLife;

    /// <summary>
    /// Start overrides health with maxHealth and sets canDamage, whatever these defaults say.
    /// </summary>
    public Player player = new Player(3.5f,100f, 100f, 100, 100, 50, 20, true, false);
    [SerializeField]
    private float _knockBackForce = 4;
    private float _gravity = 9.81f;
    private float _gravityJumper = 14f;
    private float jumperForce = 280f;

    private CharacterController _controller;
    
    private RaycastHit _hit;
    private Rigidbody _rigidb;
    private bool _lockMouse;
    private Animator _anim;
    
    float verticalVelocity;

    /// <summary>
    /// Fills health and power and hides every heartbeat overlay before the first Update.
    /// </summary>
    void Start()
    {
        player.canDamage = true;
        player.health = player.maxHealth;
        _power = _maxPower;
        _anim = GetComponent<Animator>();
        _controller = GetComponent<CharacterController>();
        _rigidb = GetComponent<Rigidbody>();
        for (int i = 0; i < _screenHeartbeat.Length; i++)
        {
            _screenHeartbeat[i].SetActive(false);
        }
    }

    /// <summary>
    /// Input is read only while the player is alive, but the bars and alerts update every frame,
    /// even after death. While dead, each frame starts another coroutine that hides the heartbeat
    /// animation one second later.
    /// </summary>
    void Update()
    {
        if(player.isDead)
        {

            StartCoroutine(HeartbeatSFX(false));
        }

        if (!player.isDead)
        {
            Movement();
            OnAttack();
        }

        PowersBar();
        CheckLifeBar();
        CheckPowerBar();
    }

    /// <summary>
    /// Rotation moves the Rigidbody, so it runs on the physics step, and it pauses while the
    /// pointer is over this object's collider.
    /// </summary>
    private void FixedUpdate()
    {
        if(!player.isDead && !_lockMouse)
        {
            Rotation();
        }
    }

    /// <summary>
    /// Builds a local velocity from the axes times speed and lowers y by a constant 9.81 rather
    /// than accumulating fall speed. It then turns the velocity to world space and moves by one
    /// frame's share. Example: full forward at speed 3.5 gives (0, -9.81, 3.5) per second before
    /// rotation.
    /// </summary>
    private void Movement()
    {
        float horizontalInput = CF2Input.GetAxis("Horizontal");
        float verticalInput = CF2Input.GetAxis("Vertical");
        
        Vector3 direction = new Vector3(horizontalInput, 0, verticalInput);
        Vector3 velocity = direction * player.speed;
        velocity.y -= _gravity; 

		_anim.SetFloat("Walk", verticalInput);
        _anim.SetFloat("WalkLeft", horizontalInput);

        velocity = transform.TransformDirection(velocity);
		
        _controller.Move(velocity * Time.deltaTime);
    }
    private void Rotation()
    {
        // Casts up to 100 units from the camera through the pointer; with no hit the facing stays
        // as it was. y is zeroed so the turn happens only around the vertical axis.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(CF2Input.mousePosition), out _hit, 100))
        {
            Vector3 lookDirection = _hit.point - transform.position;
            lookDirection.y = 0;
            _rigidb.MoveRotation(Quaternion.LookRotation(lookDirection));
        }

    }
    private void Jump()
    {
        if(CF2Input.GetMouseButtonDown(1))
        {
            verticalVelocity = -_gravityJumper * Time.fixedDeltaTime;

            if (_controller.isGrounded)
            {
                verticalVelocity = jumperForce; 
                Debug.Log("Pula merda");
            }
            else
            {
                verticalVelocity -= _gravity * Time.fixedDeltaTime;
            }
            Vector3 jump = new Vector3(0, verticalVelocity, 0);
            _controller.Move(jump * Time.fixedDeltaTime);
           
        }
    }
    private void OnDrawGizmos()
    {
        Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 15, Color.red);
    }

    //Metodo para receber dano
    public void TakeDamage(float damage, float force)
    {
        // Health drops by damage plus force together, and further hits are ignored for 1.5
        // seconds. Example: an attacker with damage 30 and force 20 costs 50 health.
        if (player.canDamage)
        {
            StartCoroutine(ScreenHeartbeat());
            _anim.SetTrigger("Hit");
            AudioManager.instance.PlaySFX("HitMenina");
            player.canDamage = false;
            player.health -= damage + force;
			StartCoroutine(ActiveDamage(1.5f));
            // Death only sets isDead, and Update then stops reading movement and attack input.
            if (player.health <= 0)
            {
                StartCoroutine(HeartbeatSFX(false));
              
                player.isDead = true;

            }
        }

    }
    public void OnAttack()
    {
        // Only fires the "Spell" trigger; the projectile comes from SpellAttack, which this class
        // does not call itself.
        if(CF2Input.GetMouseButtonDown(0))
        {
            _anim.SetTrigger("Spell");
          
        }
    }
    
    public void SpellAttack()
    {
        // Power is spent before the check, so a call at power 1 leaves 0 and spawns nothing, while
        // the sound plays either way.
        _power--;
        AudioManager.instance.PlaySFX("Speel");
        if(_spell != null && _power >= 1)
        {
            Rigidbody spell = Instantiate(_spell, SpawnMagic.transform.position, Quaternion.identity);
            spell.AddForce(transform.forward * 600);
        }
        
    }
    private void PowersBar()
    {
        // Example: health 40 of 100 gives a fill of 0.4.
        _lifeBar.fillAmount = player.health / player.maxHealth;
        _lifePower.fillAmount = _power / _maxPower;
    }
    private void OnTriggerEnter(Collider other)
    {
        // An orb is consumed only while its stat is below the maximum. An overshoot such as 90 +
        // 20 is clamped back to the maximum by CheckLifeBar or CheckPowerBar on the next Update.
        if (other.gameObject.tag == "OrbPower")
        {
            if(_power < _maxPower)
            {
                AudioManager.instance.PlaySFX("Orbs");
                _power += 20;

                Destroy(other.gameObject);
            } else
            {
                // When the stat is full the orb stays, and a "Full" blink starts unless one is
                // already running.
                if(_activeMessageBarPower)
                {
                    StartCoroutine(MessageBarPower("Full"));
                    AudioManager.instance.PlaySFX("AlarmFullBar");
                    Debug.Log("Power bar full");
                }
            }

        }

        if (other.gameObject.tag == "OrbLife")
        {
            if(player.health < player.maxHealth)
            {
                AudioManager.instance.PlaySFX("Orbs");
                player.health += 20;
                Destroy(other.gameObject);
            } else
            {
                if(_activeMessageBarLife)
                {
                    StartCoroutine(MessageBarLife("Full"));
                    AudioManager.instance.PlaySFX("AlarmFullBar");
                    Debug.Log("Power bar full");
                }
            }
        }
        
        // The three melee tags are handled the same way: the EnemyAI is found on the collider's
        // parents and its damage and force are applied.
        if (other.gameObject.tag == "WeaponGolem")
        {
            EnemyAI golem = other.GetComponentInParent<EnemyAI>();
            if(golem != null)
            {
                TakeDamage(golem.damage, golem.force);
                
            }

        }

        if(other.gameObject.tag == "WeaponVein")
        {
            EnemyAI vein = other.GetComponentInParent<EnemyAI>();
            if (vein != null)
            {
                TakeDamage(vein.damage, vein.force);
              
            }
        }

        if (other.gameObject.tag == "WeaponGrunt")
        {
            EnemyAI grunt = other.GetComponentInParent<EnemyAI>();
            if (grunt != null)
            {
                TakeDamage(grunt.damage, grunt.force);
    
            }
        }

        if (other.gameObject.tag == "WaponBolaDeFogo")
        {
            FireBallDamage fireball = other.GetComponent<FireBallDamage>();
            if (fireball != null)
            {
                FindObjectOfType<CameraShake>().shouldShake = true;
                TakeDamage(fireball.damage, fireball.force);
                // The knockback is applied even while TakeDamage is ignoring hits.
                KnockBack(other.gameObject, _knockBackForce);
            }
        }

    }
    private IEnumerator ScreenHeartbeat()
    {
        // Shows one random overlay with the heartbeat sound for 0.8 seconds; the loop body runs
        // once.
        int screenRandom = Random.Range(0, 3);
        for (int i = 0; i < 1; i++)
        {
            AudioManager.instance.PlaySFX("Heartbeat");
            _screenHeartbeat[screenRandom].SetActive(true);
            yield return new WaitForSeconds(0.8f);
            _screenHeartbeat[screenRandom].SetActive(false);
            AudioManager.instance.StopSFX("Heartbeat");
        }
    }
    private void CheckLifeBar()
    {
        // Clamps health to the maximum, then applies a hysteresis. At 30 or below, the alarm, the
        // "Ending" blink and the heartbeat overlay start once, and they re-arm only when health
        // reaches 31. Health strictly between 30 and 31 changes neither flag.
        if(player.health > player.maxHealth)
        {
            player.health = player.maxHealth;
        }
        if(player.health <= 30f && !_alertEndLife)
        {
            AudioManager.instance.PlaySFX("AlarmEndPowerLife");
            StartCoroutine(MessageBarLife("Ending"));
            StartCoroutine(HeartbeatSFX(true));
            _alertEndLife = true;
        } else
        if(player.health >= 31f && _alertEndLife)
        {
            StartCoroutine(HeartbeatSFX(false));
            _alertEndLife = false;
        }
    }
    private void CheckPowerBar()
    {
        // Same clamp and 30/31 hysteresis as for health, but without the heartbeat overlay.
        if (_power > _maxPower)
        {
            _power = _maxPower;
        }
        if (_power <= 30f && !_alertEndPower)
        {
            AudioManager.instance.PlaySFX("AlarmEndPowerLife");
            StartCoroutine(MessageBarPower("Ending"));
            _alertEndPower = true;
        }
        else
        if (_power >= 31f && _alertEndPower)
        {
            _alertEndPower = false;
        }
    }

    private IEnumerator MessageBarLife(string message)
    {
        // Blinks the text six times, 0.2 seconds off and 0.2 seconds on, 2.4 seconds in all, then
        // blanks it and allows new messages.
        _messageBarLifeTxt.text = message;
        _activeMessageBarLife = false;
        for (int i = 0; i < 6; i++)
        {
            yield return new WaitForSeconds(0.2f);
            _messageBarLifeTxt.enabled = true;
            yield return new WaitForSeconds(0.2f);
            _messageBarLifeTxt.enabled = false;
        }
        _messageBarLifeTxt.enabled = false;
        _messageBarLifeTxt.text = " ";
         _activeMessageBarLife = true;
    }

    private IEnumerator MessageBarPower(string message)
    {
        _messageBarPowerTxt.text = message;
        _activeMessageBarPower = false;
        for (int i = 0; i < 6; i++)
        {
            yield return new WaitForSeconds(0.2f);
            _messageBarPowerTxt.enabled = true;
            yield return new WaitForSeconds(0.2f);
            _messageBarPowerTxt.enabled = false;
        }
        _messageBarPowerTxt.enabled = false;
        _messageBarPowerTxt.text = " ";
        _activeMessageBarPower = true;
    }

    private IEnumerator HeartbeatSFX(bool active)
    {
        // Shows or hides the heartbeat animation object one second after being started.
        yield return new WaitForSeconds(1);
        if(active)
        {
            _animScreenHeartbeat.SetActive(true);
        }
        if(!active)
        {
            _animScreenHeartbeat.SetActive(false);
        }
    }

    private IEnumerator ActiveDamage(float delay)
    {
        yield return new WaitForSeconds(delay);
        player.canDamage = true;
    }
    private void KnockBack(GameObject attacker, float force)
    {
        Debug.Log("KnockBack");
        // The push follows the attacker's forward axis scaled by force and uses AddForce's default
        // mode, so the Rigidbody's mass affects the result.
        Vector3 dir = attacker.transform.forward;
        dir *= force;
        _rigidb.AddForce(dir);
    }
    private void OnMouseEnter()
    {
        // Unity calls these while the pointer is over this object's collider; while the pointer is
        // there, FixedUpdate skips the rotation.
        _lockMouse = true;
    }
    private void OnMouseExit()
    {
        _lockMouse = false;
    }
}
