// Stand-in for the Heyzap ads SDK: no ad network here, a shown interstitial prints a line once the
// SDK has been started.

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	internal static string publisher;

	public static void start(string publisherId, int flags) { publisher = publisherId; }
}

public static class HZInterstitialAd
{
	public static void show(string tag)
	{
		if (HeyzapAds.publisher != null) UnityEngine.Debug.Log("Heyzap interstitial shown: " + tag);
	}
}
