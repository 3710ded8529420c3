/*
 * Drives a retry button and a quit button, which both start enabled. Quit waits one frame, then
 * shows the quit confirmation with this component passed in; retry waits 0.6 seconds, then loads
 * the mainGame scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CongratulationButtonController : MonoBehaviour, IToggledGui 
{
	public UIButton retryButton;
	public UIButton quitButton;
	
	void Start () {
		SetEnable(true);
	}
	
	void Update () {
	
	}
	
	private void OnQuitButton()
	{
		StartCoroutine(CoroutineQuit());
	}
	
	IEnumerator CoroutineQuit()
	{
		yield return 0;
		GameQuitConfirmController.instance.Show(this);
	}
	private void OnRetryButton()
	{
		StartCoroutine(CoroutineRetry());
	}
	
	IEnumerator CoroutineRetry()
	{
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel("mainGame");
	}
	
	#region IToggledGui implementation
	public void SetVisible (bool state)
	{
		quitButton.Hide(!state);
		retryButton.Hide(!state);
	}
	public bool IsVisible ()
	{
		// Always true, even after SetVisible(false) has hidden both buttons.
		return true;
	}
	public void SetEnable (bool state)
	{
		quitButton.controlIsEnabled = state;
		retryButton.controlIsEnabled = state;
	}
	#endregion
}
