// Stand-in for the banner ad plug-ins: each call prints an "ad ..." line instead of showing an ad.
using UnityEngine;

public enum AdMobAndroidAd
{
	IAB_BANNER,
	IAB_MRECT
}

public enum AdMobAdPlacement
{
	TopLeft = 0,
	TopCenter = 1,
	TopRight = 2,
	Centered = 3,
	BottomLeft = 4,
	BottomCenter = 5,
	BottomRight = 6
}

public static class AdMobAndroid
{
	public static void init(string publisherId)
	{
		Debug.Log("ad admob started");
	}

	public static void createBanner(AdMobAndroidAd adSize, AdMobAdPlacement placement)
	{
		Debug.Log("ad admob banner " + adSize + " at " + placement);
	}

	public static void hideBanner(bool shouldHide)
	{
		Debug.Log("ad admob banner " + (shouldHide ? "hidden" : "shown"));
	}
}

public static class MobclixAndroid
{
	public static void requestFullScreenAd()
	{
		Debug.Log("ad mobclix requested");
	}

	/// <summary>
	/// No ad is ever loaded here.
	/// </summary>
	public static bool isFullScreenAdReady()
	{
		return false;
	}

	public static void displayFullScreenAd()
	{
		Debug.Log("ad mobclix shown");
	}
}
