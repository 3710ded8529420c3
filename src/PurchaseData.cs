/*
 * Keeps the in-app purchase state: a public list of product IDs, a bool array of bought flags
 * indexed in step with it, and whether ads were removed. Load reads the flags from PlayerPrefs
 * once. Save writes them back, but only after a Load. UpdateData sets one product's flag by ID and
 * saves at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseData : MonoBehaviour 
{
	public List<string> purchaseIDs = new List<string>();
	public bool[] purchaseStatuses;
	private bool isDataLoaded = false;
	// to make sure that ads are removed
	private bool isAdRemoved = false;
	
	private int currentPurchaseIndex = 0;
	
	public bool IsDataLoaded {
		get {
			return isDataLoaded;
		}
		set {
			isDataLoaded = value;
		}
	}
	
	public bool IsAdRemoved {
		get {
			return isAdRemoved;
		}
		set {
			isAdRemoved = value;
		}
	}
	
	public int CurrentPurchaseIndex {
		get {
			return currentPurchaseIndex;
		}
		set {
			currentPurchaseIndex = value;
		}
	}
	
	// Use this for initialization
	void Awake() 
	{
	}
	
	// Use this for initialization
	void Start() 
	{
	}
	
	// Update is called once per frame
	void Update() 
	{
	}
	
	public void Save()
	{
		// The guard means the defaults held before Load can never overwrite stored values.
		if (isDataLoaded)
		{
			PlayerPrefsX.SetBoolArray("purchaseStatuses", purchaseStatuses);
			PlayerPrefsX.SetBool("isAdRemoved", isAdRemoved);
			PlayerPrefs.Save();
		}
	}
	
	public void Load()
	{
		if (!isDataLoaded)
		{
			// purchaseIDs.Count is passed so the flags can line up index by index with
			// purchaseIDs.
			purchaseStatuses = PlayerPrefsX.GetBoolArray("purchaseStatuses", false, purchaseIDs.Count);
			isAdRemoved = PlayerPrefsX.GetBool("isAdRemoved", false);
			isDataLoaded = true;
		}
	}
	
	public string GetPurchaseString(int index)
	{
		return purchaseIDs[index];
	}
	
	/// <summary>
	/// Trims both sides before comparing, so an ID with stray spaces still matches; returns the
	/// first match or -1.
	/// </summary>
	public int GetPurchaseIndex(string identifier)
	{
		int i = 0;
		foreach(string str in purchaseIDs)
		{
			if ( identifier.Trim() == str.Trim() )
			{
				return i;
			}
			i++;
		}
		return -1;
	}
	
	public void UpdateData(string identifier, PurchaseManager.eDataUpdateStatus status)
	{
		if (isDataLoaded)
		{
			int index = GetPurchaseIndex(identifier);
			if (index < 0)
			{
				Debug.LogError("Cannot find index in the purchaseIDs!");
				return;
			}

			bool isOn = false;
			// BOUGHT sets the flag; NONE and UNBOUGHT both clear it.
			if (status == PurchaseManager.eDataUpdateStatus.BOUGHT)
			{
				isOn = true;
			}
			
			purchaseStatuses[index] = isOn;
			
			Debug.Log("UpdateData name = " + identifier + ", index = " + index + ", bought status = " + isOn);
			
			// if we can find anything, it means the ad has been removed
			isAdRemoved = true;
			
			Save();
		}
	}
}
