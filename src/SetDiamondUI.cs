/*
 * Shows the Diamond count from GameManager.VarSaves[4] in this object's Text and, when they are
 * assigned, in the upgrade and game-over labels. The upgrade panels call CustomUpdate through the
 * static instance after a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDiamondUI : MonoBehaviour
{
    Text txtDiamondUi;
    public Text txtDiamondUpCHAr;
    public Text txtDiamondGameOVer;
    public static SetDiamondUI instance;
    private void Awake()
    {
        // Keeps the first instance; any later copy destroys its own object.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }


    }
    private void Start()
    {
        txtDiamondUi = GetComponent<Text>();
        CustomUpdate();
    }

    public void CustomUpdate()
    {
        txtDiamondUi.text = GameManager.instance.VarSaves[4].ToString();
        if (txtDiamondUpCHAr != null)
        {
            txtDiamondUpCHAr.text = GameManager.instance.VarSaves[4].ToString();
        }
        if (txtDiamondGameOVer != null)
        {
            txtDiamondGameOVer.text = GameManager.instance.VarSaves[4].ToString();
        }
    }

}
