/*
 * Fills the teleport icon from the shared 0–100 charge on each physics step, so a charge of 100
 * gives a full image.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarregarTeleport : MonoBehaviour
{
    [SerializeField]
    private Image TeleportIMG;

    private void FixedUpdate()
    {
        TeleportIMG.fillAmount = MagiaTeleport.ValorTeleportCharge / 100f;
    }
}
