namespace GoogleMobileAds.Common {

/// <summary>
/// Interface to be implemented by BannerAds.
/// </summary>
internal interface IAdListener {
  // Callback to be called when an ad request has successfully loaded.
  void FireAdLoaded();

  // Callback to be called when an ad request failed to load.
  void FireAdFailedToLoad(string message);

  // Callback to be called when an ad is opened.
  void FireAdOpened();

  // Callback to be called when the user is about to return to the app after an ad
  // click.
  void FireAdClosing();

  // Callback to be called when the user returned to the app after an ad click.
  void FireAdClosed();

  // Callback to be called when the user is about to leave the app.
  void FireAdLeftApplication();
}

/// <summary>
/// Interface to be implemented by BannerViews.
/// </summary>
internal interface IGoogleMobileAdsBannerClient {
  /// <summary>
  /// Creates a banner view.
  /// </summary>
  void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
                        GoogleMobileAds.Api.AdPosition position);

  /// <summary>
  /// Loads an ad.
  /// </summary>
  void LoadAd(GoogleMobileAds.Api.AdRequest request);

  /// <summary>
  /// Shows this banner view.
  /// </summary>
  void ShowBannerView();

  /// <summary>
  /// Hides this banner view.
  /// </summary>
  void HideBannerView();

  /// <summary>
  /// Destroys this banner view.
  /// </summary>
  void DestroyBannerView();
}

/// <summary>
/// Interface to be implemented by InterstitialAds.
/// </summary>
internal interface IGoogleMobileAdsInterstitialClient {
  /// <summary>
  /// Creates an interstitial ad.
  /// </summary>
  void CreateInterstitialAd(string adUnitId);

  /// <summary>
  /// Loads an ad.
  /// </summary>
  void LoadAd(GoogleMobileAds.Api.AdRequest request);

  /// <summary>
  /// Determines if this interstitial has loaded.
  /// </summary>
  bool IsLoaded();

  /// <summary>
  /// Shows this interstitial.
  /// </summary>
  void ShowInterstitial();

  /// <summary>
  /// Destroys this interstitial.
  /// </summary>
  void DestroyInterstitial();
}
}
