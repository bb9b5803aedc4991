/*
 * Singleton holding the player's stats during play. It loads the maxima and damage from
 * GameManager.VarSaves, takes damage from enemy attacks told apart by trigger layer or tag, and
 * refreshes the bars on each physics step. On death it disables the collider, plays the death
 * animation, calls IsDeath, and saves the best score locally and, when online, through
 * PlayFabPlayerStats. DefaultExecutionOrder(-100) runs its Awake ahead of default-order scripts,
 * so they can use instance.
 */
using ControlFreak2;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[DefaultExecutionOrder(-100)]
public class PlayerControls : MonoBehaviour
{
    /// <summary>
    /// Static, so its value outlives this component; Start resets it.
    /// </summary>
    public static bool ativar = false;
    [SerializeField] private Animator animMorte = default;

    private bool _activeMessageBarLife = true;
    private bool _activeMessageBarPower = true;
    [SerializeField] private Image _lifeBar = default;
    [SerializeField] private Image _lifePower = default;
    /// <summary>
    /// The overlays are shown on hits. DisableTelaSangue and OnTriggerExit hide them, and
    /// PlayerMovement hides _screenHeartbeat2 when the slowdown ends.
    /// </summary>
    public GameObject _screenHeartbeat;
    public GameObject _screenHeartbeat2;
    public GameObject _screenHeartbeat3;
    [SerializeField] private GameObject _animScreenHeartbeat = default;
    [SerializeField] private Text _messageBarLifeTxt = default;


    /// <summary>
    /// Start replaces max health, max energy and damage from VarSaves, then fills health and
    /// energy.
    /// </summary>
    public Player player = new Player(3.5f, 50f, 100f, 50f, 100f, 50, 20, true, false);
    

    public IsDeath setAnimDeath;
    
    private bool _alertEndPower;
    private bool _alertEndLife;
    private GameObject heroiPowers;

    private FireBallScript1 explosionEnemy;

    [SerializeField] private SetRankingUi SetupRanking = default;

    private BoxCollider collPlayer;

    public PlayFabPlayerStats stats;

    /// <summary>
    /// The first Awake sets this, and any later copy destroys its whole GameObject.
    /// </summary>
    public static PlayerControls instance;
    
