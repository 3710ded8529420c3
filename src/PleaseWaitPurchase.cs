/*
 * Shows a waiting message while a store purchase or restore is running, and adds up to three
 * trailing dots, one more each second, while it is visible. The scene must hold exactly one
 * instance, reached through the lazy instance property. Its GameObject must carry a
 * GuiHideController, which does the actual showing and hiding. PurchaseManager sets PurchaseMode
 * to choose the message and later hides this panel, handing callingGui on to the status dialog.
 * Show disables the calling GUI, and Hide leaves re-enabling it to whoever is shown next.
 */
using UnityEngine;

public class PleaseWaitPurchase : MonoBehaviour 
{
	public SpriteText pleaseWaitText;
	
	// Private Fields
	private const string purchaseString = "Please wait";
	private const string restoreString = "Please wait";
	/// <summary>
	/// Stays empty until PurchaseMode is assigned, so before that the panel shows only dots.
	/// </summary>
	private string pleaseWaitString = string.Empty;
	private int dotNumber = 0;
	private float dotTime = 0;
	
	// Private Fields
	private PurchaseManager.ePurchaseMode purchaseMode;
	
	// Accessor Methods
	public PurchaseManager.ePurchaseMode PurchaseMode
	{
		get { return purchaseMode; }
		set 
		{ 
			purchaseMode = value;
			switch(purchaseMode)
			{
			case PurchaseManager.ePurchaseMode.PURCHASE:
				pleaseWaitString = purchaseString;
				break;
			case PurchaseManager.ePurchaseMode.RESTORE:
				pleaseWaitString = restoreString;
				break;
			}
		}
	}
	
	// Singleton instance
	private static PleaseWaitPurchase s_Instance	= null;

	private GuiHideController hideCtrl;
	
	public IToggledGui callingGui;
	
	// This defines a static instance property that attempts to find the manager object in the scene and
	// returns it to the caller.
	public static PleaseWaitPurchase instance
	{
        get
		{
            if (s_Instance == null) 
			{
                // Awake is called directly, so the found object registers itself and fetches its
                // hide controller even if Unity has not run its Awake yet; the m_awake guard turns
                // Unity's later call into a no-op.
                PleaseWaitPurchase found = FindObjectOfType(typeof(PleaseWaitPurchase)) as PleaseWaitPurchase;
				
				if (found != null)
				{
					found.Awake();
				}
				s_Instance = found;
				
                if (s_Instance == null && Application.isEditor) 
				{
                    Debug.LogError("Could not locate a PleaseWaitPurchase object. You have to have exactly one PleaseWaitPurchase in the scene.");
                }
            }
            return s_Instance;
        }
	}
	
	public static bool Exists()
	{
		if (s_Instance == null) 
		{
			PleaseWaitPurchase found = FindObjectOfType(typeof(PleaseWaitPurchase)) as PleaseWaitPurchase;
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
		// Clearing the static reference makes the next instance access search the scene again
		// instead of returning a destroyed object.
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
		}
		else
		{
			s_Instance = this;
		}
		
		// make reference here
		hideCtrl = gameObject.GetComponent<GuiHideController>();
		// Makes the panel start hidden until Show is called.
		hideCtrl.hideAtStart = true;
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
	}
	
	public void SetVisible(bool state)
	{
		hideCtrl.HideImmediately( !state );
	}
	
	public bool IsVisible()
	{
		return !hideCtrl.Hide;
	}
	
	public void SetEnable(bool state)
	{
	}
	
	public void Show(IToggledGui previousGui)
	{
		callingGui = previousGui;
		callingGui.SetEnable(false);
		SetVisible(true);
	}
	
	public void Hide()
	{
		SetVisible(false);
	}
	
	private bool initialized = false;
	
	// Update is called once per frame
	private void Update() 
	{
		if (!initialized)
		{
			initialized = true;
		}

		if (IsVisible())
		{
			dotTime += Time.deltaTime;
			// Advances at most one dot per frame. For example, dotTime 0.95 plus a 0.1 s frame
			// gives 1.05, which drops to 0.05, and dotNumber goes from 3 to 4 and wraps to 0, so
			// the text cycles through 0, 1, 2 and 3 dots.
			if (dotTime > 1f)
			{
				dotTime--;
				dotNumber++;
				if (dotNumber > 3)
				{
					dotNumber = 0;
				}
			}
			string dots = string.Empty;
			for (int i = 0; i < dotNumber; i++)
			{
				dots += " .";
			}
			pleaseWaitText.Text = pleaseWaitString + dots;
		}
	}
}
