/*
 * Shows and hides the pause screen and freezes the game while it is up. Showing sets
 * Time.timeScale to 0 and hiding restores 1, and gameplay input is switched the opposite way while
 * the game is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelPausedController : MonoBehaviour, IToggledGui
{
	public LevelPausedButtonController levelPausedButtonFrame;
	
	GuiHideController hideCtrl;
	public bool hideAtStart = false;

	bool isVisible = true;

	void Awake()
	{
		hideCtrl = GetComponent<GuiHideController>();
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (hideAtStart && isVisible)
		{
			SetVisible(false);
			hideAtStart = false;
		}
	}

	void OnDestroy()
	{
		// Restores normal time when the screen is destroyed, for example on a scene reload from
		// the pause menu, so the next scene does not start frozen.
		Time.timeScale = 1.0f;
	}

	public void SetVisible(bool state)
	{
		// disable game play input
		if (GameManager.instance.GameRunning)
		{
			MainGameGUI.instance.gamePlayGui.SetEnable(!state);
		}
		
		
		if (state)
		{
			// freeze game
			Time.timeScale = 0.0f;
		}
		else
		{
			Time.timeScale = 1.0f;
		}
		
		hideCtrl.Hide = !state;
		gameObject.SetActiveRecursively(state);
		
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
}
