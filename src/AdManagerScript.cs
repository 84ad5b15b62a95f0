/*
 * Sets up a bottom smart banner and Unity Ads in Start, then lets callers show, hide or move the
 * banner and show Chartboost interstitials; the banner methods need Start to have run first.
 */
using UnityEngine;

using UnityEngine.Advertisements; //유니티 광고
using ChartboostSDK; //전면광고,Mediation

public class AdManagerScript : MonoBehaviour {

    GoogleMobileAdBanner banner;

    [SerializeField]
    private bool testMode;

    [SerializeField]
	string androidGameId = "YOUR_ANDROID_GAME_ID";

	[SerializeField]
	string iosGameId = "YOUR_IOS_GAME_ID";

	void Start () {
        GoogleMobileAd.Init();
        banner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        // Keeps the banner hidden once loaded until Show is called.
        banner.ShowOnLoad = false;

        string gameId = null;

		gameId = this.androidGameId;

        // Skips initialization on unsupported platforms and when Unity Ads is already initialized.
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, testMode);
        }
    }

    public void ShowBannerAD()
    {
        banner.Show();
    }

    public void HideBannerAd()
    {
        banner.Hide();
    }

    public void TopMake()
    {
        // Repositions before showing, so the banner appears at the top even if it was hidden.
        banner.SetBannerPosition(TextAnchor.UpperCenter);
        banner.Show();
    }

    public void BottomMake()
    {
        banner.SetBannerPosition(TextAnchor.LowerCenter);
        banner.Show();
    }

    public void ShowInterstitial(CBLocation location)
    {
        ChartboostSDK.Chartboost.showInterstitial(location);
    }
}
