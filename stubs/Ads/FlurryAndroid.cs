// Stand-in for the analytics and full-screen ad plug-in: it prints "ad ..." lines instead of
// showing ads, and its manager component raises the ad-closed event the frame after an ad is
// displayed.
using System;
using UnityEngine;

public enum FlurryAdSize
{
	BANNER_BOTTOM = 0,
	BANNER_TOP = 1,
	FULLSCREEN = 2
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool enableAds, bool enableTestAds)
	{
		Debug.Log("ad flurry session started, ads " + (enableAds ? "on" : "off"));
	}

	public static void onEndSession()
	{
		Debug.Log("ad flurry session ended");
	}

	public static void fetchAdsForSpace(string adSpace, FlurryAdSize adSize)
	{
		Debug.Log("ad flurry fetched " + adSize);
	}

	public static void displayAd(string adSpace, FlurryAdSize adSize, long timeout)
	{
		Debug.Log("ad flurry shows " + adSize);
		FlurryAndroidManager manager = (FlurryAndroidManager)UnityEngine.Object.FindObjectOfType(typeof(FlurryAndroidManager));
		if (manager != null)
		{
			manager.shownSpace = adSpace;
			manager.shownAt = Time.realtimeSinceStartup;
		}
	}
}

public class FlurryAndroidManager : MonoBehaviour
{
	public static event Action<string> adClosedEvent;

	internal string shownSpace;
	internal float shownAt;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (shownSpace != null && Time.realtimeSinceStartup > shownAt)
		{
			string space = shownSpace;
			shownSpace = null;
			Debug.Log("ad flurry closed");
			if (adClosedEvent != null)
			{
				adClosedEvent(space);
			}
		}
	}
}
