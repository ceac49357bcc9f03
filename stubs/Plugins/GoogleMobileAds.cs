// Stand-in for the Google Mobile Ads plugin. There is no ad server here: an ad loads at once as a
// blank ad, and showing one prints a line naming its ad unit.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class BannerView
	{
		protected readonly string adUnitId;
		protected bool loaded;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }
		protected BannerView(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			Debug.Log("Ad shown: " + adUnitId);
			if (AdOpened != null) AdOpened(this, EventArgs.Empty);
		}

		// Releases the ad: it is no longer loaded and its handlers are dropped.
		public void Destroy()
		{
			loaded = false;
			AdLoaded = AdOpened = AdClosing = AdClosed = AdLeftApplication = null;
			AdFailedToLoad = null;
		}
	}

	public class InterstitialAd : BannerView
	{
		public InterstitialAd(string adUnitId) : base(adUnitId) { }
		public bool IsLoaded() { return loaded; }
	}
}
