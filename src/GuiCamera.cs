using UnityEngine;

/// <summary>
/// Used to generate the GUI necessary on certain scenes.
/// Will probably be deprecated when GUI will be put on the
/// scene directly in the editor.
/// </summary>
public class GuiCamera : MonoBehaviour {
	
	#region singleton
	private static GuiCamera s_Instance = null;
	
	public static GuiCamera instance {
		get {
			if(s_Instance == null) {
				// Awake is called by hand because a lookup can run before Unity has woken the
				// found object; the m_awake flag keeps the later engine call from running the body
				// twice.
				GuiCamera found = (GuiCamera) FindObjectOfType(typeof(GuiCamera));
				if(found != null) {
					// Awake registers the instance itself, so the assignment below only repeats
					// what it already set.
					found.Awake();
				}
				s_Instance = found;
				if (s_Instance == null && Application.isEditor) {
					Debug.LogError("Could not locate a PlayerCharacter object. You have to have exactly one PlayerCharacter in the scene.");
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
			// Same lookup as the property, without the editor error, so callers can test for the
			// camera while objects are being destroyed.
			GuiCamera found = (GuiCamera) FindObjectOfType(typeof(GuiCamera));
			if(found != null) {
				found.Awake();
			}
			s_Instance = found;
		}
		return s_Instance != null;
	}
	
	public void OnDestroy()
	{
		// Clears the static pointer so a later lookup searches the new scene instead of holding a
		// destroyed object.
		s_Instance = null;
	}
	
	#endregion
	
	
#region attributes
	private GameObject currentGui;
	
	public int guiIndex;
	string[] guiNameList = new string[]{"LoaderGUI", "MainMenuGUI", "CustomizationGUI", "MainGameGUI"};
	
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
	}
	
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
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
	
	}
	
	#endregion
	
	
	
	#region public function
	/// <summary>
	/// Creates the gui according to its index in the list. This index is not supposed 
	/// to be changed manually. This index is set via CreateGui(idx).
	/// This can be used in the editor to preview the gui in place.
	/// at runtime, idx = -1.
	/// </summary>
	public bool CreateGui(int idx) {
		bool success = false;
		
		// Valid indices run from 0 to guiNameList.Length - 1, so 0 to 3 here; -1 and any larger
		// value only log and return false.
		if (idx > -1 && idx < guiNameList.Length) {
			success = CreateGui(guiNameList[idx]);
			if (success == false) {
				Debug.Log("Cannot create Gui!");
			}
		}
		else
		{
			Debug.Log("Index out of bound!");
		}		
		
		return success;
	}

	/// <summary>
	/// Creates the gui according to its name and the name of 
	/// the scene the gui is going to be used in (It will load a
	/// prefab existing in Ressources/sc_prefabs/GUI/ directory).
	/// This is not supposed to be used in normal runs, 
	/// in normal runs, CreateGui(int idx) is used.
	/// </summary>
	public bool CreateGui(string guiName) {
		// The path is "sc_prefabs/GUI/" plus the name under a Resources folder, so "MainMenuGUI"
		// loads "sc_prefabs/GUI/MainMenuGUI".
		Object guiPrefab = Resources.Load("sc_prefabs/GUI/"+guiName);
		
		// Resource does not exist
		if (guiPrefab == null) {
			/* Shell did not find the prefab 
			* return because of failure */
			return false; 
		}
		GameObject gui = (GameObject)Instantiate(guiPrefab);
		
		// A gui already exist in the scene
		if (currentGui != null) {
			// The old GUI is removed only after the new prefab has loaded, so a failed load leaves
			// the current GUI in place.
			DeleteCurrentGui();
		}
		
		currentGui = gui;
		// set as a child of GuiCamera gameObject 
		currentGui.transform.parent = transform;
		
		return true;
	}
	
	
	/// <summary>
	/// Deletes the current gui.
	/// </summary>
	public void DeleteCurrentGui() {
		// It is unparented before DestroyImmediate, and the field is cleared so DeleteCurrentGui
		// is never called twice on the same object.
		currentGui.transform.parent = null;
		DestroyImmediate(currentGui);
		currentGui = null;
	}
	#endregion
	
	/// <summary>
	/// Executed each time a level (scene) is loaded.
	/// </summary>
	/// <param name='level'>
	/// Level.
	/// </param>
	void OnLevelWasLoaded(int level) {
		// The branches are empty, so loading a scene never creates or removes a GUI here.
		if (Application.loadedLevelName == "loader") {
			// Do nothing because first time in loader
			// We don't want there to be a GUI in load screen.
		} else if (Application.loadedLevelName == ApplicationManager.instance.GetMainMenuName()) {
		} else if (Application.loadedLevelName == "customization") {
		} else if (Application.loadedLevelName == "mainGame") {
		}
	}

}
