/*
 * Enabling passes the state to the gameplay buttons and starts the timer, while disabling stops
 * it. SetVisible does nothing, and IsVisible always reports true.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour, IToggledGui 
{
	public GamePlayButtonsController gamePlayButtons;
	public Timer timerFrame;
	public CoinFrame coinFrame;
	
	void Start () {
	}
	
	void Update () {
	}
	#region IToggledGui implementation

	public void SetVisible (bool state)
	{
	}
	public bool IsVisible ()
	{
		return true;
	}
	public void SetEnable (bool state)
	{
		gamePlayButtons.SetEnable(state);
		if (state == true) {
			timerFrame.StartTimer();
		} else {
			timerFrame.StopTimer();
		}
	}
	#endregion
}
