using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelCompleteStarController : MonoBehaviour
{
	public PackedSprite starCoinSprite;
	public PackedSprite starFinishSprite;
	public PackedSprite starTimeSprite;
	
	public bool isCoinActive = false;
	public bool isFinishActive = false;
	public bool isTimeActive = false;
	
	public int starCount;
	
	AudioSource sfx;
	
	#region Unity Singleton
	protected bool m_started = false;
	protected bool m_awake = false;

	// The single instance of this singleton.
	private static LevelCompleteStarController s_Instance = null;

	// The accessor for the singelton object. It ensures that the singleton object has been
	// created, performs the latent binding if necessary, then returns the single instance
	// of this singleton.
	public static LevelCompleteStarController instance
	{
		// Getter method.
		get
		{
			// If the singleton instance does not exist,
			if( s_Instance == null )
			{
				// Lazy lookup: this finds the scene object and runs its Awake early, so the
				// instance is usable before Unity's own Awake. m_awake keeps the second call from
				// running again.
				LevelCompleteStarController _instance = (LevelCompleteStarController)FindObjectOfType( typeof( LevelCompleteStarController ));

				if( _instance != null )
				{
					_instance.Awake();
				}

				s_Instance = _instance;

				if( s_Instance == null && Application.isEditor )
				{
					Debug.LogError( "Could not locate a LevelCompleteStarController object. You have to have exactly one LevelCompleteStarController in the scene." );
				}
			}

			return s_Instance;
		}
	}

	public static bool Exists()
	{
		if( s_Instance == null )
		{
			LevelCompleteStarController _instance = (LevelCompleteStarController)FindObjectOfType( typeof( LevelCompleteStarController ));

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

		sfx = SoundManager.instance.GetSfxSource("ScoreBig_Sound");
		sfx.loop = false;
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
	
	}
	
	/// <summary>
	/// Counts the flags rather than starCount, so calling CheckStars twice does not inflate the
	/// saved value.
	/// </summary>
	public int GetStarCount()
	{
		int coin = isCoinActive ? 1 : 0;
		int finish = isFinishActive ? 1 : 0;
		int time = isTimeActive ? 1 : 0;
		
		return (coin + finish + time);
	}
	
	/// <summary>
	/// CheckStars sets the flags that both the animation and the saved star count use. It must run
	/// before StartStarAnimation and GetStarCount.
	/// </summary>
	public void CheckStars()
	{
		CheckFinishStar();
		CheckCoinStar();
		CheckTimeStar();
	}
	
	void CheckFinishStar()
	{
		if (GameStatistics.instance.hasFinished)
		{
			starCount++;
			isFinishActive = true;
		}
	}
	
	public void StartStarAnimation()
	{
		// The chain only runs when the finish star is earned. Without it, no star plays and the
		// buttons are not shown from here.
		if (isFinishActive)
		{
			sfx.PlayOneShot(sfx.clip);
			starFinishSprite.PlayAnim(1);
			StartCoroutine(CoroutineCheckSecondStar());
		}
	}
	
	void CheckCoinStar()
	{
		if (GameStatistics.instance.coinHas == GameStatistics.instance.coinTotal)
		{
			starCount++;
			isCoinActive = true;
		}
	}
	
	IEnumerator CoroutineCheckSecondStar()
	{
		yield return new WaitForSeconds(0.5f);
		
		// The coin star comes before the time star. When only the time star is present it takes
		// the second slot.
		if (isCoinActive)
		{
			sfx.PlayOneShot(sfx.clip);
			starCoinSprite.PlayAnim(1);
			StartCoroutine(CoroutineCheckThirdStar());
		}
		else if (isTimeActive)
		{
			sfx.PlayOneShot(sfx.clip);
			starTimeSprite.PlayAnim(1);
			StartCoroutine(CoroutineShowButtons());
		}
		else
		{
			ShowButtons();
		}
	}
	
	IEnumerator CoroutineCheckThirdStar()
	{
		yield return new WaitForSeconds(0.5f);
		
		if (isTimeActive)
		{
			sfx.PlayOneShot(sfx.clip);
			starTimeSprite.PlayAnim(1);
		}
		
		StartCoroutine(CoroutineShowButtons());
	}
	
	void CheckTimeStar()
	{
		// Any remaining time above about 0.01 earns the time star.
		if (GameStatistics.instance.time > 0.009f)
		{
			starCount++;
			isTimeActive = true;
		}
	}
	
	void ShowButtons()
	{
		sfx.PlayOneShot(sfx.clip);
		
		// currentLevel is zero-based. On the last level the congratulation screen replaces the
		// buttons.
		if (ApplicationManager.instance.GetLevelData().currentLevel == LevelData.levelCount - 1)
		{
			MainGameGUI.instance.congratulationGui.SetVisible(true);
		}
		else
		{
			MainGameGUI.instance.levelCompleteGui.levelCompleteButtonFrame.SetVisible(true);
		}
	}
	
	IEnumerator CoroutineShowButtons()
	{
		yield return new WaitForSeconds(0.5f);
		ShowButtons();
	}
}
