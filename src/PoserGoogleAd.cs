/*
 * Drives interstitial and banner ads through UM_AdManager, with a separate GoogleMobileAd banner
 * for iOS screens more than twice as tall as wide. Init subscribes the interstitial handlers and
 * initializes the manager, so it must run before StartInterstitial for those handlers to log
 * anything. Each handler unsubscribes, so they cover one load cycle. Show creates the banner
 * lazily on first use, and Hide repeats the screen test used at creation to decide which banner to
 * hide.
 */
using UnityEngine;
using UnionAssets.FLE;

public class PoserGoogleAd : MonoBehaviour
{

    /// <summary>
    /// Holds the id returned by UM_AdManager.CreateAdBanner; 0, the field's default, is treated as
    /// "no banner created yet".
    /// </summary>
    private int banner;
    private GoogleMobileAdBanner ios_banner;
    private bool isIOS;

    // Use this for initialization
    void Start()
    {
        isIOS = Application.platform == RuntimePlatform.IPhonePlayer;
    }

    void InitializeActions()
    {
        UM_AdManager.ResetActions();

        UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
    }

    void HandleOnInterstitialClosed()
    {
        Debug.Log("Interstitial Ad was closed");
        UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
    }

    void HandleOnInterstitialLoadFail(int errorCode)
    {
        Debug.Log("Interstitial is failed to load. Error Code: " + errorCode);

        // A failed load removes all three handlers; a successful load leaves Closed subscribed
        // until the ad closes.
        UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
    }

    void HandleOnInterstitialLoaded()
    {
        Debug.Log("Interstitial ad content ready");
        UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartInterstitial()
    {

        UM_AdManager.StartInterstitialAd();
    }

    public void Init()
    {

        InitializeActions();
        UM_AdManager.Init();
    }

    public void BannerBottomLeft()
    {
        // Example: a 1125x2436 portrait screen gives a ratio of 2.17 and gets the fixed-position
        // GoogleMobileAd banner; a 1080x1920 screen gives 1.78 and gets the lower-left UM banner.
        if (isIOS && ((float)Screen.height / (float)Screen.width >2))
        {
            ios_banner = GoogleMobileAd.CreateAdBanner(30, 730, GADBannerSize.BANNER);
        }
        else
        {
            banner = UM_AdManager.CreateAdBanner(TextAnchor.LowerLeft, GADBannerSize.BANNER);
            UM_AdManager.ShowBanner(banner);
            Debug.Log("Run BannerBottomLeft!!");
        }
    }

    public void Show()
    {
        // Only the UM banner is refreshed and reshown below; an existing ios_banner is left as it
        // is.
        if (banner == 0 && ios_banner == null)
        {
            BannerBottomLeft();
        }
        
        if (banner != 0)
        {
            UM_AdManager.RefreshBanner(banner);
            if (UM_AdManager.IsBannerLoaded(banner))
            {
                if (!UM_AdManager.IsBannerOnScreen(banner))
                {
                    UM_AdManager.ShowBanner(banner);
                }
            }
        }
    }

    public void Hide()
    {
        if (isIOS && (float)Screen.height / (float)Screen.width > 2)
        {
            if(ios_banner != null)
            {
                ios_banner.Hide();
                // Clearing the reference makes the next Show create a new iOS banner, whereas the
                // UM banner id is kept so that Show can redisplay that same banner.
                ios_banner = null;
            }
        }
        else
        {
            if (banner != 0)
            {
                UM_AdManager.HideBanner(banner);
            }
        }

    }
}
