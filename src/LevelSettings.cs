/*
 * Per-level settings, a skybox material and a timer starting value (default 180), that get pushed
 * into other systems. Awake applies the skybox to GameManager's camera marker when one exists and
 * writes the starting time into the GUI timer frame. Start applies the skybox again and sets
 * GameManager's timer to the same value. The class uses the same lazy singleton accessor as the
 * other managers, so Awake can run early on first access.
 */
using UnityEngine;

public class LevelSettings : MonoBehaviour {
	
	public Material skyboxMaterial;
	public float timerStartingTime = 180; 
	
	//========================================================================SINGLETON CLASS CODE BEGIN==============================================
	
	private static LevelSettings s_Instance = null;
	public static LevelSettings instance { 
		get {
			if (s_Instance == null) {
	    		LevelSettings instance = FindObjectOfType(typeof (LevelSettings)) as LevelSettings;
				// Running Awake here means MainGameGUI and GameManager must already be reachable
				// at the moment of first access, not only at scene start.
				if(instance!=null)
					instance.Awake();
	    		s_Instance = instance;
	    		if (s_Instance == null && Application.isEditor)
					Debug.LogError( "Could not locate a LevelSettings object. You have to have exactly one LevelSettings in the scene." );
			}
			return s_Instance;
		}
	}
	public static bool Exists(){
		if (s_Instance == null) {
			LevelSettings instance = FindObjectOfType(typeof (LevelSettings)) as LevelSettings;
			if(instance!=null)
				instance.Awake();
			s_Instance = instance;
		}
		return s_Instance != null;
	}
				    		
    public void OnDestroy () { s_Instance = null; }    

	protected bool m_started = false;
	protected bool m_awake = false;
	
	void Awake () {
		if(m_awake)
	     return;
	    m_awake = true;
	    // A second LevelSettings only logs. It stays in the scene, leaves the first one
	    // registered, and still applies its own skybox and time in the lines below.
	    if (s_Instance != null) {
			Debug.LogError( "You can only have one instance of this singleton object in existence." );
		}
		else
    		s_Instance = this;
   		
   		if(GameManager.instance.camMarker != null) {
			GameManager.instance.camMarker.SetSkybox(skyboxMaterial);
		}
		// Sets the GUI's timer frame, which is separate from GameManager.timer; Start sets that
		// second timer.
		MainGameGUI.instance.gamePlayGui.timerFrame.CurrentTime = timerStartingTime;
	}
	//========================================================================SINGLETON CLASS CODE END==================================================

	void Start () {
		if(m_started)
			return;
		m_started = true;
		GameManager.instance.camMarker.SetSkybox(skyboxMaterial);
		GameManager.instance.timer.CurrentTime = timerStartingTime;
	}
	
	void Update () {
		
	}
}
