/*
 * Drives the level-complete screen. Showing it plays the applause clip once, stops the background
 * music, marks the game end in the comment system and, two seconds later, starts the score frame's
 * tally. Visibility is applied both through the attached GuiHideController and by switching the
 * whole object hierarchy on or off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelCompleteController : MonoBehaviour, IToggledGui
{
	GuiHideController hideCtrl;
	public bool hideAtStart = false;

	AudioSource sfx;
	AudioSource BGM;

	public LevelCompleteButtonController levelCompleteButtonFrame;
	public LevelCompleteStarController levelCompleteStarFrame;
	public LevelCompleteScoreController levelCompleteScoreFrame;
	public PackedSprite newRecordSprite;
	
	bool isVisible = true;

	void Awake()
	{
		hideCtrl = GetComponent<GuiHideController>();

		sfx = SoundManager.instance.GetSfxSource("Applause_Sound");
		BGM = SoundManager.instance.music;
	}

	// Use this for initialization
	void Start()
	{
		// hide buttons
		levelCompleteButtonFrame.SetVisible(false);
	}
	
	// Update is called once per frame
	void Update()
	{
		// With hideAtStart set, the first Update hides the screen once and clears the flag, so
		// later SetVisible(true) calls are not undone.
		if (hideAtStart && isVisible)
		{
			SetVisible(false);
			hideAtStart = false;
		}
	}

	public void SetVisible(bool state)
	{
		hideCtrl.Hide = !state;
		// The object is reactivated before StartSequence runs, because Unity cannot start a
		// coroutine on an inactive object.
		gameObject.SetActiveRecursively(state);
		if (state)
		{
			StartSequence();
			ApplicationManager.instance.GetCommentSystem().SetGameEndNow();
		}
		isVisible = state;
	}

	public bool IsVisible()
	{
		return isVisible;
	}

	public void SetEnable(bool state)
	{
	}

	// coroutine hideAtStart when initialize
	IEnumerator CoroutineHideAtStart()
	{
		yield return new WaitForEndOfFrame();
		if (hideAtStart)
			SetVisible(false);
		else
			SetVisible(true);
	}

	// score animation start sequence
	void StartSequence()
	{
		sfx.PlayOneShot(sfx.clip);
		BGM.Stop();
		StartCoroutine(CoStartSequence());
	}

	IEnumerator CoStartSequence()
	{
		yield return new WaitForSeconds(2.0f);
		// The star frame shows the buttons again once its star animation ends.
		levelCompleteButtonFrame.SetVisible(false);	// buttons are hidden when calculate score
		levelCompleteScoreFrame.StartScoreAnimation();
	}
}
