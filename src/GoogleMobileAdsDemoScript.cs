/*
 * Creates, loads and shows Google Mobile Ads banners and interstitials through static fields, so
 * other scripts can reach them without an instance. Awake requests a bottom banner and Start shows
 * it. RequestInterstitial has to run before ShowInterstitial, because ShowInterstitial reads the
 * interstitial field that RequestInterstitial fills. Each request destroys the previous ad object,
 * builds a new one, subscribes static handlers and starts loading. All handlers only log, except
 * HandleInterstitialLoaded, which also sets isInterstitialLoaded.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{	
	/// <summary>
	/// Each RequestBanner call destroys this, replaces it and subscribes its handlers on the new instance.
	/// </summary>
	public static BannerView bannerView = null;
	/// <summary>
	/// Replaced on each RequestInterstitial call; until the first call it is null.
	/// </summary>
	public static InterstitialAd interstitial;
	/// <summary>
	/// Only HandleInterstitialLoaded writes this, and it sets it to true.
	/// </summary>
	public static bool isInterstitialLoaded;
	
	void Awake()
	{
		RequestBanner();
	}
	void Start()
	{
		// Awake has already run RequestBanner, so bannerView exists here, though its ad may still
		// be loading.
		bannerView.Show();
	}
	void OnGUI()
	{
	}
	
	//Loads a Banner Ad
	public static void RequestBanner()
	{
			string adUnitId = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID";
	
		// Release the banner of an earlier request, then initialize a BannerView.
		if (bannerView != null)
			bannerView.Destroy();
		// SmartBanner sizes the ad to the screen width, and AdPosition.Bottom docks it at the
		// bottom edge.
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		
		// Register for ad events.
		bannerView.AdLoaded += HandleAdLoaded;
		// The handlers are static methods, so the same handlers serve every banner that
		// RequestBanner creates.
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		
		// Load an Ad.
		bannerView.LoadAd(createAdRequest());

	}
	
	public static void RequestInterstitial()
	{
			string adUnitId = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";

		// Release the interstitial of an earlier request, then initialize an InterstitialAd.
		if (interstitial != null)
			interstitial.Destroy();
		// A new InterstitialAd has nothing loaded, so IsLoaded stays false until
		// HandleInterstitialLoaded fires.
		interstitial = new InterstitialAd(adUnitId);
	
		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		
		// Load an Ad.
		interstitial.LoadAd(createAdRequest());
	}
	
	//Create an ad request.
	public static AdRequest createAdRequest()
	{
		// An empty builder gives a request with no extra targeting, and both ad types share it.
		return new AdRequest.Builder()
			.Build();
	}
	
	
	// Shows the interstitial ad if it has successfully loaded.
	public static void ShowInterstitial()
	{
		// Calling this right after RequestInterstitial usually only logs, because loading runs in
		// the background.
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			print("Interstitial is not ready yet.");
		}
	}
	
	#region Banner callback handlers
	
	public static void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// args.Message carries the library's reason for the failed load.
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public static void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}
	
	public static void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}
	
	public static void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public static void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	
	#endregion
	
	#region Interstitial callback handlers
	
	public static void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		// Lets other code check readiness without querying the interstitial object.
		isInterstitialLoaded = true;
		print("HandleInterstitialLoaded event received.");
	}
	
	public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public static void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	public static void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}
	
	public static void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}
	
	public static void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
	
	#endregion
}
