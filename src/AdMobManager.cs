using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour
{
    public string adUnitId;
    InterstitialAd interstitial;

    void Start()
    {
        RequestFullAds();
    }

    void RequestFullAds()
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Shows the ad loaded beforehand, then loads the next one.
    /// </summary>
    public void OnClickAdmobFullAds()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        RequestFullAds();
    }
}
