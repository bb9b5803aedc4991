/*
 * Main menu handlers. They fade buttons in and out for the credits panel, quit the application,
 * and load Level1 asynchronously behind a loading screen whose slider shows progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject teladeload;
    public GameObject TelaDeCreditos;
    public GameObject logo;
    public Slider carregamento;
    public Animation btNewGame;
    public Animation btCredits;
    public Animation BtQuit;
    public Animation BtReturn;
    public Animation CreditsTela;

    private AsyncOperation async;

    public void CarregarCreditos()
    {
        AudioManager.instance.PlaySFX("MenuClick");
        TelaDeCreditos.SetActive(true);
        logo.SetActive(false);
        btNewGame.Play("Fade out");
        BtQuit.Play("Fade out");
        btCredits.Play("Fade out");
    
    }
    public void FecharCreditos()
    {
        AudioManager.instance.PlaySFX("MenuClick");
        // The panel is switched off one second later so its fade-out animations can play while it
        // is still visible.
        Invoke("PanelCreditsOFf", 1f);
        logo.SetActive(true);
        btNewGame.Play("Fade");
        BtQuit.Play("Fade");
        btCredits.Play("Fade");
        BtReturn.Play("Fade out");
        CreditsTela.Play("Fade out 2");
    
    }

    public void PanelCreditsOFf()
    {
        TelaDeCreditos.SetActive(false);
    }

    public void Carregar()
    {
        AudioManager.instance.PlaySFX("MenuClick");
        StartCoroutine(CarregarcenaAR());
    }
    public void QuitGame()
    {
        AudioManager.instance.PlaySFX("MenuClick");
        Application.Quit();
    }
    IEnumerator CarregarcenaAR()
    {
        // The two half-second waits let the click sound play and the loading screen appear before
        // loading starts.
        yield return new WaitForSeconds(0.5f);
        teladeload.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        async = SceneManager.LoadSceneAsync("Level1");
        // With activation held back, Unity stops the load at a progress of 0.9 until activation is
        // allowed.
        async.allowSceneActivation = false;

        while (async.isDone == false)
        {
            carregamento.value = async.progress;

            // At 0.9 the bar is set full and activation is allowed. Only then can isDone become
            // true and the loop end.
            if (async.progress == 0.9f)
            {
                carregamento.value = 1f;
                async.allowSceneActivation = true;
            }

            // Yielding null re-checks progress once per frame.
            yield return null;
        }
    }

    public void MenuSelectionSFX()
    {
        AudioManager.instance.PlaySFX("MenuSelection");
    }



}
