/*
 * Shows or hides a panel through its GuiHideController and by activating or deactivating its whole
 * object tree, and each time it is shown it puts the win clip on the shared music source and plays
 * it. With hideAtStart set, the first Update that finds the panel visible hides it.
 */
using UnityEngine;
using System.Collections;

public class CongratulationController : MonoBehaviour, IToggledGui {

	public bool hideAtStart = false;
	public AudioClip winMusicClip;
	
	AudioSource BGM;
	GuiHideController hideCtrl;
	bool isVisible = true;
	
	void Awake ()
	{
		hideCtrl = GetComponent<GuiHideController>();
		BGM = SoundManager.instance.music;
	}
	
	void Start () 
	{
	}
	
	void Update () {
		//需要开始时隐藏的话，隐藏
		if (hideAtStart && isVisible == true) {
			SetVisible (false);
			// Cleared so that a later SetVisible(true) is not undone on the next frame.
			hideAtStart = false;
		}
	}
	#region IToggledGui implementation
	public void SetVisible (bool state)
	{
		hideCtrl.Hide = !state;
		gameObject.SetActiveRecursively(state);
		isVisible = state;
		
		if (state == true)
		{
			BGM.clip = winMusicClip;
			BGM.Play();
		}
	}
	public bool IsVisible ()
	{
		return isVisible;
	}
	public void SetEnable (bool state)
	{
	}
	#endregion
	
	//为了显示消失动画效果
	IEnumerator CoroutineHideAtStart()
	{
		yield return new WaitForEndOfFrame();
		if (hideAtStart) {
			SetVisible (false);
		} else {
			SetVisible (true);
		}
	}
}
