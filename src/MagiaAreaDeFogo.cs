/*
 * Casts the circle-of-fire special from E or EspecialOn when energy is at least 50, the spell is
 * not already active and the shared charge is full. SpawnEspecial marks the spell active and
 * spends the energy. StopEffect hides the effect, adds energy and starts the recharge that
 * CarregarEspecial displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiaAreaDeFogo : MonoBehaviour
{


    private Animator animState;
    public static float ValorEspecialCharge = 0;

    [SerializeField]
    private GameObject chargeshooter;

    public static bool Ativar;


    void Start()
    {
        animState = GetComponent<Animator>();
        ValorEspecialCharge = 100;
    }



    void Update()
    {
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.E))
        {
            EspecialOn();
        }

    }

    public void EspecialOn() // mudar o shooter para especial fogo
    {
        if (PlayerControls.instance.player.energia >= 50 && !Ativar && ValorEspecialCharge == 100)
        {
            animState.SetTrigger("Especial");
            AudioManager.instance.PlaySFX("CircleOfFire");//som da magia
            chargeshooter.SetActive(true);

        }
    }

    private void SpawnEspecial()
    {
        Ativar = true;
        PlayerControls.instance.player.energia -= 50;
    }

    private void StopEffect()
    {

        chargeshooter.SetActive(false);
        // The charge rises by 1 every 0.2 s, so a charge of 0 refills in 20 s.
        InvokeRepeating("CarregarMagiaEspecial", 0.2f, 0.2f);
        PlayerControls.instance.IncrementEnergia();
    }

    private void CarregarMagiaEspecial()
    {
        if (ValorEspecialCharge < 100)
            ValorEspecialCharge++;
        else if (ValorEspecialCharge >= 100)
        {
            ValorEspecialCharge = 100;
            // The parameterless CancelInvoke stops every pending Invoke on this component,
            // including this repeat.
            CancelInvoke();
        }
    }


}
