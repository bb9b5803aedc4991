// Stand-in for PlayFab's sample UI pieces (progress bar view and auth service RememberMe setting): plain, in-process.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace PlayFab.UI
{
    public class ProgressBarView : MonoBehaviour
    {
        public Text label;
        public Image bar;

        private const float AnimationSeconds = 0.5f;

        public void UpdateLabel(string text)
        {
            if (label != null)
            {
                label.text = text;
            }
        }

        public void UpdateProgress(float progress)
        {
            if (bar != null)
            {
                bar.fillAmount = Math.Clamp(progress, 0f, 1f);
            }
        }

        // Moves the bar from -> to over 0.5 s of Time.deltaTime, one step a frame, then calls done.
        public void AnimateProgress(float from, float to, Action done)
        {
            StartCoroutine(Animate(from, to, done));
        }

        private IEnumerator Animate(float from, float to, Action done)
        {
            float elapsed = 0f;
            UpdateProgress(from);
            while (elapsed < AnimationSeconds)
            {
                yield return null;
                elapsed += Time.deltaTime;
                UpdateProgress(from + (to - from) * Math.Min(elapsed / AnimationSeconds, 1f));
            }
            if (done != null)
            {
                done();
            }
        }
    }
}

// Plain class. RememberMe goes straight to PlayerPrefs; only the instance is kept (dropped on Engine.Resetting).
public class PlayFabAuthService
{
    private const string RememberMeKey = "PlayFabRememberMe";
    private static PlayFabAuthService instance;

    static PlayFabAuthService()
    {
        Engine.Resetting += () => instance = null;
    }

    public static PlayFabAuthService Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayFabAuthService();
            }
            return instance;
        }
    }

    public bool RememberMe
    {
        get
        {
            return PlayerPrefs.GetInt(RememberMeKey, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(RememberMeKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
