using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands the store's answers to PurchaseManager: item data that arrives while a purchase is under
/// way starts the purchase request, and its success or failure ends the purchase, which shows the
/// status dialog.
/// </summary>
public class AmazonIAPEventListener : MonoBehaviour
{
	void Awake()
	{
		// Lives as long as the PurchaseManager that instantiated it.
		DontDestroyOnLoad(gameObject);
		
		AmazonIAPManager.itemDataRequestFinishedEvent += OnItemDataRequestFinished;
		AmazonIAPManager.purchaseSuccessfulEvent += OnPurchaseSuccessful;
		AmazonIAPManager.purchaseFailedEvent += OnPurchaseFailed;
	}
	
	void OnDestroy()
	{
		AmazonIAPManager.itemDataRequestFinishedEvent -= OnItemDataRequestFinished;
		AmazonIAPManager.purchaseSuccessfulEvent -= OnPurchaseSuccessful;
		AmazonIAPManager.purchaseFailedEvent -= OnPurchaseFailed;
	}
	
	void OnItemDataRequestFinished(List<string> skus)
	{
		if (PurchaseManager.Exists() && PurchaseManager.instance.IsInPurchase)
		{
			PurchaseManager.instance.AmazonBuyAfterInitiate();
		}
	}
	
	void OnPurchaseSuccessful(string sku)
	{
		PurchaseManager.instance.UpdateData(sku, PurchaseManager.eDataUpdateStatus.BOUGHT);
		
		// Owned as PluginManager.Start reads it from the purchase data.
		PurchaseData purchaseData = PurchaseManager.instance.GetPurchaseData();
		ApplicationManager.instance.isFullGameBought = purchaseData.purchaseStatuses[purchaseData.GetPurchaseIndex(sku)];
		PluginManager.instance.isAdActive = !purchaseData.IsAdRemoved;
		
		PurchaseManager.instance.PurchaseState = PurchaseManager.ePurchaseState.SUCCESSFUL;
		PurchaseManager.instance.IsInPurchase = false;
	}
	
	void OnPurchaseFailed(string reason)
	{
		PurchaseManager.instance.PurchaseState = PurchaseManager.ePurchaseState.FAILED;
		PurchaseManager.instance.IsInPurchase = false;
	}
}
