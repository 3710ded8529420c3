/*
 * Runs the store purchase flow as a persistent singleton, on top of PurchaseData and the Amazon
 * IAP plugin. Awake finds and loads the scene's PurchaseData. Start spawns the IAP manager and
 * listener prefabs and asks the store for item data on every product ID. Buy and RestorePurchases
 * switch the dialogs into the right mode and set IsInPurchase; setting it back to false, with the
 * outcome stored in PurchaseState, swaps the please-wait panel for the status dialog. Purchase
 * results reach PurchaseData through UpdateData.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour 
{
	public enum ePurchaseState
	{
		SUCCESSFUL = 0,
		FAILED,
		CANCELLED
	}
	
	public enum ePurchaseMode
	{
		PURCHASE = 0,
		RESTORE
	}
	
	public enum eDataUpdateStatus {
		NONE = 0,
		BOUGHT,
		UNBOUGHT
	};
	
	private PurchaseData purchaseData;
	
	public IToggledGui toggledGui;

	// Accessor Methods
	protected ePurchaseMode purchaseMode;
	public ePurchaseMode PurchaseMode
	{
		get { return purchaseMode; }
		set { purchaseMode = value; }
	}
	
	/// <summary>
	/// Starts as FAILED, so an outcome that is never set is reported as a failure.
	/// </summary>
	protected ePurchaseState purchaseState = ePurchaseState.FAILED;
	public ePurchaseState PurchaseState
	{
		get { return purchaseState; }
		set { purchaseState = value; }
	}
	
	protected bool isInPurchase = false;
	public bool IsInPurchase
	{
		get { return isInPurchase; }
		set { 
			// Only the change from true to false acts. The stored outcome is pushed into the
			// status dialog, which sets its text; the please-wait panel hides; and the dialog
			// opens over the GUI that had opened the please-wait panel. Nothing happens if either
			// dialog is missing from the scene.
			if (isInPurchase && !value)
			{
				if (PurchaseStatusDialog.Exists() && PleaseWaitPurchase.Exists())
				{
					PurchaseStatusDialog.instance.PurchaseState = PurchaseState;
					PleaseWaitPurchase.instance.Hide();
					PurchaseStatusDialog.instance.Show(PleaseWaitPurchase.instance.callingGui);
				}
			}
			isInPurchase = value; 
		}
	}
	
	public PurchaseData GetPurchaseData()
	{
		return purchaseData;
	}
	
	// Singleton instance
	private static PurchaseManager s_Instance	= null;
	
	// This defines a static instance property that attempts to find the manager object in the scene and
	// returns it to the caller.
	public static PurchaseManager instance
	{
        get
		{
            if (s_Instance == null) 
			{
                // Awake is called on the found object right away, so it registers itself and loads
                // purchase data even if Unity has not run Awake yet; m_awake stops a second run.
                PurchaseManager found = FindObjectOfType(typeof(PurchaseManager)) as PurchaseManager;
				
				if (found != null)
				{
					found.Awake();
				}
				s_Instance = found;
				
                // Object not found, make one for debugging purposes.
                if (s_Instance == null && Application.isEditor) 
				{
                    Debug.LogError("Could not locate a PluginManager object. The PluginManager object is always created in the Loader component in the Loader scene. Creating a PluginManager for debugging in Editor!");
					GameObject purchaseMgrGo = (GameObject)Instantiate(Resources.Load("Global/PurchaseManager"));
					s_Instance = purchaseMgrGo.GetComponent<PurchaseManager>();
                }
            }
            return s_Instance;
        }
	}
	
	public static bool Exists()
	{
		if (s_Instance == null) 
		{
			PurchaseManager found = FindObjectOfType(typeof(PurchaseManager)) as PurchaseManager;
			if (found != null)
			{
				found.Awake();
			}
			s_Instance = found;
		}
		return s_Instance != null;
	}
	
	// This function is called when the MonoBehaviour will be destroyed
	public void OnDestroy()
	{
		s_Instance = null;
	}
	
	protected bool m_awake = false;
	
	// This function is called when the script instance is being loaded. Awake is always called before any Start functions.
	private void Awake()
	{
		if (m_awake)
		{
			return;
		}
		m_awake = true;
		
		if (s_Instance != null)
		{
			Debug.LogError("You can only have one instance of this singleton object in existence.");
			// A duplicate removes just this component and skips the data load and
			// DontDestroyOnLoad.
			Destroy(this);
			return;
		}
		else
		{
			s_Instance = this;
		}
		
		// Load purchase data
		purchaseData = (PurchaseData)FindObjectOfType(typeof(PurchaseData));
		// purchaseData comes from FindObjectOfType above, so a PurchaseData must already be in the
		// scene; the load is skipped when PluginManager or an earlier call has already done it.
		if (!purchaseData.IsDataLoaded)
		{
			purchaseData.Load();
		}		

		name = this.GetType().ToString();
		
		// If we use scene(s), we don't need this.
		DontDestroyOnLoad(this);
	}
	
	protected bool m_started = false;
	
	// Start is called just before any of the Update methods is called the first time.
	private void Start() 
	{
		if (m_started)
		{
			return;
		}
		m_started = true;

		// The manager and listener prefabs are created before the item data request below.
		Instantiate( Resources.Load("InAppPurchase/AmazonIAPManager") );
		Instantiate( Resources.Load("InAppPurchase/AmazonIAPEventListener") );
		
		AmazonInitiate();
	}
	
	public void RequestProductData()
	{
	}
	
	public void AmazonInitiate()
	{
		// Sends every configured product ID, not just the current one.
		AmazonIAP.initiateItemDataRequest( purchaseData.purchaseIDs.ToArray() );
	}
	
	// Update is called once per frame
	void Update() 
	{
	}
	
	public void Buy(int idx)
	{
		purchaseData.CurrentPurchaseIndex = idx;
		// Item data is requested again for all products; the purchase request itself is sent by
		// AmazonBuyAfterInitiate.
		AmazonInitiate();
		Debug.Log("Buy index = " + purchaseData.CurrentPurchaseIndex + " named = " + GetCurrentPurchaseIDString());
		// Both dialogs switch to PURCHASE mode, but only when the status dialog exists.
		if (PurchaseStatusDialog.Exists())
		{
			PurchaseStatusDialog.instance.PurchaseMode = ePurchaseMode.PURCHASE;
			PleaseWaitPurchase.instance.PurchaseMode = ePurchaseMode.PURCHASE;
		}
		// Setting true has no side effect; the dialog switch happens when it is set back to false.
		IsInPurchase = true;
	}
	
	public void AmazonBuyAfterInitiate()
	{
		// Buys the product at CurrentPurchaseIndex, so Buy must have set the index first.
		AmazonIAP.initiatePurchaseRequest( GetCurrentPurchaseIDString() );	
	}
	
	public void RestorePurchases()
	{
		// Only the status dialog's mode is set, and no store request is made here.
		if (PurchaseStatusDialog.Exists())
		{
			PurchaseStatusDialog.instance.PurchaseMode = ePurchaseMode.RESTORE;
		}
		IsInPurchase = true;
	}
	
	public string GetCurrentPurchaseIDString()
	{
		// Indexes the list directly, so an index outside purchaseIDs throws.
		return purchaseData.GetPurchaseString(purchaseData.CurrentPurchaseIndex);
	}
	
	public void UpdateData(string identifier, eDataUpdateStatus status)
	{
		purchaseData.UpdateData(identifier, status);
	}
}
