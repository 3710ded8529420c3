using UnityEngine;
using System.Collections;

/// <summary>
/// Scene singleton for the credits panel; it disables the GUI that opened it and re-enables it on
/// close.
/// </summary>
public class CreditsController : MonoBehaviour
{
	private static CreditsController s_Instance = null;
	public static CreditsController instance
	{
		get
		{
			// The getter can run before this object's Awake, so it finds the instance and runs
			// Awake itself; m_awake keeps the later engine call from repeating the setup.
			if(s_Instance == null)
			{
				// first instance in the scene
				CreditsController instance = FindObjectOfType(typeof(CreditsController)) as CreditsController;
				// call the Awake() method manually since we're trying to access this instance in the Awake() messages of the other classes
				// and the call order of the Awake mehods is not guaranteed
				if(instance != null) instance.Awake();
				s_Instance = instance;
				if(s_Instance == null && Application.isEditor)
				{
					Debug.LogError("Could not locate a CreditsController object. You have to have exactly one CreditsController in the scene.");
				}
			}
			return s_Instance;
		}
	}
	
	public static bool Exists()
	{
		if(s_Instance == null)
		{
			// first instance in the scene
			CreditsController instance = FindObjectOfType(typeof(CreditsController)) as CreditsController;
			// call the Awake() method manually since we're trying to access this instance in the Awake() messages of the other classes
			// and the call order of the Awake mehods is not guaranteed
			if(instance != null) instance.Awake();
			s_Instance = instance;
		}
		return s_Instance != null;
	}

	public void OnDestroy()
	{
		// Clearing the static on destroy makes the next scene look the instance up again instead
		// of keeping a destroyed object.
		s_Instance = null;
	}
	
	private GuiHideController hideCtrl;
	private IToggledGui callingGui;
	private bool initialized;
	protected bool m_started = false;
	protected bool m_awake = false;
	
	private void Awake() {
		if (m_awake) { return; }
		m_awake = true;
	
		if(s_Instance != null) { Debug.LogError ("You can only have one instance of this singleton object in existence."); }
		else { s_Instance = this; }

		hideCtrl = GetComponent<GuiHideController>();
		// The panel starts hidden and appears only through Show.
		hideCtrl.hideAtStart = true;
	}
	
	// Use this for initialization
	private void Start () {
		if (m_started) { return; }
		m_started = true;		
	}
	
	// Update is called once per frame
	private void Update () {
		if (!initialized) {
			initialized = true;
		}
	}
	
	/// <summary>
	/// previousGui must not be null; Hide later calls SetEnable on it, so Hide must follow a Show.
	/// </summary>
	public void Show(IToggledGui previousGui) {
		callingGui = previousGui;
		callingGui.SetEnable(false);
		hideCtrl.HideImmediately(false);
	}
	
	public void Hide() {
		callingGui.SetEnable(true);
		callingGui = null;
		hideCtrl.HideImmediately(true);
	}
	
	public void OnOkButton() {
		StartCoroutine(CoroutineOk());
	}
	
	/// <summary>
	/// Closing waits a frame so the OK press is not also taken by the buttons re-enabled
	/// underneath.
	/// </summary>
	private IEnumerator CoroutineOk() {
		yield return 0;
		Hide();
	}
	
	public void OnDstButton() {
		StartCoroutine(CoroutineDst());
	}
	
	private IEnumerator CoroutineDst() {
		yield return 0;
		Application.OpenURL("http://www.music-credits.example/");
	}
}
