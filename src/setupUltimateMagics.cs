/*
 * Drives the Circle Of Fire upgrade panel. The level stored in VarSaves[17] selects three things:
 * the fire value written to VarSaves[7], the skill-point cost of the next level, and the bar fill.
 * Buying spends VarSaves[3] and raises the level up to 5. It then refreshes through CustomUpdate,
 * calls SetarVariavel and, when online, uploads the new value and remaining points through
 * PlayDataSave.
 */
using UnityEngine;
using UnityEngine.UI;

public class setupUltimateMagics : MonoBehaviour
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
        // The value rises from 3 at level 0 to 25 at level 5; any other level matches no case and
        // leaves value, label and cost unchanged.
        switch (currentUltimateMagicUp)
        {
            case 0:
                GameManager.instance.VarSaves[7] = 3;
                txtInfoUpUltimateMagic.text = $"Circle Of Fire ({GameManager.instance.VarSaves[7]})";
                valueUpUltimateMagic = 1; //Valor de pontos pra upar

                break;
            case 1:
                GameManager.instance.VarSaves[7] = 7;
                txtInfoUpUltimateMagic.text = $"Circle Of Fire ({GameManager.instance.VarSaves[7]})";
                valueUpUltimateMagic = 2; //Valor de pontos pra upar
                break;
            case 2:
                GameManager.instance.VarSaves[7] = 12;
                txtInfoUpUltimateMagic.text = $"Circle Of Fire ({GameManager.instance.VarSaves[7]})";
                valueUpUltimateMagic = 3; //Valor de pontos pra upar
                break;
            case 3:
                GameManager.instance.VarSaves[7] = 17;
                txtInfoUpUltimateMagic.text = $"Circle Of Fire ({GameManager.instance.VarSaves[7]})";
                valueUpUltimateMagic = 5; //Valor de pontos pra upar
                break;
            case 4:
                GameManager.instance.VarSaves[7] = 21;
                txtInfoUpUltimateMagic.text = $"Circle Of Fire ({GameManager.instance.VarSaves[7]})";
                valueUpUltimateMagic = 7; //Valor de pontos pra upar
                break;
            case 5:
                GameManager.instance.VarSaves[7] = 25;
                txtInfoUpUltimateMagic.text = $"Circle Of Fire ({GameManager.instance.VarSaves[7]})";
                valueUpUltimateMagic = 10; //Valor de pontos pra upar
                break;
        }
    }

    public void BuyUpCharUltimateMagic()
    {
        // Uses the cost set by the last CustomUpdate. At level 1 with 2 points, cost 2 passes, the
        // level becomes 2 and points drop to 0; CustomUpdate then sets VarSaves[7] to 12 and the
        // next cost to 3.
        if (GameManager.instance.VarSaves[3] >= valueUpUltimateMagic && GameManager.instance.VarSaves[17] < 5)
        {
            GameManager.instance.VarSaves[17] += 1;
            GameManager.instance.VarSaves[3] -= valueUpUltimateMagic;
            // Runs before the upload so that VarSaves[7] already holds the new level's value when
            // it is saved.
            CustomUpdate();
            GameManager.instance.SetarVariavel();

            if (GameManager.instance.isOnline)
            {
                saveData.SetUserData("CirculoUp", GameManager.instance.VarSaves[7].ToString());
                saveData.SetUserData("SkillPoint",GameManager.instance.VarSaves[3].ToString());
            }
        }
    }

    void CustomUpdate()
    {
        currentUltimateMagicUp = GameManager.instance.VarSaves[17];
        // Dividing by 5f gives fill steps of 0.2; integer division would keep the bar empty until
        // level 5.
        barraUltimateMagic.fillAmount = currentUltimateMagicUp / 5f;
        SwitchCirculo();
        SetSkillPoint.instance.CustomUpdate();

        // At level 5 the label reads MAX, and the purchase test on VarSaves[17] blocks any further
        // buy even though a cost of 10 is still set.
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
