using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Persistent singleton that starts and ends a run and shows the crashed or completed screen after
/// a 1 s delay.
/// </summary>
public class GameManager : MonoBehaviour 
{
	public enum eEndGameStatus
	{
		NONE = 0,
		DEAD,
		FINISH,
		QUIT_TO_MENU
	}
	
	private GamePlayerManager playerManager;
	private GameCreator gameCreator;
	
	private bool isGameRunning = false;
	private bool isWaitForEndingGame = false;
	
	private static GameManager s_Instance = null;

	public CamMarker camMarker;
	public Timer timer;
	public float timerTimeout = 180; // 3 minutes
	
	private eEndGameStatus endGameStatus = eEndGameStatus.NONE;
	public eEndGameStatus EndGameStatus
	{
		get { return endGameStatus; }
		set { endGameStatus = value; }
	}
	
	public bool GameRunning
	{
		get { return isGameRunning; }
		// The setter also switches the gameplay GUI, input and GUI timer, so setting it has side
		// effects beyond the flag.
		set 
		{ 
			isGameRunning = value; 
			if (value == true)
			{
				MainGameGUI.instance.gamePlayGui.SetEnable(true);
				GameInput.instance.isInputActive = true;
				MainGameGUI.instance.gamePlayGui.timerFrame.StartTimer();
			}
			else
			{
				MainGameGUI.instance.gamePlayGui.SetEnable(false);
				GameInput.instance.isInputActive = false;
				MainGameGUI.instance.gamePlayGui.timerFrame.StopTimer();
			}
		}
	}
	
	// Singleton object which other classes can access
	public static GameManager instance
	{
		// getter for singleton object
		get
		{
			// check weather a GameObject of type GameManager exists in the scene.
			if (s_Instance == null)
			{
				// if not, then try to find one
				GameManager gameManager = FindObjectOfType(typeof (GameManager)) as GameManager;
				// Just in case the Awake function has yet to be called
				if (gameManager != null)
				{
					gameManager.Awake();
				}
				s_Instance = gameManager;
				// No GameManager exists in the scene, so tell the user to add one
				if (s_Instance == null && Application.isEditor == true)
				{
					Debug.LogError("Could not locate a GameManager object. You have to have exactly one GameManager in the scene.");
				}
			}
			
			return s_Instance;
		}
	}
	
	// Returns true if there is possibly an instance of a GameManager in the scene
	public static bool Exists()
	{
		if (s_Instance == null)
		{
			GameManager gameManager = FindObjectOfType(typeof (GameManager)) as GameManager;
			// Just in case the Awake function has yet to be called
			if (gameManager != null)
			{
				gameManager.Awake();
			}
			s_Instance = gameManager;
		}
	
		return s_Instance != null;
	}
	// In case this singleton goes out of existence, Nullify the singleton property for safety.
	public void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}
	protected bool m_started = false;
	protected bool m_awake = false;

	// Set s_instance here and perform any singleton setup.
	void Awake()
	{
		if (m_awake == true)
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
			// Only the instance survives scene loads; a second copy ends with its scene.
			DontDestroyOnLoad(gameObject);
		}
		
		playerManager = GetComponent<GamePlayerManager>();
		gameCreator = GetComponent<GameCreator>();
	}

	void Start () 
	{
		if (m_started == true)
		{
			return;
		}
		
		m_started = true;
		// initialize the timer
		if (Application.loadedLevelName == "mainGameOri")
		{
			MainGameGUI.instance.gamePlayGui.timerFrame.CurrentTime = timerTimeout;
			GameRunning = false;
			MainGameGUI.instance.readyGoGui.Play();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// DEAD stays set, so this runs every frame; EndGame keeps the end sequence to one run.
		if (playerManager.LifeStatus() == GamePlayerManager.eLifeStatus.DEAD 
			&& endGameStatus != eEndGameStatus.FINISH) // finish is called elsewhere
		{
			EndGame(eEndGameStatus.DEAD);
		}
	}
	
	void OnLevelWasLoaded(int level) 
	{
		print("LevelLoaded = " + level);
		if (Application.loadedLevelName == "mainGame")
		{
			isWaitForEndingGame = false;
			GameRunning = false;
			MainGameGUI.instance.readyGoGui.Play();
			EndGameStatus = eEndGameStatus.NONE;
			playerManager.Reset();
			
		}
	}
	
	public GamePlayerManager GetGamePlayerManager()
	{
		return playerManager;
	}
	
	public GameCreator GetGameCreator()
	{
		return gameCreator;
	}
	
	public void EndGame(eEndGameStatus status)
	{
		// Only the first end status counts until a new mainGame load clears the flag.
		if (isWaitForEndingGame == false) // if we have not yet ended the game
		{
			EndGameStatus =  status;
			switch (status)
			{
			case eEndGameStatus.DEAD:
				StartCoroutine(CoroutineDead());
				break;
			case eEndGameStatus.FINISH:
				GameStatistics.instance.hasFinished = true;
				StartCoroutine(CoroutineFinish());
				break;
			case eEndGameStatus.QUIT_TO_MENU:
				break;
			}
			
			isWaitForEndingGame = true;
			
			// stop the timer
			timer.StopTimer();
		}
	}
	
	private void PlayReadyGo()
	{
		
	}
	
	private IEnumerator CoroutineDead()
	{
		yield return new WaitForSeconds(1.0f);
		Debug.Log("Finish! Should call Level Crashed Gui!");
		MainGameGUI.instance.levelCrashedGui.SetVisible(true);
		MainGameGUI.instance.gamePlayGui.SetEnable(false);
	}
	
	private IEnumerator CoroutineFinish()
	{
		yield return new WaitForSeconds(1.0f);
		Debug.Log("Finish! Should call Level Completed Gui!");
		MainGameGUI.instance.levelCompleteGui.SetVisible(true);
		MainGameGUI.instance.gamePlayGui.SetEnable(false);
	}
}
