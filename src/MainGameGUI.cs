using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainGameGUI : MonoBehaviour
{
	public GamePlayController gamePlayGui;
	public LevelCompleteController levelCompleteGui;
	public LevelCrashedController levelCrashedGui;
	public ReadyGoController readyGoGui;
	public LevelPausedController levelPausedGui;
	public CongratulationController congratulationGui;
	
	// for SensitiveTouch escape key
	float lastEscButtonTriggerTime = 0.0f;
	
	// for Ad Finishing
	public enum eAdFinishedType
	{
		NONE,
		RETRY,
		NEXT,
		QUIT
	}
	
	public eAdFinishedType adFinishType = eAdFinishedType.NONE;
	
	#region Unity Singleton
	protected bool m_started = false;
	protected bool m_awake = false;

	// The single instance of this singleton.
	private static MainGameGUI s_Instance = null;

	// The accessor for the singelton object. It ensures that the singleton object has been
	// created, performs the latent binding if necessary, then returns the single instance
	// of this singleton.
	public static MainGameGUI instance
	{
		// Getter method.
		get
		{
			// If the singleton instance does not exist,
			if( s_Instance == null )
			{
				MainGameGUI _instance = (MainGameGUI)FindObjectOfType( typeof( MainGameGUI ));

				if( _instance != null )
				{
					_instance.Awake();
				}

				s_Instance = _instance;

				if( s_Instance == null && Application.isEditor )
				{
					Debug.LogError( "Could not locate a MainGameGUI object. You have to have exactly one MainGameGUI in the scene." );
				}
			}

			return s_Instance;
		}
	}

	public static bool Exists()
	{
		if( s_Instance == null )
		{
			MainGameGUI _instance = (MainGameGUI)FindObjectOfType( typeof( MainGameGUI ));

			if( _instance != null )
			{
				_instance.Awake();
			}

			s_Instance = _instance;
		}

		return s_Instance != null;
	}

	public void OnDestroy()
	{
		// Indicate that the singleton no longer exists when it is destroyed.
		// This praticularly important for when the application quits to prevent an
		// empty singleton from being created during OnApplicationQuit.
		s_Instance = null;
	}

	/// Awake is called when the script instance is being loaded. This has been changed
	/// from the non-singleton implementation to initialize data.
	private void Awake()
	{
		// Early out if we've already set up this singleton instance.
		if( m_awake )
			return;

		// Flag that the singleton has been initialized.
		m_awake = true;

		if ( s_Instance != null )
			Debug.LogError( "You can only have one instance of this singleton object in existence." );
		else
			s_Instance = this;
		
		// Initialize AdFull
		if( PluginManager.Exists() )
		{
			PluginManager.instance.InitializeAdFull();
		}
		
		ApplicationManager.instance.GetCommentSystem().SetGameStartNow();
		ApplicationManager.instance.GetCommentSystem().CheckInternet();
	}

	/// Start is called just before any of the Update methods are called. This cannot as
	/// easily be changed to an initialization method (like Awake is).
	void Start()
	{
		if( m_started )
			return;

		// Flag that Start has been called.
		m_started = true;
	}
	#endregion

	// Update is called once per frame
	void Update()
	{
		// check for android/esc key
		if (Input.GetKey(KeyCode.Escape))
		{
			ButtonEscape();
		}
	}

	IEnumerator CoRtEscapePausedVisible()
	{
		yield return 0;
		
		levelPausedGui.levelPausedButtonFrame.backButton.scriptWithMethodToInvoke.Invoke(
			levelPausedGui.levelPausedButtonFrame.backButton.methodToInvoke, 0.0f);
	}
	
	public void ButtonEscape()
	{
		float realTime = Time.realtimeSinceStartup;
		float escCooldown = 0.2f;
		// The cooldown uses real time, so it still works while paused with timeScale 0. The
		// timestamp is refreshed on every call, so holding the key fires only once; a new press
		// needs a gap of more than 0.2 s.
		if (realTime > lastEscButtonTriggerTime + escCooldown)
		{
			// Esc opens the pause menu through the pause button's own handler, only when that
			// button is enabled. When already paused, Esc acts as the back button, but only if the
			// button frame is active.
			if (!levelPausedGui.IsVisible())
			{
				if (gamePlayGui.gamePlayButtons.pauseButtonFrame.pauseButton.controlIsEnabled)
				{
					gamePlayGui.gamePlayButtons.pauseButtonFrame.pauseButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
					gamePlayGui.gamePlayButtons.pauseButtonFrame.pauseButton.scriptWithMethodToInvoke.Invoke(
						gamePlayGui.gamePlayButtons.pauseButtonFrame.pauseButton.methodToInvoke, 0.0f);
				}
			}
			else if (levelPausedGui.levelPausedButtonFrame.gameObject.active)
			{
				levelPausedGui.levelPausedButtonFrame.backButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				
				// The back handler is invoked a frame later so the ACTIVE state set above is
				// shown first.
				StartCoroutine(CoRtEscapePausedVisible());
			}
		}
		lastEscButtonTriggerTime = realTime;
	}
	
	public void OnAdFinished()
	{
		Debug.Log ("OnAdFinished, adFinishType = " + adFinishType);
		
		PluginManager.instance.DestroyAdBanner();
		
		// The ad flow only stores the intended action. NONE does nothing besides destroying the
		// banner. NEXT advances the level before reloading the same scene.
		switch (adFinishType)
		{
			case eAdFinishedType.RETRY:
				Application.LoadLevel ("mainGame");
				break;
			case eAdFinishedType.NEXT:
				ApplicationManager.instance.GetLevelData().currentLevel++;
				Application.LoadLevel ("mainGame");
				break;
			case eAdFinishedType.QUIT:
				Application.LoadLevel (ApplicationManager.instance.GetMainMenuName());
				break;
		}
	}
}
