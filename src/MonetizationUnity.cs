/*
 * Keeps one ad object alive across scenes, initializes the ads SDK, and offers three ways to show
 * an ad. Two of them poll until their placement is ready. The rewarded one waits a fixed delay and
 * passes the outcome to AdFinished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class MonetizationUnity : MonoBehaviour
{
    public bool testMode;
    public const string gameIDAndroid = "YOUR_GAME_ID";
    public static MonetizationUnity instance;
    public string placementId = "video";
    public string placementIdRewarded = "rewardedVideo";
    public string placementDisplay = "Image";

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
    }

    void Start()
    {
        Advertisement.Initialize(gameIDAndroid, testMode);
    }

    public void ShowAdVideo()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    IEnumerator ShowAdWhenReady()
    {
        // Readiness is checked once a second with no limit, so the coroutine runs until the
        // placement loads or this object is destroyed; each ShowAdVideo call starts its own loop.
        while (!Advertisement.IsReady(placementId))
        {
            yield return new WaitForSeconds(1);
        }

        Advertisement.Show(placementId, new ShowOptions());
    }

    public void ShowAdDisplay()
    {
        StartCoroutine(ShowAdWhenDisplay());
    }

    IEnumerator ShowAdWhenDisplay()
    {
        while (!Advertisement.IsReady(placementDisplay))
        {
            yield return new WaitForSeconds(1);
        }

        Advertisement.Show(placementDisplay, new ShowOptions());
    }

    public void ShowRewardedVideo(float delay)
    {
        StartCoroutine(RewardedVideo(delay));
    }

    IEnumerator RewardedVideo(float delay)
    {
        // Unlike the other two paths, this one shows the ad after the delay without checking
        // IsReady.
        yield return new WaitForSeconds(delay);
        ShowOptions option = new ShowOptions();
        // The SDK calls AdFinished with how the viewing ended.
        option.resultCallback = AdFinished;
        Advertisement.Show(placementIdRewarded, option);
    }

    void AdFinished(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
        }
    }
}
