// Stand-in for the Google Mobile Ads plug-in: a full-screen ad that loads at once and logs when shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public static int shows;
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            shows++;
            loaded = false;
            Debug.Log("Interstitial ad shown: " + adUnitId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }
}
