/*
 * Fills the stats panel once at start from GameManager.VarSaves: health, energy, damage, level,
 * and VarSaves[9]/VarSaves[10] as the experience text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsPanel : MonoBehaviour
{
    public Text txtHealthValue;
    public Text txtEnergyValue;
    public Text txtDamageValue;
    public Text txtLevel;
    public Text txtExpValue;

    void Start()
    {
        // Values are read only here, so later changes do not appear until a new instance starts.
        txtHealthValue.text = GameManager.instance.VarSaves[0].ToString();
        txtEnergyValue.text = GameManager.instance.VarSaves[1].ToString();
        txtDamageValue.text = GameManager.instance.VarSaves[2].ToString();
        txtLevel.text = GameManager.instance.VarSaves[5].ToString();
        txtExpValue.text = GameManager.instance.VarSaves[9].ToString() + "/" + GameManager.instance.VarSaves[10].ToString();
    }


}
