/*
 * Handles the pause menu buttons, deferring each action by one frame through a coroutine. Options
 * and quit open their dialogs with this frame passed in, and back hides the pause screen through
 * MainGameGUI. Retry reloads mainGame directly; when an ad plugin is active, it first records
 * RETRY, shows a full-screen ad and disables the buttons, leaving MainGameGUI.OnAdFinished to
 * reload the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelPausedButtonController : MonoBehaviour, IToggledGui
{
	public UIButton optionButton;
	public UIButton backButton;
	public UIButton retryButton;
	public UIButton quitButton;
	
	public GuiHideController hideCtrl;
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public void SetVisible(bool state)
	{
		hideCtrl.HideImmediately(!state);
		// Unlike the crash frame, this also switches the object hierarchy on or off.
		gameObject.SetActiveRecursively(state);
	}
	
	public bool IsVisible()
	{
		return !hideCtrl.Hide;
	}
	
	public void SetEnable(bool state)
	{
		optionButton.controlIsEnabled = state;
		backButton.controlIsEnabled = state;
		retryButton.controlIsEnabled = state;
		quitButton.controlIsEnabled = state;
	}
	
	void OnOptionButton()
	{
		StartCoroutine(CoroutineOption());
	}
	
	IEnumerator CoroutineOption()
	{
		// yield return 0 waits a frame, which still passes while the pause screen holds timeScale
		// at 0, unlike WaitForSeconds.
		yield return 0;
		
		OptionController.instance.Show(this);
	}
	
	void OnBackButton()
	{
		StartCoroutine(CoroutineBack());
	}
	
	IEnumerator CoroutineBack()
	{
		yield return 0;
		MainGameGUI.instance.levelPausedGui.SetVisible(false);
	}
	
	void OnQuitButton()
	{
		StartCoroutine(CoroutineQuit());
	}
	
	IEnumerator CoroutineQuit()
	{
		yield return 0;
		
		GameQuitConfirmController.instance.Show(this);
	}
	
	void OnRetryButton()
	{
		StartCoroutine(CoroutineRetry());
	}
	
	IEnumerator CoroutineRetry()
	{
		yield return 0;

		if (PluginManager.Exists() && PluginManager.instance.isAdActive)
		{
			MainGameGUI.instance.adFinishType = MainGameGUI.eAdFinishedType.RETRY;
			PluginManager.instance.ActivateAdFull();
			// Disabling the buttons stops further presses from starting another ad or reload while
			// the ad is up.
			SetEnable(false);
		}
		else
		{
			Application.LoadLevel ("mainGame");
		}
	}
}
