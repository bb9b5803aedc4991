/*
 * Casts a teleport projectile from T or TeleportOn when energy is at least 30, the spell is not
 * active and the shared charge is full. TeleportOn spends the energy, marks the spell active and
 * locks the Magic Defense button. SpawnTel launches the projectile along the camera's forward.
 * StopEffect adds energy and starts the recharge that later unlocks both the spell and the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiaTeleport : MonoBehaviour
{

    public static float ValorTeleportCharge = 0;
    private Animator animState;
    [SerializeField]
    private GameObject chargeshooter;
    public GameObject spawnTeleport;
    public GameObject spawnPoint;


    public static bool Ativar;




    void Start()
    {
        animState = GetComponent<Animator>();
        ValorTeleportCharge = 100;
    }

    void Update()
    {
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.T))
        {
            TeleportOn();
        }



    }

    public void TeleportOn()
    {
        if (PlayerControls.instance.player.energia >= 30 && !Ativar && ValorTeleportCharge == 100)
        {
            GameObject.Find("Magic Defense").GetComponent<Button>().interactable = false;
            animState.SetTrigger("Teleport");
            chargeshooter.SetActive(true);
            PlayerControls.instance.player.energia -= 30;
            Ativar = true;
            AudioManager.instance.PlaySFX("Teleport");

        }
    }

    private void SpawnTel()
    {
        GameObject _TelBola = Instantiate(spawnTeleport, spawnPoint.transform.position, Quaternion.identity);
        // GetComponentInParent looks on the spawned object first and then on its parents.
        Rigidbody _Shooter = _TelBola.GetComponentInParent<Rigidbody>();
        _Shooter.AddForce(Camera.main.transform.forward * 1000);
        // The spell is spent: the charge starts again from zero.
        ValorTeleportCharge = 0;
    }

    private void StopEffect()
    {
        PlayerControls.instance.IncrementEnergia();
        chargeshooter.SetActive(false);
        // At 5 per 0.5 s, the 20th tick reaches 100 at 10 s, and the 21st, at 10.5 s, unlocks the
        // spell.
        InvokeRepeating("CarregarMagiaTP", 0.5f, 0.5f);
    }

    private void CarregarMagiaTP()
    {
        if (ValorTeleportCharge < 100)
            ValorTeleportCharge += 5;
        else if (ValorTeleportCharge >= 100)
        {
            ValorTeleportCharge = 100;
            // Full again: the spell and its button can be used once more.
            Ativar = false;
            GameObject.Find("Magic Defense").GetComponent<Button>().interactable = true;
            CancelInvoke();
        }
    }


}