    void Awake()
    {
        
        if (instance == null)
        {
            instance = this;
           
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
    }

    // Use this for initialization
    private void Start()
    {        
        ativar = false;
        // The values come from VarSaves indices 0, 1 and 2.
        player.maxHealth = GameManager.instance.VarSaves[0];
        player.maxEnergia = GameManager.instance.VarSaves[1];
        player.damage = GameManager.instance.VarSaves[2];

        heroiPowers = GameObject.FindWithTag("Player");

        player.health = player.maxHealth;

        player.energia = player.maxEnergia;
        // The death animator stays off until TakeDamage kills the player.
        animMorte.enabled = false;

        collPlayer = GetComponent<BoxCollider>();

        GameManager.instance.score = 0;


    }
    IEnumerator MessageBarLife(string message)
    {
        _messageBarLifeTxt.text = message;
        _activeMessageBarLife = false;
        for(int i = 0; i < 6; i++)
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
    IEnumerator HeartbeatSFX(bool active) 
    {
        yield return new WaitForSeconds(1);
        if (active)
            _animScreenHeartbeat.SetActive(true);

        if (!active)
            _animScreenHeartbeat.SetActive(false);
    }

    public void MusicSFX()
    {
        // Swaps combat music for end-combat music, then for game-over music two seconds later.
        AudioManager.instance.StopMusic("CombatMobs");
        AudioManager.instance.PlayMusic("EndCombatMobs");
        // Invoked by name; the energy regeneration cancels only its own invoke, so this call stays.
        Invoke("SoundGameOver", 2);
    }

    public void SoundGameOver()
    {
        AudioManager.instance.StopMusic("EndCombatMobs");
        AudioManager.instance.PlayMusic("GameOver");
    }

    public void SoundSFX(int index)
    {
        // Maps 1, 2 and 3 to the three damage sounds.
        switch (index)
        {
            case 1:
                AudioManager.instance.PlaySFX("PlayerDamage");
                break;
            case 2:
                AudioManager.instance.PlaySFX("PlayerDamage1");
                break;
            case 3:
                AudioManager.instance.PlaySFX("PlayerDamage2");
                break;
            default:
                break;
        }
    }


    public void TakeDamage(float damage, float force)
    {
        // Unlike PlayerController, there is no cooldown. Every call while alive subtracts damage
        // plus force, so fire damage from OnTriggerStay lands on each physics step of contact.
        if (!player.isDead)
        {
            // The upper bound is exclusive, so the index is 0 to 3. Index 0 hits the default case
            // and plays nothing.
            SoundSFX(UnityEngine.Random.Range(0, 4));
            // The blood overlay the trigger handlers turn on is hidden 0.8 seconds after each hit.
            StartCoroutine(DisableTelaSangue(0.8f));  
            
           player.health -= (damage + force);
            
            if (player.health <= 0f)
            {
                // Turning off the collider stops further trigger hits, and isDead is set before
                // IsDeath.CustomUpdate reads it.
                collPlayer.enabled = false;
                animMorte.enabled = true;
                player.isDead = true;
                setAnimDeath.CustomUpdate(player.isDead);
                animMorte.SetBool("Death", player.isDead);

                // The stored best in VarSaves[19] is only ever raised. Example: a score of 120
                // against a best of 90 stores 120 under "Ranking".
                if (GameManager.instance.score > GameManager.instance.VarSaves[19])
                {
                    GameManager.instance.VarSaves[19] = GameManager.instance.score;

                    ZPlayerPrefs.SetInt("Ranking", GameManager.instance.VarSaves[19]);
                }
     

                //se logado, ele salva o ranking ao Playfa
                if (GameManager.instance.isOnline) {

                    // Math.Max keeps the value sent through SaveStats from falling below the
                    // stored best.
                    GameManager.instance.VarSaves[19] = Math.Max(GameManager.instance.VarSaves[19], GameManager.instance.score);

                    ZPlayerPrefs.SetInt("Ranking", GameManager.instance.VarSaves[19]);
                    
                    stats.SaveStats("Ranking", GameManager.instance.VarSaves[19]);
                }

            }
        }
    }
    void CheckLifeBar()
    {
        // Only upper bounds are clamped; health below zero stays as it is.
        if (player.health > player.maxHealth)
            player.health = player.maxHealth;

        if (player.energia > player.maxEnergia)
            player.energia = player.maxEnergia;

       
    }
  

    private void OnTriggerEnter(Collider other)
    {
        // Attacks are recognised by comparing the collider's layer with CountLayer[1] to [5]. A
        // collider has one layer, so at most one branch runs. Layers 1 to 3 show the blood
        // overlay, shake the camera and apply the enemy's damage.
        if (other.gameObject.layer == GameManager.instance.CountLayer[1])
        {
            EnemyAI _enemy = other.GetComponentInParent<EnemyAI>();
            if (_enemy != null)
            {
                _screenHeartbeat.SetActive(true);
                TakeDamage(_enemy.damage, _enemy.force);
                FindObjectOfType<CameraShake>().power = 0.2f;
                FindObjectOfType<CameraShake>().shouldShake = true;
            }
        }
        else if (other.gameObject.layer == GameManager.instance.CountLayer[2])
        {
            EnemyAI _enemy = other.GetComponentInParent<EnemyAI>();
            if (_enemy != null)
            {
                _screenHeartbeat.SetActive(true);
                FindObjectOfType<CameraShake>().power = 0.3f;
                FindObjectOfType<CameraShake>().shouldShake = true;
                TakeDamage(_enemy.damage, _enemy.force);
            }
        }
        else if (other.gameObject.layer == GameManager.instance.CountLayer[3])
        {
            EnemyAI _enemy = other.GetComponentInParent<EnemyAI>();
            if (_enemy != null)
            {
                FindObjectOfType<CameraShake>().power = 0.2f;
                FindObjectOfType<CameraShake>().shouldShake = true;
                _screenHeartbeat.SetActive(true);
                TakeDamage(_enemy.damage, _enemy.force);
            }
        }

        // Fireball layers need FireBallScript1 on the collider and make it explode first; layer 5
        // also slows the player through PlayerMovement.
        if (other.gameObject.layer == GameManager.instance.CountLayer[4])
        {
            EnemyAI _enemy = other.GetComponentInParent<EnemyAI>();
            if (_enemy != null)
            {
                _screenHeartbeat3.SetActive(true);
                
                other.gameObject.GetComponent<FireBallScript1>().Explosion();
                FindObjectOfType<CameraShake>().power = 0.2f;
                FindObjectOfType<CameraShake>().shouldShake = true;
                TakeDamage(_enemy.damage, _enemy.force);
            }

        }
        else if (other.gameObject.layer == GameManager.instance.CountLayer[5])
        {
            EnemyAI _enemy = other.GetComponentInParent<EnemyAI>();
            if (_enemy != null)
            {
               
                other.gameObject.GetComponent<FireBallScript1>().Explosion();
                FindObjectOfType<CameraShake>().power = 0.2f;
                FindObjectOfType<CameraShake>().shouldShake = true;
                TakeDamage(_enemy.damage, _enemy.force);
                _screenHeartbeat2.SetActive(true);
                PlayerMovement.instance.setLentidao();
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        // This runs on every physics step while the player touches a "FogoZombie" collider, with a
        // light 0.05 shake each time.
        if (other.CompareTag("FogoZombie"))
        {
            EnemyAI _enemy = other.GetComponentInParent<EnemyAI>();
            if (_enemy != null)
            {
                FindObjectOfType<CameraShake>().power = 0.05f;
                FindObjectOfType<CameraShake>().shouldShake = true;
                TakeDamage(_enemy.damage, _enemy.force);
                _screenHeartbeat3.SetActive(true);
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {        
          // Any collider leaving, of whatever kind, hides overlays 1 and 3.
          _screenHeartbeat.SetActive(false);
        _screenHeartbeat3.SetActive(false);
    }
    IEnumerator DisableTelaSangue(float delay)
    {
        yield return new WaitForSeconds(delay);
        _screenHeartbeat.SetActive(false);
    }
    private void Update()
    {
        
        if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape shows the cursor and confines it to the window.
            ControlFreak2.CFCursor.visible = true;
            ControlFreak2.CFCursor.lockState = CursorLockMode.Confined;
        }
    }
    void FixedUpdate()
    {
        // The bars and clamps run on the physics step, not every frame.
        PowerBar();
        CheckLifeBar();

    }
    void PowerBar()
    {
        _lifeBar.fillAmount = player.health / player.maxHealth;
        _lifePower.fillAmount = player.energia / player.maxEnergia;
    }

    public void EnabledPlayer(bool enable)
    {
        // Toggles the object Start found by the "Player" tag; before Start runs this field is
        // null.
        heroiPowers.SetActive(enable);
    }

    /// <summary>
    /// Cancelling first keeps repeated calls from stacking regeneration timers; other pending
    /// Invokes on this component stay.
    /// </summary>
    public void IncrementEnergia()
    {
        CancelInvoke("SetIncrementEnergia");
        InvokeRepeating("SetIncrementEnergia", 1f, 0.1f);
    }
    void SetIncrementEnergia()
    {
        // Runs every 0.1 seconds after a 1-second delay, adding 0.1 each time, which is 1 energy
        // per second. Going from 50 to 100 takes about 50 seconds. At the maximum it clamps and
        // cancels its own repeat.
        if (player.energia < player.maxEnergia)
        {
            player.energia += 0.1f;
        }
        else if (player.energia >= player.maxEnergia)
        {
            player.energia = player.maxEnergia;   
            CancelInvoke("SetIncrementEnergia");
        }
    }
}
