using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// Adds nothing to PurchaseData; Start and Update here do nothing.
/// </summary>
public class GamePurchaseData : PurchaseData {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
