using UnityEngine;

/// <summary>
/// Hands the close of a full-screen ad on to MainGameGUI.OnAdFinished, which then retries or moves
/// on as the player asked before the ad.
/// </summary>
public class FlurryEventListener : MonoBehaviour
{
	public FlurryEventListener()
	{
	}
	
	void Awake()
	{
		FlurryAndroidManager.adClosedEvent += OnAdClosed;
	}
	
	void OnDestroy()
	{
		FlurryAndroidManager.adClosedEvent -= OnAdClosed;
	}
	
	void OnAdClosed(string adSpace)
	{
		if (MainGameGUI.Exists())
		{
			MainGameGUI.instance.OnAdFinished();
		}
	}
}
