/*
 * Shows and sells a five-step maximum-energy upgrade paid in Diamond, tracked by the stored
 * "UpEnergy" level. SwitchJewel reads that level itself, picks the sprite and next cost, writes
 * "Max_Energy" and shows it in the info label; CustomUpdate adds the bar fill and the cost label.
 * BuyUpCharHealth refreshes the cost from the stored level, checks cost and cap, raises the level,
 * charges Diamond, refreshes both displays and when online sends Max_Energy and Diamond to
 * saveData.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyUpChar : MonoBehaviour
{
    public Image barraEnergy;
    [SerializeField]
    private int currentEnergyUp;
    [SerializeField]
    private int valueUpEnergy;
    [SerializeField]
    private Text txtvalueUpEnergy;
    [SerializeField]
    private Text txtInfoUpEnergy;
    public Image jewelImage;
    public Sprite[] energyJewel;
    [SerializeField]
    private PlayDataSave saveData;

    private void Awake()
    {
        // Unlike the damage panel, this finds the save holder by tag, so that object must carry
        // the LoginPlayFab tag.
        saveData = GameObject.FindWithTag("LoginPlayFab").GetComponent<PlayDataSave>();
    }

    private void Start()
    {
        CustomUpdate();
    }

    private void SwitchJewel()
    {
        // CustomUpdate writes this label again after the switch, so the text it finally shows is
        // the new cost.
        txtvalueUpEnergy.text = valueUpEnergy.ToString();
        currentEnergyUp = ZPlayerPrefs.GetInt("UpEnergy");
        // Example: level 3 gives energyJewel[2], a next cost of 2300 and Max_Energy 280, shown as
        // "Energy (280)"; levels outside 0 to 5 change nothing.
        switch (currentEnergyUp)
        {
            case 0:
                jewelImage.sprite = energyJewel[0];
                valueUpEnergy = 300;
                ZPlayerPrefs.SetInt("Max_Energy", 100);
                txtInfoUpEnergy.text = "Energy (" + ZPlayerPrefs.GetInt("Max_Energy").ToString() + ")";
                break;
            case 1:
                jewelImage.sprite = energyJewel[0];
                ZPlayerPrefs.SetInt("Max_Energy", 150);
                valueUpEnergy = 700;
                txtInfoUpEnergy.text = "Energy (" + ZPlayerPrefs.GetInt("Max_Energy").ToString() + ")";
                break;
            case 2:
                jewelImage.sprite = energyJewel[1];
                ZPlayerPrefs.SetInt("Max_Energy", 220);
                valueUpEnergy = 1450;
                txtInfoUpEnergy.text = "Energy (" + ZPlayerPrefs.GetInt("Max_Energy").ToString() + ")";
                break;
            case 3:
                jewelImage.sprite = energyJewel[2];
                ZPlayerPrefs.SetInt("Max_Energy", 280);
                valueUpEnergy = 2300;
                txtInfoUpEnergy.text = "Energy (" + ZPlayerPrefs.GetInt("Max_Energy").ToString() + ")";
                break;
            case 4:
                jewelImage.sprite = energyJewel[3];
                ZPlayerPrefs.SetInt("Max_Energy", 350);
                valueUpEnergy = 3700;
                txtInfoUpEnergy.text = "Energy (" + ZPlayerPrefs.GetInt("Max_Energy").ToString() + ")";
                break;
            case 5:
                jewelImage.sprite = energyJewel[4];
                ZPlayerPrefs.SetInt("Max_Energy", 450);
                valueUpEnergy = 6000;
                txtInfoUpEnergy.text = "Energy (" + ZPlayerPrefs.GetInt("Max_Energy").ToString() + ")";
                break;


        }
    }
    /// <summary>
    /// SwitchJewel runs first so valueUpEnergy matches the stored level before it is taken from
    /// Diamond.
    /// </summary>
    public void BuyUpCharHealth()
    {
        GameManager.instance.SetarVariavel();
        SwitchJewel();
        // Stops at level 5 like the damage upgrade; Diamond must hold the cost.
        if (ZPlayerPrefs.GetInt("Diamond") >= valueUpEnergy && ZPlayerPrefs.GetInt("UpEnergy") < 5)
        {
            // valueUpEnergy still holds the cost read by the SwitchJewel call above until
            // CustomUpdate runs. Example: at level 1 with 1000 Diamond, 700 is taken, leaving 300,
            // and the level becomes 2 with a shown cost of 1450.
            ZPlayerPrefs.SetInt("UpEnergy", ZPlayerPrefs.GetInt("UpEnergy") + 1);
            ZPlayerPrefs.SetInt("Diamond", ZPlayerPrefs.GetInt("Diamond") - valueUpEnergy);
            CustomUpdate();
            GameManager.instance.SetarZPlayerPrefs();
            SetDiamondUI.instance.CustomUpdate();
            if (GameManager.instance.isOnline)
            {
                saveData.SetUserData("Max_Energy", ZPlayerPrefs.GetInt("Max_Energy").ToString());
                saveData.SetUserData("Diamond", ZPlayerPrefs.GetInt("Diamond").ToString());
            }
        }
    }
    private void CustomUpdate()
    {
        currentEnergyUp = ZPlayerPrefs.GetInt("UpEnergy");
        // Level over 5f gives the bar fraction, so level 4 fills 0.8.
        barraEnergy.fillAmount = currentEnergyUp / 5f;
        SwitchJewel();
        txtvalueUpEnergy.text = valueUpEnergy.ToString();
    }
}
