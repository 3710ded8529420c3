/*
 * Decides when to ask the player for a comment by tracking play time within a rolling week,
 * persisted through PlayerPrefs. Awake loads the saved state and starts a new week, zeroing the
 * counted seconds, once more than six days have passed since the stored warning date. Game
 * sessions are timed by pairing SetGameStartNow with SetGameEndNow, and CheckInternet updates the
 * connection flag asynchronously. IsNeedToComment combines that flag, the counted seconds and
 * whether the player already commented.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Collections;

public class CommentSystem : MonoBehaviour {
	
	//	Comment Warning Shown
	private int commentWarningYear;
	private int commentWarningMonth;
	private int commentWarningDay;
	
	//	Last timestamp
	private DateTime lastCommentWarningDate = DateTime.MinValue;
	private DateTime gameStartDateTime = DateTime.MinValue;
	private DateTime gameEndDateTime = DateTime.MinValue;
	private float elapsedPlayingSecondsInAweek = 0;
	private bool hasCommented = false;
	private DateTime currentDate;
	private bool isConnected = false;
	private float pingDeltaTime = 5.0f; 
	
	void Awake() {
		LoadAll();
		currentDate = DateTime.Now;
		// With no saved date, today becomes the start of the week.
		if( lastCommentWarningDate == DateTime.MinValue )
		{
			SetLastCommentWarningDate(currentDate);
		}
		
		long deltaTicks = currentDate.Ticks - lastCommentWarningDate.Ticks;
		TimeSpan deltaTime = new TimeSpan(deltaTicks);
		// Example: a saved date of day 1 loads as midnight, and day 8 at 09:00 gives 7 whole days,
		// so the week restarts. Day 7 at 23:59 gives 6, so it does not.
		int deltaDays = deltaTime.Days;
		if(deltaDays > 6)
		{
			SetLastCommentWarningDate(currentDate);
			elapsedPlayingSecondsInAweek =0;
			SaveElapsedPlayingSecondsInAweek();
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// The date is saved as three separate int keys, so only year, month and day survive a reload;
	/// the in-memory value keeps the time of day.
	/// </summary>
	public void SetLastCommentWarningDate( DateTime dateTime )
	{
		lastCommentWarningDate = dateTime;
		commentWarningYear = dateTime.Year;
		commentWarningMonth = dateTime.Month;
		commentWarningDay = dateTime.Day;
		SaveCommentWarningYear();
		SaveCommentWarningMonth();
		SaveCommentWarningDay();
	}
	
	public void LoadLastCommentWarningDate()
	{
		LoadCommentWarningYear();
		LoadCommentWarningMonth();
		LoadCommentWarningDay();
		// All three keys default to 0 when never saved, so a zero sum marks a missing date.
		if(commentWarningYear +commentWarningMonth+commentWarningDay ==0)
		{
			lastCommentWarningDate = DateTime.MinValue;
		}
		else
		{
			lastCommentWarningDate = new DateTime(commentWarningYear,commentWarningMonth,commentWarningDay);
		}
	}
	
	public DateTime LastCommentWarningDate
	{
		set
		{
			lastCommentWarningDate = value;
		}
		get
		{
			return lastCommentWarningDate;
		}
	}
	
	public float ElapsedPlayingSecondsInAweek
	{
		set
		{
			elapsedPlayingSecondsInAweek = value;
		}
		get
		{
			return elapsedPlayingSecondsInAweek;
		}
	}
	
	public bool HasCommented
	{
		set
		{
			hasCommented = value;
		}
		get
		{
			return hasCommented;
		}
	}

	
	public void SaveAll()
	{
		SaveCommentWarningYear();
		SaveCommentWarningMonth();
		SaveCommentWarningDay();
		SaveElapsedPlayingSecondsInAweek();
		SaveHasCommented();
	}
	
	public void LoadAll()
	{
		LoadLastCommentWarningDate();
		LoadElapsedPlayingSecondsInAweek();
		LoadHasCommented();
	}
	
	public void SaveCommentWarningYear()
	{
		PlayerPrefs.SetInt("commentWarningYear", commentWarningYear);
		PlayerPrefs.Save();
	}

	public void LoadCommentWarningYear()
	{
		commentWarningYear = PlayerPrefs.GetInt("commentWarningYear", 0);
	}
	
	public void SaveCommentWarningMonth()
	{
		PlayerPrefs.SetInt("commentWarningMonth", commentWarningMonth);
		PlayerPrefs.Save();
	}

	public void LoadCommentWarningMonth()
	{
		commentWarningMonth = PlayerPrefs.GetInt("commentWarningMonth", 0);
	}
	
	public void SaveCommentWarningDay()
	{
		PlayerPrefs.SetInt("commentWarningDay", commentWarningDay);
		PlayerPrefs.Save();
	}
	
	public void LoadCommentWarningDay()
	{
		commentWarningDay = PlayerPrefs.GetInt("commentWarningDay", 0);
	}
	
	public void SaveElapsedPlayingSecondsInAweek()
	{		
		PlayerPrefs.SetFloat("elapsedPlayingSecondsInAweek",elapsedPlayingSecondsInAweek);
		PlayerPrefs.Save();
	}
	
	public void LoadElapsedPlayingSecondsInAweek()
	{		
		elapsedPlayingSecondsInAweek = PlayerPrefs.GetFloat("elapsedPlayingSecondsInAweek",0);
	}
	
	public void SaveHasCommented()
	{		
		PlayerPrefsX.SetBool("hasCommented",hasCommented);
		PlayerPrefs.Save();
	}
	
	public void LoadHasCommented()
	{		
		hasCommented = PlayerPrefsX.GetBool("hasCommented",false);
	}
	
	public bool IsConnectedToInternet()
	{
		return isConnected;
	}
	
	public void CheckInternet()
	{
		StartCoroutine(TestConnection());
	}
	
	/// <summary>
	/// isConnected stays false until this request finishes, so IsNeedToComment returns false before
	/// the first CheckInternet completes. Any request error counts as offline.
	/// </summary>
	IEnumerator TestConnection() {
		string pingAddress = "http://play.google.com"; 
		WWW testPing = new WWW(pingAddress);
		
		yield return testPing;
		
		isConnected = String.IsNullOrEmpty(testPing.error);
		Debug.Log("isConnected: "+isConnected+". Error: "+testPing.error);
		testPing.Dispose();
	}
	
	public bool IsNeedToComment()
	{
		// With 600 seconds, a comment is asked for only after ten minutes of play in the current
		// week.
		if(!hasCommented && isConnected &&elapsedPlayingSecondsInAweek >= checkCommentSeconds)
		{
			return true;
		}
		return false;
	}
	
	float checkCommentSeconds = 600f;
	
	public void SetGameStartNow()
	{
		gameStartDateTime = DateTime.Now;
	}
	
	/// <summary>
	/// Adds the time since the last SetGameStartNow and saves it at once. For example, a start at
	/// 10:00:00 and an end at 10:05:30 add 330 seconds.
	/// </summary>
	public void SetGameEndNow()
	{
		gameEndDateTime = DateTime.Now;
		
		long deltaTicks = gameEndDateTime.Ticks - gameStartDateTime.Ticks;
		TimeSpan deltaTime = new TimeSpan(deltaTicks);
		elapsedPlayingSecondsInAweek += (float)deltaTime.TotalSeconds;
		
		SaveElapsedPlayingSecondsInAweek();
	}
	
	/// <summary>
	/// SaveAll rewrites every key, including the three date parts.
	/// </summary>
	void OnApplicationQuit() {
		SaveAll();
	}
	
}
