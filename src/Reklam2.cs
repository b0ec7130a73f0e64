using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Reklam2 : MonoBehaviour
{
    public ExtraEklemeler _extras;
    public RewardedReklam _rewards;
    public bool hasShownAdOneTime = false;
    public bool admobbasladi;
    EnemyManager _enemies;
    int reklamkac;
    bool reklambitir;
    public bool reklambasla;
    InterstitialAd interstitial;


    // Use this for initialization
    void Start()
    {
        _extras = gameObject.GetComponent<ExtraEklemeler>();
        _rewards = gameObject.GetComponent<RewardedReklam>();
        RequestInterstitialAds();
      
    }

    // Update is called once per frame
    void Update()
    {
        if (reklambasla)
        {
            // Shows up to two interstitials in a row: reklamkac counts closed ads, and
            // hasShownAdOneTime stops repeated Invoke calls while one is pending.
            if (hasShownAdOneTime == false && reklambitir == false && reklamkac == 0)
            {
                Invoke("showInterstitialAd", 1f);
                hasShownAdOneTime = true;

            }

            if (hasShownAdOneTime == false && reklambitir == false && reklamkac == 1)
            {
                Invoke("showInterstitialAd", 1f);
                hasShownAdOneTime = true;

            }


            // After the second close, the reward is granted once and the counters, reklambitir
            // included, reset for the next ad break.
            if (reklamkac == 2)
            {
                _extras.Reklamizlendi();
                reklambitir = false;
                reklambasla = false;
                reklamkac = 0;
                _rewards.unityadsbasladi = false;
            }
        }
          

    }

    public void showInterstitialAd()
    {
        
       
       

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
         
            Debug.Log("SHOW AD XXX");
        }
        // With no network or no loaded ad, game flow is released and hasShownAdOneTime is cleared,
        // so Update schedules another try a second later.
        if (Application.internetReachability == NetworkReachability.NotReachable
            || !interstitial.IsLoaded())
        {

            hasShownAdOneTime = false;
            Singleton<GameManager>.Instance.reklamzamani = false;
            Singleton<GameManager>.Instance.reklamgosterildi = true;
        }



    }
    // Initialize Google AdMob interstitial ads
    private void RequestInterstitialAds()
    {
        
        string adUnitId = "ADMOB_INTERSTITIAL_AD_UNIT_ID";

        if (this.interstitial != null) this.interstitial.Destroy();
        this.interstitial = new InterstitialAd(adUnitId);
        AdRequest adRequest = new AdRequest.Builder()

                .Build();
        // Each close increments reklamkac and loads a fresh ad in place of the destroyed one,
        // because an interstitial object is shown only once.
        this.interstitial.OnAdClosed += Interstitial_OnAdClosed;
      
        this.interstitial.LoadAd(adRequest);


    }

    void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {
        reklamkac++;
        RequestInterstitialAds();
        this.hasShownAdOneTime = false;

    }

    /// <summary>
    /// Same steps as the close event handler, for callers outside the ad SDK event.
    /// </summary>
    public void onAdClosed()
    {
      
        reklamkac++;
        RequestInterstitialAds();
        this.hasShownAdOneTime = false;
    }
}
