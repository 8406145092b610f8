using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Plays a Unity Ads rewarded video. The reward is granted through SuccessRewardAds only when the
/// result is Finished; skipped and failed results are only logged.
/// </summary>
public class PoserRewardAdManager : MonoBehaviour
{
    static string gameId = "YOUR_UNITY_ADS_GAME_ID";
    string placementId = "rewardedVideo";
    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {

    }
    
    public static void Initialize()
    {
    }


    public void Unity_ShowRewardedVideo()
    {
        ShowOptions opt = new ShowOptions();
        // Unity Ads calls this back with the result when the video closes.
        opt.resultCallback = HandleShowResult;

        Advertisement.Show(placementId, opt);
    }

    public void AppLovin_ShowRewardedVideo()
    {
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            poserMainManager.instance.SuccessRewardAds();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");

        }
    }


    // For applovin event receiver
    void onAppLovinEventReceived(string ev)
    {
        // Rewarded Video - User received reward (AppLovin rewards only)
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            // The event will come in the format: REWARDAPPROVEDINFO|AMOUNT|CURRENCY NAME
            string[] split = ev.Split('|');
            double amount = double.Parse(split[1]);
            string rewardName = split[2];
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            // A rewarded video was successfully loaded
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            // A rewarded video failed to load
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // A rewarded video was closed.
            
        }
    }
    
    
}
