/*
 * Drives the main menu. It opens the login window or the logged-in menu depending on GameManager's
 * online flag, toggles the leaderboard, options and profile panels with a button sound, and starts
 * scene loads. Carregar shows the loading screen, hides the banner and starts CarregarcenaAR,
 * which loads the scene asynchronously, mirrors progress on the slider and allows activation once
 * progress reaches 0.9. ModoOFFLine counts offline entries in VarSaves[22] and stores that count
 * as "video".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MenuStart : MonoBehaviour
{
    public GameObject options;
    public Canvas menuInicial;
    public GameObject leaderboardGO;
    public GameObject MenuLog;
    public GameObject loginWindow;
    public GameObject profile;
    [SerializeField]
    public GameObject teladeload;
    public Slider carregamento;
    private AsyncOperation async;
    private void Start()
    {
        if (!GameManager.instance.isOnline)
        {
            loginWindow.SetActive(true);
        }
        else if (GameManager.instance.isOnline)
        {
            MenuLog.SetActive(true);
        }

    }
    public void TriggerLeaderboard()
    {
        // Works as a toggle: a hidden leaderboard is shown and MenuLog hidden, and a shown
        // leaderboard is hidden and MenuLog restored.
        if (!leaderboardGO.active)
        {
            AudioManager.instance.PlaySFX("ButtonPlay");
            leaderboardGO.SetActive(true);
            MenuLog.SetActive(false);
        }

        else
        {
            AudioManager.instance.PlaySFX("ButtonPlay");
            leaderboardGO.SetActive(false);
            MenuLog.SetActive(true);
        }
    }

    public void BTEnableOptions()
    {
        AudioManager.instance.PlaySFX("ButtonPlay");
        options.SetActive(true);
        menuInicial.enabled = false;
    }
    public void BTDisableOptions()
    {
        AudioManager.instance.PlaySFX("ButtonPlay");
        options.SetActive(false);
        menuInicial.enabled = true;
    }

    public void BTEnableProfile()
    {
        AudioManager.instance.PlaySFX("ButtonPlay");
        MenuLog.SetActive(false);
        profile.SetActive(true);
        LoginPlay.instance.setupProfile();
    }
    public void BTDisableProfile()
    {
        AudioManager.instance.PlaySFX("ButtonPlay");
        MenuLog.SetActive(true);
        profile.SetActive(false);
    }
    public void StartScene()
    {
        AudioManager.instance.PlaySFX("ButtonPlay");
        Carregar("Gameplay");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void LoginRanking()
    {
        Carregar("Menu");
        AudioManager.instance.PlaySFX("ButtonPlay");
        leaderboardGO.SetActive(false);
        profile.SetActive(false);
    }

    public void ModoOFFLine()
    {
        AudioManager.instance.PlaySFX("ButtonPlay");
        loginWindow.SetActive(false);
        MenuLog.SetActive(true);
        // The count is checked before the increment. The first offline entry, at count 0, shows no
        // ad; a later entry shows one only while FirstAD is 0, and setting FirstAD to 1 stops
        // further ads.
        if (GameManager.instance.VarSaves[22] >= 1 && GameManager.instance.FirstAD == 0)
        {
            MonetizationUnity.instance.ShowAdDisplay();
            GameManager.instance.FirstAD = 1;
        }
        GameManager.instance.VarSaves[22]++;
        ZPlayerPrefs.SetInt("video", GameManager.instance.VarSaves[22]);
    }


    public void Carregar(string sceneName)
    {
        teladeload.SetActive(true);
        MenuLog.SetActive(false);
        AdvertisementUnity.instance.HideBanner();
        StartCoroutine(CarregarcenaAR(sceneName));
    }

    IEnumerator CarregarcenaAR(string sceneName)
    {
        yield return new WaitForSeconds(0.2f);
        async = SceneManager.LoadSceneAsync(sceneName);
        // With activation held off, Unity keeps progress at 0.9 and isDone false, so the loop
        // below keeps running until activation is allowed.
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            carregamento.value = async.progress;

            // At 0.9 everything but activation is done; the slider jumps to 1 and activation is
            // allowed, after which isDone can turn true and the loop ends.
            if (async.progress == 0.9f)
            {
                carregamento.value = 1;
                async.allowSceneActivation = true;

            }
            yield return null;


        }
    }
}
