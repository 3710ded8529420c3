/*
 * Keeps one manager alive across scene loads, gives other code the LevelData, Options and
 * CommentSystem components on its own GameObject, and records which scene is loaded. Awake
 * registers the instance and picks the main menu scene name from the purchase setting. Start and
 * every later level load call SetLoadedLevel, which maps the scene name to eLoadedLevel and, for
 * the game scenes, has the GameManager's creator build the level and player.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
	public enum eLoadedLevel
	{
		LOADER,
		MAIN_MENU,
		CUSTOMIZATION,
		MAIN_GAME,		
	};

#region Member Variables
	private LevelData levelData;
	private Options options;
	private CommentSystem commentSys;
	private eLoadedLevel loadedLevel;
	private string mainMenuSceneName = string.Empty;
	public bool isFirstTime = true;
	public bool isAmazon = false;
	
	private bool isFullVersion = false;
	public bool isFullGameBought = false;
	
	protected bool m_started = false;
	protected bool m_awake = false;

#endregion

#region Singleton

	/// <summary>
	/// Lazily finds the scene's manager and calls its Awake early so its fields are ready before
	/// Unity runs it; the m_awake guard then stops Unity's own Awake from repeating the setup.
	/// </summary>
	public static ApplicationManager instance
	{ 
		get
		{
			if (s_Instance == null)
			{
				ApplicationManager found = FindObjectOfType(typeof(ApplicationManager)) as ApplicationManager;
				if(found != null)
					found.Awake();
				s_Instance = found;
				if (s_Instance == null && Application.isEditor)
				{
					Debug.LogError("Could not locate a ApplicationManager object. You have to have exactly one ApplicationManager in the scene.");				
				}
			}
			
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Does the same lookup as the instance getter but only reports whether a manager exists,
	/// without logging an error when none is found.
	/// </summary>
	public static bool Exists()
	{
		if (s_Instance == null)
		{
			ApplicationManager found = FindObjectOfType(typeof(ApplicationManager)) as ApplicationManager;
			if(found != null)
				found.Awake();
			s_Instance = found;
		}

		return s_Instance != null;
	}

    public void OnDestroy()
	{
       s_Instance = null;
    }

	private static ApplicationManager s_Instance = null;

	private void Awake()
	{
		{
			if (m_awake) return;
			m_awake = true;
			
			if( s_Instance != null )
			{
				Debug.LogError( "You can only have one instance of this singleton object in existence." );
			}
			else
			{
				s_Instance = this;
			}
			
			// Keeps this GameObject, and with it the cached sibling components, alive across scene
			// loads.
			DontDestroyOnLoad(gameObject);
		}

		// When purchasing is not active the game counts as the full version and uses the
		// full-version menu scene.
		isFullVersion = !PluginManager.instance.isPurchaseActive;
		if(isFullVersion)
		{
			mainMenuSceneName = "mainMenuFullVersion";
		}
		else
		{
			mainMenuSceneName = "mainMenu";
		}
		
		
		levelData = gameObject.GetComponent<LevelData>();
		options = gameObject.GetComponent<Options>();
		commentSys = gameObject.GetComponent<CommentSystem>();
	}
	
	private void Start()
	{
		{
			if (m_started) return;
			m_started = true;
		}
		SetLoadedLevel();
	}

	
#endregion
#region Update Methods

	private void Update()
	{

	}
	
#endregion

#region Callback Methods
	
	void OnLevelWasLoaded(int level)
	{
		SetLoadedLevel();
	}
	

		
#endregion
	
#region Public Methods

	public LevelData GetLevelData()
	{
		return levelData;
	}

	public Options GetOptions()
	{
		return options;
	}
	
	public CommentSystem GetCommentSystem()
	{
		return commentSys;
	}
	
	/// <summary>
	/// A scene name not matched below leaves loadedLevel at its previous value.
	/// </summary>
	public void SetLoadedLevel()
	{
		if(Application.loadedLevelName=="loader")
		{					
			loadedLevel = eLoadedLevel.LOADER;
		}
		else if(Application.loadedLevelName==GetMainMenuName())
		{					
			loadedLevel = eLoadedLevel.MAIN_MENU;
		}	
		else if(Application.loadedLevelName=="customization")
		{					
			loadedLevel = eLoadedLevel.CUSTOMIZATION;
		}
		else if(Application.loadedLevelName=="mainGame")
		{					
			
			// The level index must be set before CreateLevel so the creator builds the level
			// currently chosen in LevelData.
			GameManager.instance.GetGameCreator().levelIndex = GetLevelData().currentLevel;
			GameManager.instance.GetGameCreator().CreateLevel();			
			GameManager.instance.GetGameCreator().CreateGamePlayer();
			
			loadedLevel = eLoadedLevel.MAIN_GAME;			
		}
		else if(Application.loadedLevelName=="mainGameOri")
		{					
			// This scene only gets a player; no level is created.
			GameManager.instance.GetGameCreator().CreateGamePlayer();
			
			loadedLevel = eLoadedLevel.MAIN_GAME;			
		}		
	}
	
	public string GetMainMenuName()
	{
		return mainMenuSceneName;
	}
	
	public eLoadedLevel LoadedLevel
	{
		get{return loadedLevel;}
	}
#endregion
	
	void OnApplicationQuit() {
		FlurryAndroid.onEndSession();
	}
	
}
