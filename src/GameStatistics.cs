/*
 * Holds one level's score inputs (the timer's current time, coins collected out of a total, and a
 * finished flag) and turns them into separate score parts that a caller adds up. Other code
 * reaches it through the lazy singleton accessor, which finds the scene object, runs its Awake
 * early and caches it until OnDestroy clears the cache. Each frame Update copies the GameManager
 * timer's time. Once hasFinished is set it also stops that timer, so the time score is fixed at
 * the moment of finishing.
 */
using UnityEngine;

public class GameStatistics : MonoBehaviour
{
	public float score;
	public float time;
	public int coinHas = 0;
	public int coinTotal = 7;
	public bool hasFinished = false;
	
	//========================================================================SINGLETON CLASS CODE BEGIN==============================================
	private static GameStatistics s_Instance = null;
	public static GameStatistics instance { 
		get {
			// Calling Awake here registers the object before Unity does. The m_awake guard then
			// makes Unity's own later Awake return early, so it does not see s_Instance already
			// set and destroy itself.
			if (s_Instance == null) {
	    		GameStatistics instance = FindObjectOfType(typeof(GameStatistics)) as GameStatistics;
				if(instance!=null)
					instance.Awake();
	    		s_Instance = instance;
	    		if (s_Instance == null && Application.isEditor)
					Debug.LogError( "Could not locate a GameStatistics object. You have to have exactly one GameStatistics in the scene." );
			}
			return s_Instance;
		}
	}
	/// <summary>
	/// Does the same lookup as the accessor but logs nothing, returning false when no
	/// GameStatistics is in the scene.
	/// </summary>
	public static bool Exists(){
		if (s_Instance == null) {
			GameStatistics instance = FindObjectOfType(typeof(GameStatistics)) as GameStatistics;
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
	    // A second GameStatistics logs an error and destroys its own game object, leaving the
	    // first one registered.
	    if (s_Instance != null) {
			Debug.LogError( "You can only have one instance of this singleton object in existence. Deleting!" );
			Destroy(gameObject);
			return;
		}
		else {
    		s_Instance = this;
		}
	}
	//========================================================================SINGLETON CLASS CODE END==================================================

	void Start () {
		if(m_started)
			return;
		m_started = true;
	}
	
	void Update()
	{
		time = GameManager.instance.timer.CurrentTime;
		
		if(hasFinished == true) {
			GameManager.instance.timer.StopTimer();
		}
	}
	
	public int GetFinishScore()
	{
		int score = 0;
		if(hasFinished == true) {
			score = 2000;
		}
		return score;
	}
	
	/// <summary>
	/// Each coin is worth 100, plus a 1000 bonus when every coin is held. For example, 5 of 7 gives
	/// 500, and 7 of 7 gives 700 + 1000 = 1700.
	/// </summary>
	public int GetCoinScore()
	{
		int score = coinHas * 100;
		if(coinHas == coinTotal) {
			score += 1000;
		}
		return score;
	}
	
	public int GetTimeScore()
	{
		int score = 0;
		// Any time at or below 0.009 scores 0. Otherwise the int cast truncates, so 42.57 × 250 =
		// 10642.5 gives 10642.
		if(time > 0.009f) {
			score = (int) (time * 250);
		}
		
		return score;
	}
}
