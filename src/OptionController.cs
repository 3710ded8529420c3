using UnityEngine;
using System.Collections;

/// <summary>
/// Controls the options frame.
/// </summary>
public class OptionController : MonoBehaviour {
	
#region singleton
	private static OptionController s_Instance = null;
	
	public static OptionController instance {
		get {
			if(s_Instance == null) {
				OptionController found = (OptionController) FindObjectOfType(typeof(OptionController));
				if(found != null) {
					found.Awake();
				}
				s_Instance = found;
				if (s_Instance == null && Application.isEditor) {
					Debug.LogError("Could not locate a OptionController object. You have to have exactly one OptionController in the scene.");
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
			OptionController found = (OptionController) FindObjectOfType(typeof(OptionController));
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
	public UISlider musicVolSlider;
	public UISlider sfxVolSlider;
	public UISlider buttonSizeSlider;
	public UISlider tiltSensitivitySlider;
	public UIStateToggleBtn muteButton;
	
	GuiHideController hideCtrl;
	
	Options options;
	IToggledGui callingGui;
	
	bool initialized = false;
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
		
		options = ApplicationManager.instance.GetOptions();
		
		// The panel starts hidden; GuiHideController hides it on its first Update.
		hideCtrl.hideAtStart = true;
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
		
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		// Delegates are attached on the first Update, not in Awake, so the slider and button
		// objects exist by then. LoadAll runs before initialized is set, so the button-size
		// preview below does not run for the load.
		if (!initialized) {
			musicVolSlider.AddValueChangedDelegate(OnMusicValueChanged);
		    sfxVolSlider.AddValueChangedDelegate(OnSfxValueChanged);
			muteButton.AddValueChangedDelegate(OnMuteValueChanged);
			buttonSizeSlider.AddValueChangedDelegate(OnButtonSizeValueChanged);
			tiltSensitivitySlider.AddValueChangedDelegate(OnSensitivityValueChanged);
			LoadAll();
			initialized = true;
		}
	}
#endregion
	
	#region public function
	/// <summary>
	/// Shows the option frame. It is called from the previuos frame
	/// when clicking on the Button "OPTION", and it recieves a reference of
	/// this frame to reactivate it after closing the option menu
	/// </summary>
	/// <param name='previousGui'>
	/// Previous gui.
	/// </param>
	public void Show(IToggledGui previousGui) {
		callingGui = previousGui;
		// callingGui must not be null; Hide relies on it and sets it back to null, so calling Hide
		// twice without Show throws.
		callingGui.SetEnable(false);
		hideCtrl.HideImmediately(false);
		
		//Update ui based on saved value
		LoadAll();
	}
	
	/// <summary>
	/// Hides this instance. This is called when the OK button is pressed
	/// and will call the gui that has called the option gui, as well as Hide it
	/// </summary>
	public void Hide() {
		callingGui.SetEnable(true);
		callingGui = null;
		hideCtrl.HideImmediately(true);
	}
	
	#endregion
	
	
	#region ui callback
	/// <summary>
	/// Delegate for the OK Button. Waits on the next frame, so all the
	/// "ValueChanged" delegate will be called before closing the option gui
	/// </summary>
	public void OnOkButton() {	
		StartCoroutine(CoroutineOk());
	}
	/// <summary>
	/// Coroutine called to call next frame Hide method
	/// </summary>
	IEnumerator CoroutineOk() {
		// Waiting one frame lets the ValueChanged delegates from the same touch run before the
		// panel closes.
		yield return 0;
		Hide();
	}
	#endregion
	
	/// <summary>
	/// Applies the saved settings and set the gui to the corresponding
	/// state. Theoritically the callback does also the job to this, except
	/// showing the state.
	/// </summary>
	public void LoadAll() {
		musicVolSlider.Value = options.MusicVolume;
		sfxVolSlider.Value = options.SfxVolume;
		// The mute toggle uses state 1 for muted and 0 for not muted, which matches the "Inactive"
		// check in OnMuteValueChanged.
		int stateIdx = options.Mute?1:0;
		muteButton.SetState(stateIdx);
		buttonSizeSlider.Value = options.ButtonSize;
		tiltSensitivitySlider.Value = options.TiltSensitivity;
		
		GamePlayButtonsController.instance.Resize(options.ButtonSize);
	}
	
#region UI callback
	/// <summary>
	/// The callback when a value is selected for music slider.
	/// </summary>
	void OnMusicValueChanged(IUIObject obj) {
		options.MusicVolume = musicVolSlider.Value;
		options.SaveMusicVolume();
		SoundManager.instance.ImplementMusicVol();
	}
	
	/// <summary>
	/// The callback when a value is selected for sound slider.
	/// </summary>
	void OnSfxValueChanged(IUIObject obj) {
		options.SfxVolume = sfxVolSlider.Value;
		options.SaveSfxVolume();
		SoundManager.instance.ImplementSfxVol();
	}
	
	/// <summary>
	/// The callback when a value is selected for the button size slider.
	/// </summary>
	void OnButtonSizeValueChanged(IUIObject obj) {
		GamePlayButtonsController.instance.Resize(buttonSizeSlider.Value);
		options.ButtonSize = buttonSizeSlider.Value;
		options.SaveButtonSize();
		
		// resize the button immediately so user can see the effect it has
		if(initialized && Application.loadedLevelName == ApplicationManager.instance.GetMainMenuName())
		{
			GamePlayButtonsController.instance.SetVisible(true);
			// Stops any earlier hide timer so the buttons stay visible for a full second after the
			// last slider change.
			StopAllCoroutines();
			StartCoroutine(HideButtonsCoRtn());
		}
	}
	
	/// <summary>
	/// The callback when the tilt sensitivity is modified.
	/// </summary>
	void OnSensitivityValueChanged(IUIObject obj) {
		options.TiltSensitivity = tiltSensitivitySlider.Value;
		options.SaveTiltSensitivity();
	}
	
	/// <summary>
	/// The callback when the mute button is pressed
	/// </summary>
	void OnMuteValueChanged(IUIObject obj) {
		
		// Any state name other than "Inactive" counts as muted.
		bool stateToSet = muteButton.StateName != "Inactive";
		options.Mute = stateToSet;
		options.SaveMute();
		SoundManager.instance.ImplementMute();
	}
	
#endregion
	
	/// <summary>
	/// Coroutine used to hide the button visibility after a certain amout of time
	/// so the user still knows where the buttons are.
	/// </summary>
	IEnumerator HideButtonsCoRtn() {
		yield return new WaitForSeconds(1f);
		if (GamePlayButtonsController.instance.IsVisible()) {
			GamePlayButtonsController.instance.SetVisible(false);
		}
	}
}
