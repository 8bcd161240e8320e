using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api; 


/// <summary>
/// Picks one of three ad kinds at random each time it is asked to show ads, unless the ad-free flag
/// is set.
/// </summary>
public class Admanager : MonoBehaviour
{

    public static Admanager Instance { set; get; }
	public string bannerID;
	public string VideoId;
	private int counter;
    private BannerView bannerView;
    private InterstitialAd interstitial;


    void Start()
    {
		// The interstitial is requested at start so it has time to load before ShowInterstitial
		// checks IsLoaded.
		LoadVideo ();
        Instance = this;

    }
		
	// Returns an ad request with custom ad targeting.
	private AdRequest CreateAdRequest()
	{
		return new AdRequest.Builder()
			.AddKeyword("game")
			.Build();
	}
		
	public void LoadBanner()
	{
		// Each call builds a new banner at the top of the screen; the previous banner is taken down
		// first.
		if (bannerView != null)
			bannerView.Destroy();
		bannerView = new BannerView(bannerID, AdSize.SmartBanner, AdPosition.Top);
		bannerView.LoadAd(CreateAdRequest());

    }

    public void LoadVideo()
    {
        interstitial = new InterstitialAd(VideoId);
        interstitial.LoadAd(CreateAdRequest());
    }

    void ShowInterstitial()
	{
        // Show the interstitial ad when it's loaded.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            // An interstitial shows only once, so the next one is requested now.
            LoadVideo();
        }
	}

    public void ShowUnityAd()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
    }

    public void AdCallingFuntion()
    {
        // A stored "noads" of 1 skips every ad kind; a missing key reads as 0, so ads show by
        // default.
        if (PlayerPrefs.GetInt("noads") == 1)
        {
            Debug.Log("NO ADS");
            return;
        }
        // Random.Range with int arguments excludes the upper bound, so i is 1, 2 or 3 with equal
        // odds.
        int i = UnityEngine.Random.Range(1, 4);

        if (i == 1)
        {
            ShowUnityAd();
        }
        if(i==2)
        {
            LoadBanner();
        }
        if(i==3)
        {
            ShowInterstitial();
        }
    }
	
}
