/*
 * Handles the crash screen's buttons. Quit opens the quit confirmation and passes this frame in.
 * Retry reloads the mainGame scene after 0.6 seconds.
 */
using UnityEngine;
using System.Collections;

public class LevelCrashedButtonController : MonoBehaviour, IToggledGui
{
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
		// Visibility is switched only through hideCtrl, and IsVisible reads it back from
		// hideCtrl.Hide; the object itself stays active.
		hideCtrl.HideImmediately(!state);
	}
	
	public bool IsVisible()
	{
		return !hideCtrl.Hide;
	}

	public void SetEnable(bool state)
	{
		retryButton.controlIsEnabled = state;
		quitButton.controlIsEnabled = state;
	}
	
	void OnQuitButton()
	{
		StartCoroutine(CoroutineQuit());
	}
	
	IEnumerator CoroutineQuit()
	{
		// Waits one frame before opening the confirmation.
		yield return 0;
		
		GameQuitConfirmController.instance.Show(this);
	}
	
	void OnRetryButton()
	{
		StartCoroutine(CoroutineRetry());
	}
	
	IEnumerator CoroutineRetry()
	{
		yield return new WaitForSeconds(0.6f);
		
		Application.LoadLevel ("mainGame");
	}
}
