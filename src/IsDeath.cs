/*
 * Shows the death panel and death animation, then decides whether to show a video ad. When
 * CountClock is above 300 an ad shows at once. Otherwise deaths are counted in VarSaves[23], saved
 * under "videoG", and an ad shows once the count passes 2.
 */
using UnityEngine;

public class IsDeath : MonoBehaviour
{
    [SerializeField]
    private Animator animMorte;
    public GameObject PanelMorte;

    public void CustomUpdate(bool isDeath)
    {
        PanelMorte.SetActive(true);
        animMorte.SetBool("Death", isDeath);
        
        if(GameManager.instance.CountClock <= 300)
        {
            GameManager.instance.VarSaves[23]++;
            ZPlayerPrefs.SetInt("videoG",GameManager.instance.VarSaves[23]);
            // Example: starting from 0, deaths raise the count to 1 and 2 with no ad; the third
            // makes 3, shows the ad and resets both the counter and CountClock.
            if (GameManager.instance.VarSaves[23] > 2)
            {
                MonetizationUnity.instance.ShowAdVideo();
                GameManager.instance.CountClock = 0;

                GameManager.instance.VarSaves[23] = 0;
                ZPlayerPrefs.SetInt("videoG", GameManager.instance.VarSaves[23]);


            }
        }
        else
        {
            MonetizationUnity.instance.ShowAdVideo();
            GameManager.instance.CountClock = 0;

        }

        

    }
}
