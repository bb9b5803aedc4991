/*
 * Drives the Teleport upgrade panel. The level stored in VarSaves[18] selects three things: the
 * Teleport value written to VarSaves[8], the skill-point cost of the next level, and the bar fill.
 * Buying spends VarSaves[3] and raises the level up to 5. It then recomputes everything through
 * CustomUpdate, calls SetarVariavel and, when online, uploads the new value and remaining points
 * through PlayDataSave.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupDefenseMagics : MonoBehaviour
{
    public Image barraUltimateMagic;

    [SerializeField] int currentUltimateMagicUp;
    [SerializeField] int valueUpUltimateMagic;
    [SerializeField] Text txtValueUpUltimateMagic;
    [SerializeField] Text txtInfoUpUltimateMagic;
    [SerializeField] PlayDataSave saveData;

    private void Awake()
    {
        // The scene needs an object tagged LoginPlayFab that carries PlayDataSave, or this line
        // throws; Awake runs before Start, so saveData is set before any purchase.
        saveData = GameObject.FindWithTag("LoginPlayFab").GetComponent<PlayDataSave>();
    }

    void Start()
    {
        CustomUpdate();
    }

    void SwitchCirculo()
    {
        // Levels outside 0 to 5 match no case and leave the value, label and cost as they were.
        switch (currentUltimateMagicUp)
        {
            case 0:
                valueUpUltimateMagic = 1; //Valor de pontos pra upar

                //UpSkill
                GameManager.instance.VarSaves[8] = 40;
                txtInfoUpUltimateMagic.text = $"Teleport ({GameManager.instance.VarSaves[8]})";
                break;
            case 1:
                GameManager.instance.VarSaves[8] = 35;
                txtInfoUpUltimateMagic.text = $"Teleport ({GameManager.instance.VarSaves[8]})";
                valueUpUltimateMagic = 2; //Valor de pontos pra upar
                break;
            case 2:
                GameManager.instance.VarSaves[8] = 30;
                txtInfoUpUltimateMagic.text = $"Teleport ({GameManager.instance.VarSaves[8]})";
                valueUpUltimateMagic = 3; //Valor de pontos pra upar
                break;
            case 3:
                GameManager.instance.VarSaves[8] = 20;
                txtInfoUpUltimateMagic.text = $"Teleport ({GameManager.instance.VarSaves[8]})";
                valueUpUltimateMagic = 5; //Valor de pontos pra upar
                break;
            case 4:
                GameManager.instance.VarSaves[8] = 15;
                txtInfoUpUltimateMagic.text = $"Teleport ({GameManager.instance.VarSaves[8]})";
                valueUpUltimateMagic = 7; //Valor de pontos pra upar
                break;
            case 5:
                GameManager.instance.VarSaves[8] = 10;
                txtInfoUpUltimateMagic.text = $"Teleport ({GameManager.instance.VarSaves[8]})";
                valueUpUltimateMagic = 10; //Valor de pontos pra upar
                break;
        }
    }

    public void BuyUpCharUltimateMagic()
    {
        // Uses the cost set by the last CustomUpdate. At level 2 with 4 points, cost 3 passes, the
        // level becomes 3 and points drop to 1; CustomUpdate then sets VarSaves[8] to 20 and the
        // next cost to 5.
        if (GameManager.instance.VarSaves[3] >= valueUpUltimateMagic && GameManager.instance.VarSaves[18] < 5)
        {
            GameManager.instance.VarSaves[18] += 1;
            GameManager.instance.VarSaves[3] -= valueUpUltimateMagic;
            // Runs before the upload so that VarSaves[8] already holds the new level's value when
            // it is saved.
            CustomUpdate();
            GameManager.instance.SetarVariavel();

            if (GameManager.instance.isOnline)
            {
                saveData.SetUserData("TeleportUp", GameManager.instance.VarSaves[8].ToString());
                saveData.SetUserData("SkillPoint", GameManager.instance.VarSaves[3].ToString());
            }
        }
    }

    void CustomUpdate()
    {
        currentUltimateMagicUp = GameManager.instance.VarSaves[18];
        // Dividing by 5f gives fill steps of 0.2; integer division would keep the bar empty until
        // level 5.
        barraUltimateMagic.fillAmount = currentUltimateMagicUp / 5f;
        SwitchCirculo();
        SetSkillPoint.instance.CustomUpdate();

        // At level 5 the cost from case 5 stays set, but the label reads MAX and the purchase test
        // on VarSaves[18] blocks further buys.
        if (currentUltimateMagicUp < 5)
        {
            txtValueUpUltimateMagic.text = valueUpUltimateMagic.ToString();
        }
        else
        {
            txtValueUpUltimateMagic.text = "MAX";
        }
    }
}
