/*
 * Shows and sells a five-step fireball upgrade paid in skill points, with state kept in
 * GameManager.VarSaves: VarSaves[16] is the level, VarSaves[6] the fireball value and VarSaves[3]
 * the points. CustomUpdate reads the level, fills the bar, lets SwitchFireBall set the next cost
 * and value, refreshes the skill-point display, calls SetarVariavel and shows the cost or MAX.
 * BuyUpCharBasicMagic checks the cost and the cap, raises the level, spends the points, refreshes,
 * and when online sends FireballUp and SkillPoint to saveData.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupBasicMagics : MonoBehaviour
{
    public Image barraBasicMagic;
    [SerializeField]
    private int currentBasicMagicUp;
    [SerializeField]
    private int valueUpBasicMagic;
    [SerializeField]
    private Text txtValueUpBasicMagic;
    [SerializeField]
    private Text txtInfoUpBasicMagic;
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


    private void SwitchFireBall()
    {

        // Example: level 3 stores 20 in VarSaves[6], shows "FireBall (20)" and sets the next cost
        // to 5 points; each level adds 5 to the stored value.
        switch (currentBasicMagicUp)
        {
            case 0:
                valueUpBasicMagic = 1;
                GameManager.instance.VarSaves[6] = 5;
                txtInfoUpBasicMagic.text = "FireBall (" + GameManager.instance.VarSaves[6] + ")";
                break;
            case 1:
                GameManager.instance.VarSaves[6] = 10;
                txtInfoUpBasicMagic.text = "FireBall (" + GameManager.instance.VarSaves[6] + ")";
                valueUpBasicMagic = 2;
                break;
            case 2:
                GameManager.instance.VarSaves[6] = 15;
                txtInfoUpBasicMagic.text = "FireBall (" + GameManager.instance.VarSaves[6] + ")";
                valueUpBasicMagic = 3;
                break;
            case 3:
                GameManager.instance.VarSaves[6] = 20;
                txtInfoUpBasicMagic.text = "FireBall (" + GameManager.instance.VarSaves[6] + ")";
                valueUpBasicMagic = 5;
                break;
            case 4:
                GameManager.instance.VarSaves[6] = 25;
                txtInfoUpBasicMagic.text = "FireBall (" + GameManager.instance.VarSaves[6] + ")";
                valueUpBasicMagic = 7;
                break;
            case 5:
                GameManager.instance.VarSaves[6] = 30;
                txtInfoUpBasicMagic.text = "FireBall (" + GameManager.instance.VarSaves[6] + ")";
                valueUpBasicMagic = 10;
                break;
        }
    }



    public void BuyUpCharBasicMagic()
    {
        // Stops at level 5; the cost is taken from the skill points in VarSaves[3].
        if (GameManager.instance.VarSaves[3] >= valueUpBasicMagic && GameManager.instance.VarSaves[16] < 5)
        {
            GameManager.instance.VarSaves[16] = GameManager.instance.VarSaves[16] + 1;
            // Uses the cost set by the last CustomUpdate. At level 2 with 4 points, 3 are spent
            // leaving 1, and the level becomes 3.
            GameManager.instance.VarSaves[3] = GameManager.instance.VarSaves[3] - valueUpBasicMagic;
            CustomUpdate();
            if (GameManager.instance.isOnline)
            {
                saveData.SetUserData("FireballUp", GameManager.instance.VarSaves[6].ToString());
                saveData.SetUserData("SkillPoint", GameManager.instance.VarSaves[3].ToString());
            }
        }

    }
    private void CustomUpdate()
    {
        currentBasicMagicUp = GameManager.instance.VarSaves[16];
        barraBasicMagic.fillAmount = currentBasicMagicUp / 5f;
        SwitchFireBall();
        SetSkillPoint.instance.CustomUpdate();
        GameManager.instance.SetarVariavel();
        // At level 5 the cap blocks any further purchase, so MAX replaces the cost set for case 5.
        if (currentBasicMagicUp < 5)
        {
            txtValueUpBasicMagic.text = valueUpBasicMagic.ToString();
        }
        else
        {
            txtValueUpBasicMagic.text = "MAX";
        }
    }


}
