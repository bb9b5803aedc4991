/*
 * Shows the skill points in VarSaves[3] with two digits, so 7 appears as 07. SetupBasicMagics
 * calls CustomUpdate through the first kept instance, and that call needs Start to have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSkillPoint : MonoBehaviour
{
    static Text txtSkillPoint;
    public static SetSkillPoint instance;

    private void Awake()
    {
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

    void Start()
    {
        txtSkillPoint = GetComponent<Text>();
        CustomUpdate();
    }

    public void CustomUpdate()
    {
        txtSkillPoint.text = GameManager.instance.VarSaves[3].ToString("00");
    }

}
