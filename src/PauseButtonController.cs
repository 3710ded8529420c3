/*
 * Scales the pause button and its screen anchoring by a factor, and opens the pause panel when the
 * button is pressed in the main game. Start records the full-size width, height, local position
 * and screen-relative offset once. Resize always multiplies those stored values, so repeated calls
 * don't compound.
 */
using UnityEngine;
using System.Collections;

public class PauseButtonController : MonoBehaviour, IToggledGui
{
	public UIButton pauseButton;
	private GuiScreenReposition screenRepos;
	private float maxWidth = 0f;
	private float maxHeight = 0f;
	private Vector3 maxLocalPosPause = Vector3.zero;
	private Vector3 maxScreenReposition = Vector3.zero;
	
	private void Awake() {
		screenRepos = GetComponent<GuiScreenReposition>();
	}
	
	// Use this for initialization
	private void Start () {
		maxWidth = pauseButton.width;
		maxHeight = pauseButton.height;
		maxLocalPosPause = pauseButton.transform.localPosition;
		maxScreenReposition = screenRepos.screenRelativePosition;
	}
	
	// Update is called once per frame
	private void Update () {
	}
	
	public void Resize(float size) {
		// Example: size 0.5 turns a stored 100x100 button into 50x50 and halves its stored
		// offsets. Before Start runs, the stored values are all zero.
		pauseButton.SetSize(maxWidth * size, maxHeight * size);
		pauseButton.transform.localPosition = maxLocalPosPause * size;
		screenRepos.screenRelativePosition = maxScreenReposition * size;
		screenRepos.Reposition();
	}
	
	public void SetVisible(bool state) {
		pauseButton.Hide(!state);
	}
	public bool IsVisible() {
		return !pauseButton.IsHidden();
	}

	public void SetEnable(bool state) {
		pauseButton.controlIsEnabled = state;
	}
	
	private void OnPauseButton() {
		// Presses outside the "mainGame" scene are ignored.
		if (Application.loadedLevelName == "mainGame") {
			StartCoroutine(CoroutinePause());
		}
	}
	private IEnumerator CoroutinePause() {
		yield return 0;
		MainGameGUI.instance.levelPausedGui.SetVisible(true);
	}
}
