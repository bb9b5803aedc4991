using UnityEngine;
using UnityEngine.UI;

public class Setexp : MonoBehaviour
{
    private Image Image_exp;
    private float exp;
    private float expMax;
    public static Setexp instance;

    void Awake()
    {

        if (instance == null)
        {
            instance = this;

        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
        Image_exp = GetComponent<Image>();
    }
    void Start()
    {
        SetupEXP();
    }
    public void SetupEXP()
    {        
        // The cast avoids integer division, which would show 0 until the bar is full. With 50 of
        // 100 experience, the bar fills half.
        Image_exp.fillAmount = (float)GameManager.instance.VarSaves[9] / GameManager.instance.VarSaves[10];
    }
}
