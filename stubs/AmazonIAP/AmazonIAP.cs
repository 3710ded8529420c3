// Stand-in for the app store's in-app purchase plug-in. Requests are answered the next frame
// through the AmazonIAPManager component's events. It answers unpaid: every purchase fails, unless
// a test's own call sets paysForPurchases.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AmazonIAP
{
	/// <summary>
	/// Only a test sets this; the start never does.
	/// </summary>
	internal static bool paysForPurchases;

	public static void initiateItemDataRequest(string[] skus)
	{
		AmazonIAPManager.Answer(() => AmazonIAPManager.RaiseItemData(skus));
	}

	public static void initiatePurchaseRequest(string sku)
	{
		if (paysForPurchases)
		{
			AmazonIAPManager.Answer(() => AmazonIAPManager.RaisePurchaseSucceeded(sku));
		}
		else
		{
			AmazonIAPManager.Answer(() => AmazonIAPManager.RaisePurchaseFailed("not paid"));
		}
	}
}

public class AmazonIAPManager : MonoBehaviour
{
	public static event Action<List<string>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;

	static readonly List<Action> answers = new List<Action>();
	static float askedAt;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	internal static void Answer(Action answer)
	{
		answers.Add(answer);
		askedAt = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (answers.Count > 0 && Time.realtimeSinceStartup > askedAt)
		{
			Action[] due = answers.ToArray();
			answers.Clear();
			foreach (Action answer in due)
			{
				answer();
			}
		}
	}

	internal static void RaiseItemData(string[] skus)
	{
		Debug.Log("store item data: " + skus.Length + " item(s)");
		if (itemDataRequestFinishedEvent != null)
		{
			itemDataRequestFinishedEvent(new List<string>(skus));
		}
	}

	internal static void RaisePurchaseSucceeded(string sku)
	{
		Debug.Log("store purchase succeeded");
		if (purchaseSuccessfulEvent != null)
		{
			purchaseSuccessfulEvent(sku);
		}
	}

	internal static void RaisePurchaseFailed(string reason)
	{
		Debug.Log("store purchase failed: " + reason);
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent(reason);
		}
	}
}
