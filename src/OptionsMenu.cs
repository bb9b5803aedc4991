/*
 * Backs the options panel: a credits toggle, graphics-quality buttons and a horizontal
 * mouse-sensitivity slider. Start waits until GameManager.bAtivo is true, then applies the saved
 * quality from VarSaves[21] and the sensitivity from VarSaves[15]. Quality choices go through
 * ChangeCollor, which sets the Unity quality level and highlights the matching button, and are
 * stored back in VarSaves[21]. Slider changes are stored in VarSaves[15] and passed to the
 * PlayerLook on the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour
{
    public GameObject panelCredits;
    public Button[] buttonsQuality;
    [SerializeField]
    private int qualityInt;

    public Slider SensX;
    public Text txtSensX;

    public PlayerLook mousePlayer;

    private void Awake()
    {
        // Needs a MainCamera-tagged object with a PlayerLook component when this object wakes.
        mousePlayer = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PlayerLook>();
    }
    private void Start()
    {
        
        if (GameManager.instance.bAtivo == true)
        {
            SetQualityStart(GameManager.instance.VarSaves[21]);
            SensX.value = GameManager.instance.VarSaves[15];
            txtSensX.text = GameManager.instance.VarSaves[15].ToString();
        }
        else
        {
            // Polls by re-invoking Start every 0.1 seconds until the flag is true, so VarSaves is
            // not read any earlier.
            Invoke(nameof(Start), 0.1f);
        }
        
    }

    public void PanelCreditsOn()
    {
        AudioManager.instance.PlaySFX("ButtonPlay");
        panelCredits.SetActive(true);
    }
    public void PanelCreditsOFF()
    {
        AudioManager.instance.PlaySFX("ButtonPlay");
        panelCredits.SetActive(false);
    }

    public void SetQuality(int countQuality)
    {
        AudioManager.instance.PlaySFX("ButtonPlay");
        qualityInt = countQuality;
        ChangeCollor();
        GameManager.instance.VarSaves[21] = qualityInt;
    }
    /// <summary>
    /// Does the same as SetQuality without the button sound, for applying the stored value at
    /// startup.
    /// </summary>
    public void SetQualityStart(int countQuality)
    {
        qualityInt = countQuality;
        ChangeCollor();
        GameManager.instance.VarSaves[21] = qualityInt;
    }

    public void SetSensitivityX()
    {
        
        // The slider value is truncated to int for storage, so 3.7 is saved and shown as 3.
        GameManager.instance.VarSaves[15] = (int)SensX.value;
        txtSensX.text = GameManager.instance.VarSaves[15].ToString();        
        mousePlayer.SetMouseSensitivityX();

    }

    private void ChangeCollor()
    {
        // Values 1 to 4 map to quality levels 0 to 3 and to buttonsQuality[0] to [3]. Every button
        // is reset to white and the chosen one turned yellow; any other value changes nothing.
        // Example: 3 sets level 2 and highlights buttonsQuality[2].
        switch (qualityInt)
        {
            case 1:
                QualitySettings.SetQualityLevel(0);
                for (int i = 0; i < buttonsQuality.Length; i++)
                {
                    buttonsQuality[i].GetComponent<Image>().color = Color.white;
                    if (buttonsQuality[i] == buttonsQuality[0])
                    {
                        buttonsQuality[i].GetComponent<Image>().color = Color.yellow;
                    }
                }
                break;
            case 2:
                QualitySettings.SetQualityLevel(1);
                for (int i = 0; i < buttonsQuality.Length; i++)
                {
                    buttonsQuality[i].GetComponent<Image>().color = Color.white;
                    if (buttonsQuality[i] == buttonsQuality[1])
                    {
                        buttonsQuality[i].GetComponent<Image>().color = Color.yellow;
                    }
                }
                break;
            case 3:
                QualitySettings.SetQualityLevel(2);
                for (int i = 0; i < buttonsQuality.Length; i++)
                {
                    buttonsQuality[i].GetComponent<Image>().color = Color.white;
                    if (buttonsQuality[i] == buttonsQuality[2])
                    {
                        buttonsQuality[i].GetComponent<Image>().color = Color.yellow;
                    }
                }
                break;
            case 4:
                QualitySettings.SetQualityLevel(3);
                for (int i = 0; i < buttonsQuality.Length; i++)
                {
                    buttonsQuality[i].GetComponent<Image>().color = Color.white;
                    if (buttonsQuality[i] == buttonsQuality[3])
                    {
                        buttonsQuality[i].GetComponent<Image>().color = Color.yellow;
                    }
                }
                break;
        }
    }


}
