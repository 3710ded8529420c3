/*
 * Sets up and drives the ad and analytics plugins as a persistent singleton. On Start it can spawn
 * the PurchaseManager, which decides from saved purchases whether ads are shown; it then starts
 * the Flurry session and finds or instantiates the ad manager and listener objects. Ad state lives
 * in static fields, so it is shared by every instance and survives scene loads. currentActiveAd
 * records which network an Initialize_ call prepared, and the matching Activate_ call acts only
 * when that network is current. Full-screen ads go through InitializeAdFull, then ActivateAdFull,
 * then DestroyAdBanner to reset.
 */
using UnityEngine;

public class PluginManager : MonoBehaviour 
{
	public enum AdPosition 
	{ 
		TopLeft = 0, 
		TopCenter = 1, 
		TopRight = 2, 
		Centered = 3, 
		BottomLeft = 4, 
		BottomCenter = 5, 
		BottomRight = 6, 
		FullScreen = 7
	}
	
	public enum ActiveAd
	{
		NONE = 0,
		ADMOB = 1,
		IAD = 2,
		MOBCLIX = 3,
		FLURRY = 4
	}

	public const string admobID = "YOUR_ADMOB_PUBLISHER_ID";
	public const string mobclixID = "YOUR_MOBCLIX_APP_ID";
	public const string flurryKey = "YOUR_FLURRY_API_KEY";
	public const string flurryAdSpace = "TorrovikFullAds";

	/// <summary>
	/// Static and shared by all instances; every AdPositionTo method reads it instead of taking a
	/// parameter.
	/// </summary>
	public static AdPosition adPosition = AdPosition.FullScreen;
	/// <summary>
	/// Checked by nearly every ad method; Start overwrites it from saved purchase data when
	/// isPurchaseActive is set.
	/// </summary>
	public bool isAdActive = false;
	public bool isTestAds = false;
	public bool isPurchaseActive = false;
	/// <summary>
	/// Set only after both ad objects exist and AdMobAndroid.init has run; DestroyAdObjects clears
	/// it so InitAds can run again.
	/// </summary>
	private static bool isAdInitialized = false;
	private static bool isFlurryInitialized = false;
	public bool isDisplayingFullAd = false;
	
	/// <summary>
	/// NONE means no network is prepared, and ActivateAdFull then reports the ad as finished
	/// straight away.
	/// </summary>
	private static ActiveAd currentActiveAd = ActiveAd.NONE;
	
	public ActiveAd CurrentActiveAd {
		get {
			return currentActiveAd;
		}
	}
	
	private static GameObject mobclixManagerGo = null;
	private static GameObject flurryManagerGo = null;
	private static GameObject admobListenerGo = null;
	private static GameObject mobclixListenerGo = null;
	private static GameObject flurryListenerGo = null;
	
	/// <summary>
	/// Flurry is started before the ad objects; InitAds does nothing unless isAdActive is true.
	/// </summary>
	public void Init()
	{
		InitFlurry();
		InitAds();
	}
	
