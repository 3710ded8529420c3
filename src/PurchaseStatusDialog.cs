/*
 * Shows the result of a purchase or restore as two text lines, the mode above the outcome; for
 * example, PURCHASE then IS SUCCESSFUL!. PurchaseManager fills both properties and calls Show with
 * the GUI that was waiting, which stays disabled until the OK button closes the dialog. Like the
 * other singletons here, it must exist once in the scene with a GuiHideController on the same
 * GameObject. Where closing leads depends on which scene is loaded.
 */
using UnityEngine;
using System.Collections;

public class PurchaseStatusDialog : MonoBehaviour, IToggledGui
{
	public SpriteText purchaseStatusText;
	public SpriteText purchaseStatusText2;
	
	// Private Fields
	private const string purchaseString = "PURCHASE";
	private const string restoreString = "RESTORE";
	private const string successfulString = "IS SUCCESSFUL!";
	private const string failedString = "FAILED!";
	private const string canceledString = "IS CANCELLED!";
	
	public IToggledGui callingGui;
	
	// Private Fields
	private PurchaseManager.ePurchaseMode purchaseMode;
	private PurchaseManager.ePurchaseState purchaseState = PurchaseManager.ePurchaseState.FAILED;
	
	// Accessor Methods
	public PurchaseManager.ePurchaseMode PurchaseMode
	{
		get { return purchaseMode; }
		set 
		{ 
			purchaseMode = value;
			// Writes the first line immediately, so the mode must be set before Show for the text
			// to match.
			switch(purchaseMode)
			{
			case PurchaseManager.ePurchaseMode.PURCHASE:
				purchaseStatusText.Text = purchaseString;
				break;
			case PurchaseManager.ePurchaseMode.RESTORE:
				purchaseStatusText.Text = restoreString;
				break;
			}
		}
	}
	
	// Accessor Methods
	public PurchaseManager.ePurchaseState PurchaseState
	{
		get { return purchaseState; }
		set 
		{ 
			purchaseState = value;
			// Each outcome selects the second line's text; PurchaseManager assigns this just
			// before calling Show.
			switch(purchaseState)
			{
			case PurchaseManager.ePurchaseState.SUCCESSFUL:
				purchaseStatusText2.Text = successfulString;
				break;
			case PurchaseManager.ePurchaseState.FAILED:
				purchaseStatusText2.Text = failedString;
				break;
			case PurchaseManager.ePurchaseState.CANCELLED:
				purchaseStatusText2.Text = canceledString;
				break;
			}
		}
	}
	
	private GuiHideController hideCtrl;

	// Singleton instance
	private static PurchaseStatusDialog s_Instance	= null;
	
	// This defines a static instance property that attempts to find the manager object in the scene and
	// returns it to the caller.
	public static PurchaseStatusDialog instance
	{
        get
		{
            if (s_Instance == null) 
			{
                // Running Awake here registers the object and hides it at start even when it is
                // found before Unity has called Awake; m_awake makes the later call do nothing.
                PurchaseStatusDialog found = FindObjectOfType(typeof(PurchaseStatusDialog)) as PurchaseStatusDialog;
				
				if (found != null)
				{
					found.Awake();
				}
				s_Instance = found;
				
                if (s_Instance == null && Application.isEditor) 
				{
                    Debug.LogError("Could not locate a PurchaseStatusDialog object. You have to have exactly one PurchaseStatusDialog in the scene.");
                }
            }
            return s_Instance;
        }
	}
	
	public static bool Exists()
	{
		if (s_Instance == null) 
		{
			PurchaseStatusDialog found = FindObjectOfType(typeof(PurchaseStatusDialog)) as PurchaseStatusDialog;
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
		// Dropping the static reference makes Exists and instance search the scene again.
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
		// Keeps the dialog hidden until Show is called.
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
	
	private bool initialized = false;
	
	// Update is called once per frame
	void Update() 
	{
		if (!initialized)
		{
			initialized = true;
		}
		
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
		// The calling GUI stays disabled until Hide re-enables it, which makes the dialog modal
		// over it.
		callingGui.SetEnable(false);
		SetVisible(true);
	}
	
	public void Hide()
	{
		// In the main menu, closing returns control to the caller. In the customization scene, a
		// successful purchase goes straight into play without re-enabling the caller, while any
		// other outcome closes the dialog as in the main menu. In any other scene Hide does
		// nothing.
		if ( Application.loadedLevelName == ApplicationManager.instance.GetMainMenuName() )
		{
			callingGui.SetEnable(true);
			callingGui = null;
			SetVisible(false);
		}
		else if (Application.loadedLevelName == "customization")
		{
			if (purchaseState == PurchaseManager.ePurchaseState.SUCCESSFUL)
			{
				PlayGame();
			}
			else 
			{
				callingGui.SetEnable(true);
				callingGui = null;
				SetVisible(false);				
			}
		}
	}
	
	public void OnOkButton()
	{
		StartCoroutine( CoroutineOk() );
	}
	
	private IEnumerator CoroutineOk()
	{
		// Waiting one frame makes Hide, and any scene load it starts, run after the current
		// frame's button handling instead of inside it.
		yield return 0;
		Hide();
	}
	
	private void PlayGame()
	{
		// First-time players get the tutorial scene; everyone else goes to mainGame.
		if (ApplicationManager.instance.isFirstTime)
		{
			Application.LoadLevel( "tutorial" );
		}
		else
		{
			Application.LoadLevel( "mainGame" );
		}		
	}
}
