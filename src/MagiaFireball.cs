/*
 * Aims and fires the fireball spell automatically. On each physics step, a 10-unit ray is cast
 * from pos along the camera's forward. While it hits either of two layers from
 * GameManager.CountLayer, the crosshair turns red and the Shooter trigger fires; otherwise the
 * crosshair is white. SpawnShooter launches the projectile, while SoundSFX and StopEffect show and
 * hide the charge effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiaFireball : MonoBehaviour
{
    private Animator animState;
    public Rigidbody Fireball;
    public GameObject chargeshooter;

    public GameObject Spawn;

    public Image imgMira;

    RaycastHit hit;

    public Transform pos;

    private float range;

    void Start()
    {
        animState = GetComponent<Animator>();
        imgMira = GameObject.FindGameObjectWithTag("Mira").GetComponent<Image>();

        range = 10.0f;
    }

    void FixedUpdate()
    {
        Vector3 origin = pos.position;
        Vector3 _forward = Camera.main.transform.forward;

        if (Physics.Raycast(origin, _forward, out hit, range))
        {
            Debug.DrawRay(origin, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            // The non-short-circuit | evaluates both layer checks, and the result is the same as
            // with ||.
            if (hit.collider.gameObject.layer == GameManager.instance.CountLayer[0] | hit.collider.gameObject.layer == GameManager.instance.CountLayer[7])
            {
                imgMira.color = Color.red;
                // This runs on every physics step the target stays in the crosshair, so the
                // trigger keeps being set while aiming.
                ShooterOn();
            }
            else
            {
                imgMira.color = Color.white;
            }

        }

        else
        {
            imgMira.color = Color.white;
            Debug.DrawRay(origin, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
            
        }
    }

    public void ShooterOn()
    {
        animState.SetTrigger("Shooter");

    }

    public void SoundSFX()
    {
        //Som da magia casting
        chargeshooter.SetActive(true);
    }

    public void SpawnShooter()
    {
        Rigidbody _Shooter = Instantiate(Fireball, Spawn.transform.position, Quaternion.identity);
        // The force follows this object's forward, not the camera's, and has a magnitude of 1300.
        _Shooter.AddForce(transform.forward * 1300);

        Invoke("StopEffect", 0.2f);

    }

    private void StopEffect()
    {
        chargeshooter.SetActive(false);
        PlayerControls.instance.IncrementEnergia();
    }

}
