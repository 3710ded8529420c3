/*
 * Runs the score tally on the level-complete screen. StartScoreAnimation reads the finish, coin
 * and time scores from GameStatistics. A chain of coroutines then reveals each text field half a
 * second apart and drains the three values one after another: finish, then coin, then time.
 * Whatever has been drained is shown as the total. When the time stage ends, stars are evaluated
 * and the total is compared with the stored level record. A higher total is saved, and the star
 * animation follows.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteScoreController : MonoBehaviour, IToggledGui
{
	public SpriteText coinStats;
	public SpriteText coinScore;
	public SpriteText finishReachedScore;
	public SpriteText timeBonusScore;
	public SpriteText totalScore;

	public PackedSprite newRecordSprite;
	
	/// <summary>
	/// These values count down from their maxima while the tally runs; Update copies them into the
	/// text fields every frame.
	/// </summary>
	public int coinScoreValue;
	public int finishReachedScoreValue;
	public int timeBonusScoreValue;
	public int totalScoreValue;
	
	/// <summary>
	/// These are the starting values captured in StartScoreAnimation, and the total is measured
	/// against them.
	/// </summary>
	int coinScoreMax;
	int finishReachedScoreMax;
	int timeBonusScoreMax;

	public enum eCalculationType
	{
		NONE,
		FINISH,
		COIN,
		TIME
	}

	eCalculationType calcType;
	
	AudioSource sfx;
	AudioSource sfxNewRecord;

	/// <summary>
	/// CalcScore does nothing until a CoroutineCalc* stage sets this; each stage clears it when its
	/// value reaches zero.
	/// </summary>
	bool isCalculating;

	void Start()
	{
		SetVisible(false);
		
		sfx = SoundManager.instance.GetSfxSource("Score_Sound");
		sfxNewRecord = SoundManager.instance.GetSfxSource("ScoreBig_Sound");
	}

	void Update()
	{
		// The text is written before CalcScore and the total update, so the display shows the
		// previous frame's values.
		coinScore.Text = coinScoreValue.ToString();
		finishReachedScore.Text = finishReachedScoreValue.ToString();
		timeBonusScore.Text = timeBonusScoreValue.ToString();
		totalScore.Text = totalScoreValue.ToString();
		
		CalcScore();
		
		// Total is the sum drained so far. Example: with maxima 1000/500/300 and finish drained to
		// 400, total = 600 + 0 + 0 = 600.
		totalScoreValue = (finishReachedScoreMax - finishReachedScoreValue) + 
							(coinScoreMax - coinScoreValue) + 
							(timeBonusScoreMax - timeBonusScoreValue);
	}

	public void SetVisible(bool state)
	{
		// Start calls this with false, so every field stays hidden until the reveal coroutines
		// unhide them one by one.
		coinStats.Hide(!state);
		coinScore.Hide(!state);

		finishReachedScore.Hide(!state);
		timeBonusScore.Hide(!state);

		totalScore.Hide(!state);

		newRecordSprite.Hide(!state);
	}
	
	/// <summary>
	/// Always reports visible, whatever the state of the fields.
	/// </summary>
	public bool IsVisible()
	{
		return true;
	}

	public void SetEnable(bool state)
	{
	}

	void CalcScore()
	{
		if (!isCalculating)
			return;
		
		switch (calcType)
		{
			case eCalculationType.NONE:
				break;
			case eCalculationType.FINISH:
			{
				// Drains the finish score at its full amount per second, e.g. max 1000 at
				// deltaTime 0.016 removes 16 per frame. The stage ends only when the value goes
				// below zero.
				finishReachedScoreValue -= (int)(finishReachedScoreMax * Time.deltaTime);
				if (finishReachedScoreValue < 0)
				{
					sfx.Stop();
					finishReachedScoreValue = 0;
					isCalculating = false;
					StartCoroutine(CoroutineCalcCoin());
				}
			}
				break;
			case eCalculationType.COIN:
			{
				// At least 1 is removed per frame, as for the time bonus below.
				coinScoreValue -= (int)Mathf.Max(coinScoreMax * Time.deltaTime, 1.0f);
				if (coinScoreValue <= 0)
				{
					sfx.Stop();
					coinScoreValue = 0;
					isCalculating = false;
					StartCoroutine(CoroutineCalcTime());
				}
			}
				break;
			case eCalculationType.TIME:
			{
				timeBonusScoreValue -= (int)Mathf.Max(timeBonusScoreMax * Time.deltaTime, 1.0f);
				if (timeBonusScoreValue <= 0)
				{
					sfx.Stop();
					timeBonusScoreValue = 0;
					isCalculating = false;
					StartCoroutine(CoroutineCheckNewRecord());
				}
			}
				break;
		}
	}
	
	public void StartScoreAnimation()
	{
		coinScoreMax = coinScoreValue = GameStatistics.instance.GetCoinScore();
		finishReachedScoreMax = finishReachedScoreValue = GameStatistics.instance.GetFinishScore();
		timeBonusScoreMax = timeBonusScoreValue = GameStatistics.instance.GetTimeScore();
		
		// Example: with coinHas 7 and coinTotal 10, this shows "7 < of 10 >".
		coinStats.Text = GameStatistics.instance.coinHas.ToString() + " < of " + GameStatistics.instance.coinTotal.ToString() + " >";
		
		StartCoroutine(CoroutineShowFinishScore());
	}
	
	IEnumerator CoroutineShowFinishScore()
	{
		yield return new WaitForSeconds(1.0f);
		
		sfx.PlayOneShot(sfx.clip);
		finishReachedScore.Hide(false);

		StartCoroutine(CoroutineShowCoinStats());
	}
	
	IEnumerator CoroutineShowCoinStats()
	{
		yield return new WaitForSeconds(0.5f);
		
		sfx.PlayOneShot(sfx.clip);
		coinStats.Hide(false);

		StartCoroutine(CoroutineShowCoinScore());
	}

	IEnumerator CoroutineShowCoinScore()
	{
		yield return new WaitForSeconds(0.5f);
		
		sfx.PlayOneShot(sfx.clip);
		coinScore.Hide(false);

		StartCoroutine(CoroutineShowTimeScore());
	}

	IEnumerator CoroutineShowTimeScore()
	{
		yield return new WaitForSeconds(0.5f);
		
		sfx.PlayOneShot(sfx.clip);
		timeBonusScore.Hide(false);

		StartCoroutine(CoroutineShowTotalScore());
	}

	IEnumerator CoroutineShowTotalScore()
	{
		yield return new WaitForSeconds(0.5f);

		sfx.PlayOneShot(sfx.clip);
		totalScore.Hide(false);

		StartCoroutine(CoroutineCalcFinish());
	}

	IEnumerator CoroutineCalcFinish()
	{
		yield return new WaitForSeconds(0.5f);
		
		// Loop is set so the score sound keeps playing through the stage until the stage's
		// completion branch stops it.
		sfx.Play();
		sfx.loop = true;
		calcType = eCalculationType.FINISH;
		isCalculating = true;
	}

	IEnumerator CoroutineCalcCoin()
	{
		yield return new WaitForSeconds(0.5f);
		
		sfx.Play();
		sfx.loop = true;
		calcType = eCalculationType.COIN;
		isCalculating = true;
	}

	IEnumerator CoroutineCalcTime()
	{
		yield return new WaitForSeconds(0.5f);
		
		sfx.Play();
		sfx.loop = true;
		calcType = eCalculationType.TIME;
		isCalculating = true;
	}

	IEnumerator CoroutineCheckNewRecord()
	{
		yield return new WaitForSeconds(0.5f);
		
		SoundManager.instance.StopAllSfx();
		
		// Stars are checked here, before the record comparison, so GetStarCount below includes the
		// stars earned this run.
		MainGameGUI.instance.levelCompleteGui.levelCompleteStarFrame.CheckStars();
		
		calcType = eCalculationType.NONE;
		
		// compare to record
		int curLvl = ApplicationManager.instance.GetLevelData().currentLevel;
		// Only a strictly higher total counts as a record. In that case the star animation waits
		// one second behind the new-record sound. Otherwise it starts at once.
		if (ApplicationManager.instance.GetLevelData().GetLevelPoints(curLvl) < totalScoreValue)
		{
			newRecordSprite.Hide(false);
			
			StartCoroutine(CoroutineAnimStars());
			
			sfxNewRecord.PlayOneShot(sfxNewRecord.clip);
			sfxNewRecord.loop = false;
			
			// new record, save
			int stars = MainGameGUI.instance.levelCompleteGui.levelCompleteStarFrame.GetStarCount();
			ApplicationManager.instance.GetLevelData().UpdateLevelData(curLvl, stars, totalScoreValue);
			ApplicationManager.instance.GetLevelData().Save();
		}
		else
		{
			AnimStars();
		}
	}
	
	void AnimStars()
	{
		MainGameGUI.instance.levelCompleteGui.levelCompleteStarFrame.StartStarAnimation();
	}

	IEnumerator CoroutineAnimStars()
	{
		yield return new WaitForSeconds(1.0f);
		AnimStars();
	}
}
