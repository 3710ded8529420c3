using UnityEngine;
using System.Collections;

/// <summary>
/// Controls the purchase frame.
/// </summary>
public class PurchaseFrameController : MonoBehaviour, IToggledGui
{
	#region singleton
	private static PurchaseFrameController s_Instance = null;
	
	public static PurchaseFrameController instance {
		get {
			if(s_Instance == null) {
				PurchaseFrameController found = (PurchaseFrameController) FindObjectOfType(typeof(PurchaseFrameController));
				if(found != null) {
					found.Awake();
				}
				s_Instance = found;
				if (s_Instance == null && Application.isEditor) {
					Debug.LogError("Could not locate a PurchaseFrameController object. You have to have exactly one PurchaseFrameController in the scene.");
				}
			}
				
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Exists this instance. To be used when there is a chance the instance throw an error when 
	/// executing while quitting for example
	/// </summary>
	public static bool Exists()
	{
		if (s_Instance == null)
		{
			PurchaseFrameController found = (PurchaseFrameController) FindObjectOfType(typeof(PurchaseFrameController));
			if(found != null) {
				found.Awake();
			}
			s_Instance = found;
		}
		return s_Instance != null;
	}
	
	public void OnDestroy()
	{
		s_Instance = null;
	}
	
#endregion

#region attributes
	public UIButton	buyFullButton;
	public UIButton	restoreButton;
	public UIButton	okButton;
	
	IToggledGui callingGui;
	
	bool initialized = false;
	
	GuiHideController hideCtrl;
#endregion
	
	// Called by Unity on start up to initialise the script
	protected bool m_started = false;
	protected bool m_awake = false;
#region unity function
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Checks to see if awake has been called before.
		if (m_awake)
		{
			return;
		}
		m_awake = true;
		
		// Check for existing instances
		if (s_Instance != null) {
			Debug.LogError("You can only have one instance of this singleton object in existence.");
		}
		else {
			// Set our global pointer to ourselves	
			s_Instance = this;
		}
		
		hideCtrl = GetComponent<GuiHideController>();
		
		// The panel starts hidden, the same as the options panel.
		hideCtrl.hideAtStart = true;
		
		AudioSource sfxButtonClick = SoundManager.instance.GetSfxSource("ButtonSFX_Sound");
		AudioSource sfxButtonQuit = SoundManager.instance.GetSfxSource("ButtonQuitSFX_Sound");
		buyFullButton.soundOnClick = sfxButtonClick;
		if (restoreButton != null) {
			restoreButton.soundOnClick = sfxButtonClick;
			}
		okButton.soundOnClick = sfxButtonQuit;
		// A full game already bought disables Buy at start-up; SetEnable and RefreshButtons keep
		// it disabled.
		if (ApplicationManager.instance.isFullGameBought) {
			buyFullButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// Checks to see if start has been called before.
		if (m_started)
		{
			return;
		}
		m_started = true;
		
		// Renaming happens in Start, after GuiHideController has registered under the name the
		// object had in Awake, so HideGui lookups must use the old name.
		this.name = GetType().ToString();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if (!initialized) {
			initialized = true;
		}
	}
#endregion
	
	#region public function
	/// <summary>
	/// Shows the purchase frame. It is called from the previuos frame
	/// when clicking on the Button "PURCHASE", and it recieves a reference of
	/// this frame to reactivate it after closing the option menu
	/// </summary>
	/// <param name='previousGui'>
	/// Previous gui.
	/// </param>
	public void Show(IToggledGui previousGui) {
		callingGui = previousGui;
		callingGui.SetEnable(false);
		SetVisible(true);
	}
	
	/// <summary>
	/// Hides this instance. This is called when the OK button is pressed
	/// and will call the gui that has called the option gui, as well as Hide it
	/// </summary>
	public void Hide() {
		callingGui.SetEnable(true);
		callingGui = null;
		SetVisible(false);
	}
	
	/// <summary>
	/// Sets the visible state of purchase frame immediately to 
	/// one corresponding the value given
	/// </summary>
	public void SetVisible(bool state) {
		hideCtrl.HideImmediately(!state);
	}
	
	/// <summary>
	/// Gets the visible state of the purchase frame immediately.
	/// </summary>
	/// <returns>
	/// true is visible
	/// </returns>
	public bool IsVisible() {
		// Hide is true when hidden, so the value is inverted.
		return !hideCtrl.Hide;
	}
	
	/// <summary>
	/// Sets the enable state. This important method when a gui uses
	/// a frame to show informations. When the frame is shown, this
	/// method is called so the elements of the gui cannot be controlled
	/// It will then be enabled by the frame upon closing of the frame.
	/// </summary>
	/// <param name='state'>
	/// State is enable.
	/// </param>
	public void SetEnable(bool state) {
		// Enabling the panel never turns Buy back on once the full game is owned.
		if (ApplicationManager.instance.isFullGameBought) {
				buyFullButton.controlIsEnabled = false;
			}
		else {
			buyFullButton.controlIsEnabled = state;
		}
		if (restoreButton != null) {
			restoreButton.controlIsEnabled = state;
		}
		okButton.controlIsEnabled = state;
	}
#endregion
	
#region UI callback
	/// <summary>
	/// The callback when BUYFULL button is pressed.
	/// </summary>
	public void OnBuyFullButton() {
		StartCoroutine(CoroutineBuyFull());
	}
	IEnumerator CoroutineBuyFull() {
		// The frame is shown on the next frame so the current click is finished first, the same as
		// OK.
		yield return 0;
		BuyFullFrameController.instance.Show(this);
	}
	
	/// <summary>
	/// The callback when RESTORE button is pressed.
	/// </summary>
	public void OnRestoreButton() {
		StartCoroutine(CoroutineRestore());
	}
	IEnumerator CoroutineRestore() {
		yield return 0;
		// The wait panel takes this frame as its caller before the restore request starts.
		PleaseWaitPurchase.instance.Show(this);
		PurchaseManager.instance.RestorePurchases();
	}

	/// <summary>
	/// The callback when OK button is pressed.
	/// </summary>
	public void OnOkButton() {
		StartCoroutine(CoroutineOk());
	}
	IEnumerator CoroutineOk() {
		yield return 0;
		Hide();
	}
	
	#endregion
	
	public void RefreshButtons() {
		if (ApplicationManager.instance.isFullGameBought) {
			buyFullButton.controlIsEnabled = false;
		}
	}
}
