/*
 * Shows and sells a five-step damage upgrade paid in Diamond. CustomUpdate reads the stored
 * "UpDamage" level, fills the bar and calls SwitchJewel, which picks the jewel sprite and next
 * cost and writes the matching "Damage" value to ZPlayerPrefs. BuyUpCharHealth checks the cost and
 * the cap, raises the level, charges Diamond, refreshes this panel and the Diamond display, and
 * when online sends Damage and Diamond to saveData.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageUpChar : MonoBehaviour
{
    public Image barraDamage;
    [SerializeField]
    private int currentDamageUp;
    [SerializeField]
    private int valueUpDamage;
    [SerializeField]
    private Text txtvalueUpDamage;
    [SerializeField]
    private Text txtInfoValueDamage;
    public Image jewelImage;
    public Sprite[] damageJewel;
    [SerializeField]
    private PlayDataSave saveData;

    private void Awake()
    {
        // Needs an object named LoginPlayFab in the scene when this wakes; if the lookup finds
        // none, the GetComponent call throws before saveData is set.
        saveData = GameObject.Find("LoginPlayFab").GetComponent<PlayDataSave>();
    }

    private void Start()
    {
        CustomUpdate();
    }
    private void SwitchJewel()
    {


        // The switch reads the field CustomUpdate just set, so CustomUpdate must run first. A
        // level outside 0 to 5 matches no case and leaves sprite, cost and Damage unchanged. For
        // example, level 2 shows damageJewel[1], prices the next step at 2400 and stores Damage
        // 21.
        switch (currentDamageUp)
        {
            case 0:
                jewelImage.sprite = damageJewel[0];
                valueUpDamage = 500;
                ZPlayerPrefs.SetInt("Damage", 5);
                break;
            case 1:
                jewelImage.sprite = damageJewel[0];
                valueUpDamage = 1100;
                ZPlayerPrefs.SetInt("Damage", 15);
                break;
            case 2:
                jewelImage.sprite = damageJewel[1];
                valueUpDamage = 2400;
                ZPlayerPrefs.SetInt("Damage", 21);
                break;
            case 3:
                jewelImage.sprite = damageJewel[2];
                valueUpDamage = 3500;
                ZPlayerPrefs.SetInt("Damage", 27);
                break;
            case 4:
                jewelImage.sprite = damageJewel[3];
                valueUpDamage = 5000;
                ZPlayerPrefs.SetInt("Damage", 35);
                break;
            case 5:
                jewelImage.sprite = damageJewel[4];
                valueUpDamage = 7000;
                ZPlayerPrefs.SetInt("Damage", 50);
                break;


        }
    }
    /// <summary>
    /// Needs the cost in Diamond and stops at level 5, the last one SwitchJewel handles.
    /// </summary>
    public void BuyUpCharHealth()
    {
        GameManager.instance.SetarVariavel();
        if(ZPlayerPrefs.GetInt("Diamond") >= valueUpDamage && ZPlayerPrefs.GetInt("UpDamage") < 5)
        {
            ZPlayerPrefs.SetInt("UpDamage", ZPlayerPrefs.GetInt("UpDamage") + 1);
            // The cost is taken from Diamond; it uses the cost of the level being left, because
            // CustomUpdate runs afterwards.
            ZPlayerPrefs.SetInt("Diamond", ZPlayerPrefs.GetInt("Diamond") - valueUpDamage);
            CustomUpdate();
            GameManager.instance.SetarZPlayerPrefs();
            SetDiamondUI.instance.CustomUpdate();
            if (GameManager.instance.isOnline)
            {
                saveData.SetUserData("Damage", ZPlayerPrefs.GetInt("Damage").ToString());
                saveData.SetUserData("Diamond", ZPlayerPrefs.GetInt("Diamond").ToString());
            }
        }
        
    }
    private void CustomUpdate()
    {
        currentDamageUp = ZPlayerPrefs.GetInt("UpDamage");
        // Dividing by 5f keeps the fill fractional, so level 3 fills 0.6 of the bar where integer
        // division would give 0.
        barraDamage.fillAmount = currentDamageUp / 5f;
        SwitchJewel();
        txtvalueUpDamage.text = valueUpDamage.ToString();
    }

}
