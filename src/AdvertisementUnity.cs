/*
 * Keeps one ad object alive across scene loads, starts the ads SDK with the Android game ID and
 * the test flag, and lets other code show or hide the banner placement.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertisementUnity : MonoBehaviour
{
    public const string gameIDAndroid = "YOUR_GAME_ID";
    public static AdvertisementUnity instance;
    public string bannerPlacement = "banner";
    public bool testMode = true;

    void Awake()
    {
        // The first instance survives scene changes and becomes the shared instance; any later
        // copy destroys its own object.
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

    // Start is called before the first frame update
    void Start()
    {
        Advertisement.Initialize(gameIDAndroid, testMode);
    }

    public void ShowBanner()
    {
        Advertisement.Banner.Show(bannerPlacement);
    }

    public void HideBanner()
    {
        Advertisement.Banner.Hide();
    }
}
