// Stand-in for the Google Mobile Ads (AdMob) SDK: a plain replacement, not the ad service. An ad
// loads while Application.internetReachability has a network; showing a loaded ad shows it once
// and raises OnAdClosed as if the player closed it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = Application.internetReachability != NetworkReachability.NotReachable;

        public bool IsLoaded() => loaded;

        /// <summary>Releases the ad: it can no longer be shown and raises no more events.</summary>
        public void Destroy() { loaded = false; OnAdClosed = null; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("AdMob stand-in: interstitial " + adUnitId + " shown and closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