	/// <summary>
	/// Returns false only when an ad object can neither be found by name nor built from Resources;
	/// isAdInitialized then stays false, so a later call retries. Returns true without doing
	/// anything when ads are off or already set up.
	/// </summary>
	public bool InitAds()
	{
		if (isAdActive)
		{
			if (!isAdInitialized)
			{
				// instantiate mobclix manager
				if (mobclixManagerGo == null)
				{
					// The static reference is kept, so this lookup runs only while it is null; an
					// existing object with this name is reused before a prefab is instantiated.
					mobclixManagerGo = GameObject.Find("MobclixAndroidManager");
					if (mobclixManagerGo == null) 
					{
						mobclixManagerGo = (GameObject)Instantiate(Resources.Load("AdPrefabs/MobclixAndroidManager"));
					}
					if (mobclixManagerGo == null) {
						Debug.LogError("Mobclix Manager cannot be created!");
						return false;
					}
				}
				// instantiate admob listener
				if (admobListenerGo == null)
				{
					admobListenerGo = GameObject.Find("AdMobAndroidEventListener");
					if (admobListenerGo == null)
					{
						admobListenerGo = (GameObject)Instantiate(Resources.Load("AdPrefabs/AdMobAndroidEventListener"));
						
						if (admobListenerGo == null)
						{
							Debug.LogError("Admob Event Listener cannot be created!");
							return false;
						}
					}
				}
				// Register all unity AdMob event listeners
				AdMobAndroid.init( admobID );
				
				isAdInitialized = true;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Always looks the mobclix manager up by name, but reuses the stored admob listener reference
	/// when one is held; clearing isAdInitialized lets InitAds set the ad objects up again.
	/// </summary>
	public void DestroyAdObjects()
	{
		// destroy mobclix manager
		mobclixManagerGo = GameObject.Find("MobclixAndroidManager");
		if (mobclixManagerGo != null)
		{
			Destroy(mobclixManagerGo);
		}
		// destroy admob listener
		if (admobListenerGo == null)
		{
			admobListenerGo = GameObject.Find("AdMobAndroidEventListener");
		}
		if (admobListenerGo != null)
		{
			Destroy(admobListenerGo);
		}
		isAdInitialized = false;
	}
	
	/// <summary>
	/// Starts the session at most once per process because the flag is static. isAdActive and
	/// isTestAds are read at that first call, which is why Start sets isAdActive from purchase data
	/// before calling this.
	/// </summary>
	public bool InitFlurry()
	{
		// instantiate Flurry (in appropriate function)
		if (!isFlurryInitialized)
		{
			flurryManagerGo = GameObject.Find("FlurryAndroidManager");
			if (flurryManagerGo == null)
			{
				flurryManagerGo = (GameObject)Instantiate(Resources.Load("Flurry/FlurryAndroidManager"));
			}
			FlurryAndroid.onStartSession( flurryKey, isAdActive, isTestAds );
			isFlurryInitialized = true;
		}
		return true;
	}
	
	/// <summary>
	/// Maps adPosition onto the same numbers as the enum, from 0 for TopLeft to 6 for BottomRight;
	/// FullScreen gives -1.
	/// </summary>
	public static int AdPositionToMobclixPosition()
	{
		int result = -1;
		  switch (adPosition)
		  {
		  case AdPosition.TopLeft:
			result = 0;
			break;
		  case AdPosition.TopCenter:
			result = 1;
			break;
		  case AdPosition.TopRight:
			result = 2;
			break;
		  case AdPosition.Centered:
			result = 3;
			break;
		  case AdPosition.BottomLeft:
			result = 4;
			break;
		  case AdPosition.BottomCenter:
			result = 5;
			break;
		  case AdPosition.BottomRight:
			result = 6;
			break;
		  default:
			result = -1;
			break;
		  }
		  return result;
	}
	
	/// <summary>
	/// Same mapping as AdPositionToMobclixPosition; Initialize_AdmobFull casts the result to
	/// AdMobAdPlacement, and only for positions other than FullScreen.
	/// </summary>
	public static int AdPositionToAdmobPosition()
	{
		int result = 0;
		  switch (adPosition)
		  {
		  case AdPosition.TopLeft:
			result = 0;
			break;
		  case AdPosition.TopCenter:
			result = 1;
			break;
		  case AdPosition.TopRight:
			result = 2;
			break;
		  case AdPosition.Centered:
			result = 3;
			break;
		  case AdPosition.BottomLeft:
			result = 4;
			break;
		  case AdPosition.BottomCenter:
			result = 5;
			break;
		  case AdPosition.BottomRight:
			result = 6;
			break;
		  default:
			result = -1;
			break;
		  }
		  return result;
	}
	
	/// <summary>
	/// True for the three bottom positions; false for the top ones, Centered and FullScreen.
	/// </summary>
	public static bool AdPositionTo_iAdPosition()
	{
		bool result = false;
		  switch (adPosition)
		  {
		  case AdPosition.TopLeft:
		  case AdPosition.TopCenter:
		  case AdPosition.TopRight:
		  case AdPosition.Centered:
			result = false;
			break;
		  case AdPosition.BottomLeft:
		  case AdPosition.BottomCenter:
		  case AdPosition.BottomRight:
			result = true;
			break;
		  default:
			result = false;
			break;
		  }
		return result;
	}
	
	/// <summary>
	/// Collapses the positions into three codes: 1 for any top position or Centered, 0 for any
	/// bottom position and 2 for FullScreen. In the shown code the result is only cast to
	/// FlurryAdSize for log messages.
	/// </summary>
	public static int AdPositionToFlurryAdPosition()
	{
		int result = -1;
		  switch (adPosition)
		  {
		  case AdPosition.TopLeft:
		  case AdPosition.TopCenter:
		  case AdPosition.TopRight:
		  case AdPosition.Centered:
			result = 1;
			break;
		  case AdPosition.BottomLeft:
		  case AdPosition.BottomCenter:
		  case AdPosition.BottomRight:
			result = 0;
			break;
		  case AdPosition.FullScreen:
			result = 2;
			break;
		  default:
			result = -1;
			break;
		  }
		return result;
	}
	
	/// <summary>
	/// Only resets bookkeeping; no plugin call hides or removes an ad here. Clearing
	/// currentActiveAd lets InitializeAdFull prepare a new full ad.
	/// </summary>
	public void DestroyAdBanner()
	{
		if (isAdInitialized)
		{
			if (currentActiveAd != ActiveAd.NONE)
			{
				isDisplayingFullAd = false;
				currentActiveAd = ActiveAd.NONE;
			}
		}
	}
	
	/// <summary>
	/// Prepares Flurry only when no network is current, so a second call does not fetch again until
	/// DestroyAdBanner resets the state.
	/// </summary>
	public void InitializeAdFull()
	{
		if(isAdInitialized)
		{
			if (currentActiveAd == ActiveAd.NONE)
			{
				Initialize_FlurryAdFull();
			}
		}
	}
	
	/// <summary>
	/// Dispatches on whichever network the last Initialize_ call set. With NONE, MainGameGUI is
	/// told at once that the ad is finished, so the game does not wait for one.
	/// </summary>
	public void ActivateAdFull()
	{
		if (isAdInitialized)
		{
			switch (CurrentActiveAd)
			{
			case ActiveAd.NONE:
				MainGameGUI.instance.OnAdFinished();
				break;
			case ActiveAd.IAD:
				Activate_iAdFull();
				break;
			case ActiveAd.ADMOB:
				break;
			case ActiveAd.MOBCLIX:
				Activate_MobclixFull();
				break;
			case ActiveAd.FLURRY:
				Activate_FlurryAdFull();
				break;
			}
			isDisplayingFullAd = true;
		}
	}
	
	/// <summary>
	/// Fetches a full-screen ad for flurryAdSpace and marks Flurry as current, which is what
	/// Activate_FlurryAdFull checks before displaying.
	/// </summary>
	public void Initialize_FlurryAdFull()
	{
		if (isAdActive)
		{
			FlurryAndroid.fetchAdsForSpace( flurryAdSpace, FlurryAdSize.FULLSCREEN );
			Debug.Log("Activating Flurry with space = " + flurryAdSpace + " and position = " + (FlurryAdSize)AdPositionToFlurryAdPosition());
			currentActiveAd = ActiveAd.FLURRY;
		}
	}
	
	public void Activate_FlurryAdFull()
	{
		if (isAdActive)
		{
			if (currentActiveAd == ActiveAd.FLURRY)
			{
				FlurryAndroid.displayAd( flurryAdSpace, FlurryAdSize.FULLSCREEN, 1000L );
				Debug.Log("Activating Flurry with space = " + flurryAdSpace + " and position = " + (FlurryAdSize)AdPositionToFlurryAdPosition());
				currentActiveAd = ActiveAd.FLURRY;
			}
		}
	}
	
	/// <summary>
	/// Phones get IAB_BANNER and other devices IAB_MRECT, as decided by HelperFunctions.IsPhone;
	/// the banner is created at the mapped placement and then shown. With FullScreen no banner is
	/// made, yet ADMOB is still recorded.
	/// </summary>
	public void Initialize_AdmobFull()
	{
		if (isAdActive)
		{
			if (adPosition == AdPosition.FullScreen)
			{}
			else
			{
				AdMobAndroidAd adSize = AdMobAndroidAd.IAB_MRECT;
				if (HelperFunctions.IsPhone()) {
					adSize = AdMobAndroidAd.IAB_BANNER;
				}
				AdMobAndroid.createBanner( adSize, (AdMobAdPlacement)AdPositionToAdmobPosition() );
				AdMobAndroid.hideBanner( false );
			}
			currentActiveAd = ActiveAd.ADMOB;
		}
	}
	
	public void Activate_AdmobFull()
	{
		if (isAdActive)
		{
			if (adPosition == AdPosition.FullScreen)
			{}
			else
			{
				AdMobAndroidAd adSize = AdMobAndroidAd.IAB_MRECT;
				if (HelperFunctions.IsPhone()) {
					adSize = AdMobAndroidAd.IAB_BANNER;
				}
				AdMobAndroid.createBanner( adSize, (AdMobAdPlacement)AdPositionToAdmobPosition() );
				AdMobAndroid.hideBanner( false );
			}
			currentActiveAd = ActiveAd.ADMOB;
		}
	}
	
	/// <summary>
	/// Requests a full-screen ad and marks Mobclix as current; Activate_MobclixFull later asks
	/// whether the ad is ready.
	/// </summary>
	public void Initialize_MobclixFull()
	{
		if (isAdActive)
		{
			MobclixAndroid.requestFullScreenAd();
			currentActiveAd = ActiveAd.MOBCLIX;
		}
	}
	
	public void Activate_MobclixFull()
	{
		if (isAdActive)
		{
			if (currentActiveAd == ActiveAd.MOBCLIX)
			{
				bool isReady = MobclixAndroid.isFullScreenAdReady();
				// If the ad is not ready yet, the game is told the ad finished so that play
				// continues instead of waiting.
				if (isReady)
				{
					MobclixAndroid.displayFullScreenAd();
				}
				else {
					MainGameGUI.instance.OnAdFinished();
					Debug.Log("Error! Mobclix Full Screen Ad is not ready!");
				}
			}
		}
	}
	
	public void Initialize_iAdFull()
	{
		if (isAdActive)
		{}
	}
	
	public void Activate_iAdFull()
	{
		if (isAdActive)
		{
			if (currentActiveAd == ActiveAd.IAD)
			{
			}
		}
	}
	
	
	// Singleton instance
	private static PluginManager s_Instance	= null;

	// This defines a static instance property that attempts to find the manager object in the scene and
	// returns it to the caller.
	public static PluginManager instance
	{
        get
		{
            // On first access the scene is searched, and Awake is run directly on the found object
            // so it registers and becomes persistent even before Unity's own Awake; m_awake later
            // turns that call into a no-op.
            if (s_Instance == null) 
			{
                PluginManager found = FindObjectOfType(typeof(PluginManager)) as PluginManager;
				
				if (found != null)
				{
					found.Awake();
				}
				s_Instance = found;
				
                if (s_Instance == null && Application.isEditor) 
				{
                    Debug.LogError("Could not locate a PluginManager object. The PluginManager object is always created in the Loader component in the Loader scene. Creating a PluginManager for debugging in Editor!");
                }
            }
            return s_Instance;
        }
	}
	
	public static bool Exists()
	{
		if (s_Instance == null) 
		{
			PluginManager found = FindObjectOfType(typeof(PluginManager)) as PluginManager;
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
			// A second copy removes only this component, not its GameObject, and returns before
			// the renaming and DontDestroyOnLoad.
			Destroy(this);
			return;
		}
		else
		{
			s_Instance = this;
		}
		// Renames the GameObject after the class.
		name = this.GetType().ToString();
		
		// If we use scene(s), we don't need this.
		DontDestroyOnLoad(this);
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
		
		// initialize purchase
		if (isPurchaseActive)
		{
			// Instantiating the prefab runs PurchaseManager's Awake, which finds the scene's
			// PurchaseData and loads it, so GetPurchaseData returns data on the next line.
			Instantiate( Resources.Load("PluginHandlers/PurchaseManager") );
			purchaseData = PurchaseManager.instance.GetPurchaseData();
			if (!purchaseData.IsDataLoaded)
			{
				purchaseData.Load();
			}
			// The position of this product ID in purchaseIDs selects its saved bought flag, which
			// is copied into ApplicationManager.instance.isFullGameBought.
			int purchaseIndex = purchaseData.GetPurchaseIndex("com.prirovik.TorrovikFullGame");
			
			ApplicationManager.instance.isFullGameBought = purchaseData.purchaseStatuses[purchaseIndex];
			// Ads stay on unless the saved data records that they were removed.
			isAdActive = !purchaseData.IsAdRemoved;
		}
		
		InitFlurry();
		
		// When a purchase has removed ads, no ad objects are created at all.
		if (isAdActive)
		{
			InitAds();
		}	
	}
	
	private PurchaseData purchaseData;
	
}
