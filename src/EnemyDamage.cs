/*
 * Handles a hit enemy's health, feedback and death. TakeDamage is gated by enemy.canDamage: it
 * clears the flag, and ActiveDamage restores it 0.3 seconds later, so further hits in that window
 * are ignored. Each accepted hit shakes the camera, plays a random damage sound, flashes the
 * texture and subtracts damage plus force. At zero health it pays score and experience into
 * GameManager, refreshes the level, experience and score displays, plays the death animation, may
 * drop a pickup and schedules a gravestone or particle cleanup. Meanwhile the Vida coroutine keeps
 * the health bar in step every 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class EnemyDamage : MonoBehaviour
{
    [SerializeField]
    public Animator _anim;
    public BoxCollider _colisor;
    public Rigidbody rb;

    public GameObject particleMorte;
    public Image vida_BARRA;
    [SerializeField]
    private GameObject _canvasBarLife;

    public bool isZombie, IsZombieCorredor, IsShaman, isGolem, IsCabeca;
    public GameObject Lapide;

    public Texture orignal;
    public Texture newChange;
    public Renderer render;
    public int score;

    public ChangeTexture tZombie;
    public GameObject EffectAttack;

    public int exp;

    // var envio
    public PlayDataSave saveData;

    //inimigo
    public Enemy enemy = new Enemy(0, 50f,10, 10, true, false); //const para inimigos normais

    public float timeLapide = 1;
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        saveData = FindObjectOfType<PlayDataSave>();

        // Plain zombies get a random max health. The int Range excludes 50, so the value is 30 to
        // 49. Every other enemy keeps the maxHealth set on the Enemy field, which is 50 from the
        // initializer unless changed in the Inspector.
        if (isZombie == true && IsShaman == false)
        {
            enemy.maxHealth = Random.Range(30, 50);
            enemy.health = enemy.maxHealth;
        }
        else
        {
            enemy.health = enemy.maxHealth;
        }

        // The first bar refresh runs 0.1 seconds after start, and every later one chains from Vida
        // itself.
        StartCoroutine(Vida(0.1f));
        tZombie = GetComponent<ChangeTexture>();

    }

    IEnumerator Vida(float Delay)
    {
        yield return new WaitForSeconds(Delay);
        // The fill is the health fraction. For example, 20 health of 40 max gives 0.5.
        vida_BARRA.fillAmount = enemy.health / enemy.maxHealth;
        // Vida restarts itself, so the refresh loops until the object is deactivated, which stops
        // its coroutines.
        StartCoroutine(Vida(0.1f));
    }

    IEnumerator ColliderOFF(float Delay)
    {

        yield return new WaitForSeconds(Delay);
        GetComponent<BoxCollider>().enabled = false;
        // GetComponentInParent and GetComponentInChildren both check this object itself before its
        // parents or children.
        GetComponentInParent<BoxCollider>().isTrigger = false;
        GetComponentInChildren<BoxCollider>().isTrigger = false;
    }

    public void DamageSound(int index)
    {
        // Cases 1 to 3 are death sounds and cases 4 to 7 are damage sounds; any other index plays
        // nothing. TakeDamage rolls Range(4, 8) for hits (4 to 7) and Range(0, 4) for deaths (0 to
        // 3).
        switch (index)
        {
            case 1:
                AudioManager.instance.PlaySFX("ZDeath");
                break;
            case 2:
                AudioManager.instance.PlaySFX("ZDeath1");
                break;
            case 3:
                AudioManager.instance.PlaySFX("ZDeath2");
                break;
            case 4:
                AudioManager.instance.PlaySFX("ZDamage2");
                break;
            case 5:
                AudioManager.instance.PlaySFX("ZDamage3");
                break;
            case 6:
                AudioManager.instance.PlaySFX("ZDamage4");
                break;
            case 7:
                AudioManager.instance.PlaySFX("ZDamage5");
                break;
        }
    }
    public void TakeDamage(int damage, int force) //dano no inimigo
    {
        if (enemy.canDamage)
        {
            FindObjectOfType<CameraShake>().power = 0.1f;
            FindObjectOfType<CameraShake>().shouldShake = true;
            DamageSound(Random.Range(4, 8));
            // Closing the gate here makes the rest of the hit run once per window. ActiveDamage
            // reopens it after 0.3 seconds.
            enemy.canDamage = false;
            _anim.SetTrigger("Hit");

            StartCoroutine(ActiveDamage(0.3f));
            Change();

            //set inimigo dano
            if (enemy.health >= 0)
            {
                // The loss is damage plus force. For example, damage 10 and force 10 take 45
                // health down to 25.
                enemy.health -= (damage + force);
            }

            //se inimigos morrer
            if (enemy.health <= 0)
            {
                //pontuação e exp

                GameManager.instance.score = GameManager.instance.score + score;
                // VarSaves[9] is the slot GameManager saves and loads as "Current_Exp".
                GameManager.instance.VarSaves[9] = GameManager.instance.VarSaves[9] + exp;

               

                if (GameManager.instance.isOnline == true)
                {
                    // The new experience total is sent through PlayDataSave only in online
                    // sessions.
                    saveData.SetUserData("Current_Exp", GameManager.instance.VarSaves[9].ToString());
                  

                }
               
                // These refreshes come after score and experience change, so the displays read the
                // new totals.
                SetLevel.instance.SetupLevel();
                Setexp.instance.SetupEXP();
                SetScoreUi.instance.CustomUpdate();
                

                // Health is clamped to 0 so the bar shows empty rather than a negative fraction.
                enemy.health = 0;
                StartCoroutine(ColliderOFF(0.3f));
                enemy.isDead = true;
                enemy.canDamage = false;
                _canvasBarLife.SetActive(false);
                _anim.SetTrigger("Die");
                DamageSound(Random.Range(0, 4));
                // The pickup spawns 1.5 units above the body; SpawnPowers decides whether anything
                // appears.
                FindObjectOfType<SpawnPowers>().SpawnPickup(transform.position + new Vector3(0, 1.5f, 0)); // spawn do item heal ou power up

                if (particleMorte != null)
                {
                    GameObject particleDestroy = Instantiate(particleMorte, transform.position, transform.rotation);//spawn da particula

                    StartCoroutine(Disable(3f, particleDestroy));  //desabilitar particula e destruir
                    // The renderer is hidden while the death particle plays, and Disable
                    // deactivates both the particle and this enemy after 3 seconds.
                    render.enabled = false;
                }

                if (EffectAttack != null)
                {
                    EffectAttack.SetActive(false);
                }


                if (isZombie == true || IsShaman == true || IsCabeca == true || isGolem == true)
                {
                    // Enemies flagged as zombie, shaman, Cabeca or golem get a gravestone after
                    // timeLapide seconds.
                    Invoke("Spawnlapide", timeLapide);
                }
                else if (isZombie == true && IsShaman == true)
                {
                    Invoke("SpawnParticleMorte", timeLapide);
                }


            }
        }
    }


    public IEnumerator Disable(float delay, GameObject gm) //desabilita o efeito das particulas war
    {
        yield return new WaitForSeconds(delay);

        print("ATIVAr");
        gm.SetActive(false);
        // Deactivating this enemy also stops every coroutine running on it, including the Vida
        // loop.
        this.gameObject.SetActive(false);
    }

    void Spawnlapide()
    {
        if (IsCabeca == true)
        {
            // The Cabeca gravestone is raised 1.5 units above the body.
            GameObject dgrave = Instantiate(Lapide, transform.position + new Vector3(0f, 1.5f, 0f), transform.rotation);
            StartCoroutine(Disable(timeLapide, dgrave));  //desabilitar particula e destruir
            render.enabled = false;
        }
        else if (IsShaman == true || isZombie == true)
        {
            GameObject dgrave = Instantiate(Lapide, transform.position, transform.rotation);
            StartCoroutine(Disable(timeLapide, dgrave));  //desabilitar particula e destruir
            render.enabled = false;
        }
        else if (isGolem == true)
        {
            GameObject dgrave = Instantiate(Lapide, transform.position, transform.rotation);
            // The golem's gravestone uses a fixed 5 seconds instead of timeLapide.
            StartCoroutine(Disable(5f, dgrave));  //desabilitar particula e destruir
            render.enabled = false;
        }



    }



    void SpawnParticleMorte()
    {
        Vector3 newpos = new Vector3(transform.position.x, transform.position.y + .5f, transform.position.z);
        // The particle spawns half a unit above the body.
        GameObject destroyPartcl = Instantiate(particleMorte, newpos, transform.rotation);
        this.gameObject.SetActive(false);
        StartCoroutine(Disable(timeLapide, destroyPartcl));  //desabilitar particula e destruir
    }



    IEnumerator ActiveDamage(float delay) //chamar tempo para aplicar dano dos zumbis
    {
        yield return new WaitForSeconds(delay);
        enemy.canDamage = true;
    }


    void Change()
    {
        StartCoroutine(ChangeColor(0.1f));
    }
    IEnumerator ChangeColor(float delay)
    {
        // Four flashes, each showing newChange for delay and the original for delay. With 0.1 that
        // lasts 0.8 seconds, which overlaps the 0.3 second damage window.
        for (int i = 0; i < 4; i++)
        {
            render.material.mainTexture = newChange;
            yield return new WaitForSeconds(delay);
            
            if(isZombie ==true && IsShaman == false)
            {
            // Zombies read their current texture from ChangeTexture, so the texture that component
            // picked is kept after the flash.
            orignal = tZombie.textureZombie[tZombie.idx];
            render.material.mainTexture = orignal;
            }
            else
            {
                render.material.mainTexture = orignal;
            }

         

            yield return new WaitForSeconds(delay);

           
        }
    }

    public void Grunido()
    {
        // The roll is 0 to 9, and only 3, 6 and 9 play a grunt, so about 3 calls in 10 make a
        // sound.
        switch (Random.Range(0, 10))
        {
            case 3:
                
                AudioManager.instance.PlaySFX("ZGrunido");
                break;
            case 6:
                
                AudioManager.instance.PlaySFX("ZGrunido1");
                break;
            case 9:
                
                AudioManager.instance.PlaySFX("ZGrunido2");
                break;
        }
    }
}
