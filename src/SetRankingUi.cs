/*
 * Shows VarSaves[19] in this Text. The static CustomUpdate works only after Start has set the
 * shared txtValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetRankingUi : MonoBehaviour
{
    static Text txtValue;
    void Start()
    {
        txtValue = GetComponent<Text>();
        CustomUpdate();
    }


    public static void CustomUpdate()
    {
        txtValue.text = GameManager.instance.VarSaves[19].ToString();
    }


}
