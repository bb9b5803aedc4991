/*
 * Shows and sells a five-step maximum-health upgrade paid in Diamond, tracked by the stored
 * "UpHealth" level. CustomUpdate reads that level, fills the bar and calls SwitchJewel, which sets
 * the sprite and next cost and writes "Max_Health". BuyUpCharHealth checks the cost and the cap,
 * raises the level, charges Diamond, refreshes this panel and the Diamond display, and when online
 * sends Max_Health and Diamond to saveData.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthUpChar : MonoBehaviour
{
    public Image barraHealth;
    [SerializeField]
    private int currentHealthUp;
    [SerializeField]
    private int valueUpHealth;
    [SerializeField]
    private Text txtValueUpHealth;
    [SerializeField]
    private Text txtInfoUpHealth;
    public Image jewelImage;
    public Sprite[] healthJewel;
    [SerializeField]
    private PlayDataSave saveData;

    private void Awake()
    {
        saveData = GameObject.FindWithTag("LoginPlayFab").GetComponent<PlayDataSave>();
    }

    private void Start()
    {
        CustomUpdate();
    }

    private void SwitchJewel()
    {


        // Switches on the field CustomUpdate just set, not on ZPlayerPrefs, so CustomUpdate must
        // run first. Level 4 gives healthJewel[3], Max_Health 310 and a next cost of 3000.
        switch (currentHealthUp)
        {
            case 0:
                jewelImage.sprite = healthJewel[0];
                valueUpHealth = 300;
                ZPlayerPrefs.SetInt("Max_Health", 100);
                break;
            case 1:
                jewelImage.sprite = healthJewel[0];
                ZPlayerPrefs.SetInt("Max_Health", 140);
                valueUpHealth = 700;
                break;
            case 2:
                jewelImage.sprite = healthJewel[1];
                ZPlayerPrefs.SetInt("Max_Health", 180);
                valueUpHealth = 1200;
                break;
            case 3:
                jewelImage.sprite = healthJewel[2];
                ZPlayerPrefs.SetInt("Max_Health", 240);
                valueUpHealth = 2000;
                break;
            case 4:
                jewelImage.sprite = healthJewel[3];
                ZPlayerPrefs.SetInt("Max_Health", 310);
                valueUpHealth = 3000;
                break;
            case 5:
                jewelImage.sprite = healthJewel[4];
                ZPlayerPrefs.SetInt("Max_Health", 400);
                valueUpHealth = 5000;
                break;


        }
    }
    public void BuyUpCharHealth()
    {
        GameManager.instance.SetarVariavel();
        // valueUpHealth is the cost set by the last CustomUpdate, the first of which runs in
        // Start. The cap of 5 matches the last case in SwitchJewel.
        if (ZPlayerPrefs.GetInt("Diamond") >= valueUpHealth && ZPlayerPrefs.GetInt("UpHealth") < 5)
        {
            ZPlayerPrefs.SetInt("UpHealth", ZPlayerPrefs.GetInt("UpHealth") + 1);
            // Takes the cost of the current level from Diamond before the level display is refreshed.
            ZPlayerPrefs.SetInt("Diamond", ZPlayerPrefs.GetInt("Diamond") - valueUpHealth);
            CustomUpdate();
            GameManager.instance.SetarZPlayerPrefs();
            SetDiamondUI.instance.CustomUpdate();
            if (GameManager.instance.isOnline)
            {
                saveData.SetUserData("Max_Health", ZPlayerPrefs.GetInt("Max_Health").ToString());               
                saveData.SetUserData("Diamond", ZPlayerPrefs.GetInt("Diamond").ToString());
            }
        }

    }
    private void CustomUpdate()
    {
        currentHealthUp = ZPlayerPrefs.GetInt("UpHealth");
        // Example: level 5 fills the whole bar, since 5 / 5f = 1.
        barraHealth.fillAmount = currentHealthUp / 5f;
        SwitchJewel();
        txtValueUpHealth.text = valueUpHealth.ToString();
    }
}
