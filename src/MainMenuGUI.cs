using UnityEngine;

/// <summary>
/// Scene singleton for the main menu; it passes enable state to the menu buttons so panels can
/// block them.
/// </summary>
public class MainMenuGUI : MonoBehaviour, IToggledGui {

	private static MainMenuGUI s_Instance = null;
	public static MainMenuGUI instance
	{
		get
		{
			if(s_Instance == null)
			{
				// first instance in the scene
				MainMenuGUI instance = FindObjectOfType(typeof(MainMenuGUI)) as MainMenuGUI;
				// call the Awake() method manually since we're trying to access this instance in the Awake() messages of the other classes
				// and the call order of the Awake mehods is not guaranteed
				if(instance != null) instance.Awake();
				s_Instance = instance;
				if(s_Instance == null && Application.isEditor)
				{
					Debug.LogError("Could not locate a MainMenuGUI object. You have to have exactly one MainMenuGUI in the scene.");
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
			MainMenuGUI instance = FindObjectOfType(typeof(MainMenuGUI)) as MainMenuGUI;
			// call the Awake() method manually since we're trying to access this instance in the Awake() messages of the other classes
			// and the call order of the Awake mehods is not guaranteed
			if(instance != null) instance.Awake();
			s_Instance = instance;
		}
		return s_Instance != null;
	}

	public void OnDestroy()
	{
		s_Instance = null;
	}

	public MainmenuButtonsController mainmenuButtonsController;
	protected bool m_started = false;
	protected bool m_awake = false;
	
	private void Awake() {
		if (m_awake) { return; }
		m_awake = true;
		
		if(s_Instance != null) { Debug.LogError ("You can only have one instance of this singleton object in existence."); }
		else { s_Instance = this; }
			
		string url = "sc_prefabs/GUI/PurchaseFrame";
					
		// The second path overrides the first, so the frame without a restore option is always
		// loaded.
		url = "sc_prefabs/GUI/PurchaseFrameWoRestore";
		
		GameObject pfBuyFrame = (GameObject)Instantiate(Resources.Load(url));
		// The prefab's own position is used as an offset from this object's parent, then it is
		// parented there so it moves with the menu.
		pfBuyFrame.transform.position = transform.parent.position + pfBuyFrame.transform.position;
		pfBuyFrame.transform.parent = transform.parent;
		
		// Gameplay buttons may persist from another scene, so they are disabled and hidden while
		// the menu is up.
		GamePlayButtonsController.instance.SetEnable(false);
		GamePlayButtonsController.instance.SetVisible(false);
	}
	
	// Use this for initialization
	private void Start () {
		if (m_started) { return; }
		m_started = true;
	}
	
	// Update is called once per frame
	private void Update () {
		// The Escape key also maps to the Android back button, which quits from the main menu.
		if (Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		}		
	}
	
	/// <summary>
	/// Left empty, so the menu reports itself as always visible.
	/// </summary>
	public void SetVisible(bool state) {
	}
	public bool IsVisible() {
		return true;
	}

	public void SetEnable(bool state) {
		mainmenuButtonsController.SetEnable(state);
	}
}
