/*
 * Fills the special icon from the shared 0–100 charge on each physics step, so a charge of 50
 * gives half.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarregarEspecial : MonoBehaviour
{
    [SerializeField]
    private Image EspecialIMG;

    private void FixedUpdate()
    {
        EspecialIMG.fillAmount = MagiaAreaDeFogo.ValorEspecialCharge / 100f;
    }
}
