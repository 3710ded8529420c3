/*
 * Shows or hides the crash screen. Showing it plays the laughter clip once, stops the background
 * music and marks the game end in the comment system. With hideAtStart set, the first Update hides
 * the screen once and clears the flag.
 */
using UnityEngine;

public class LevelCrashedController : MonoBehaviour
{
	GuiHideController hideCtrl;
	public bool hideAtStart = false;
	
	public LevelCrashedButtonController levelCrashedButtonFrame;
	
	AudioSource sfx;
	AudioSource BGM;
	
	bool isVisible = true;
	
	void Awake()
	{
		hideCtrl = GetComponent<GuiHideController>();

		sfx = SoundManager.instance.GetSfxSource("Laughters_Sound");
		BGM = SoundManager.instance.music;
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

	public void SetVisible(bool state)
	{
		hideCtrl.Hide = !state;
		// The hierarchy is switched as well as hideCtrl, so a hidden screen is fully inactive.
		gameObject.SetActiveRecursively(state);
		
		isVisible = state;
		
		// The sound and game-end steps run only on show; hiding is silent.
		if (state)
		{
			sfx.PlayOneShot(sfx.clip);
			BGM.Stop();
			ApplicationManager.instance.GetCommentSystem().SetGameEndNow();
		}
	}
	
	public bool IsVisible()
	{
		return isVisible;
	}
	
	public void SetEnable(bool state)
	{
	}
}
