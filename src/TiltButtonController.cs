/*
 * Links two on-screen tilt buttons with the shared GameInput left/right axis, and resizes them for
 * the screen. In the main game scene, Update works in one of two ways. When GUI input is on, it
 * writes the axis from whichever button is held. Otherwise it mirrors the axis back onto the
 * buttons' visual state. Start must run before Resize, because Resize scales the sizes and
 * positions captured there.
 */
using UnityEngine;

public class TiltButtonController : MonoBehaviour, IToggledGui
{
	public UIButton tiltFrontButton;
	public UIButton tiltBackButton;
	private GuiScreenReposition scrReposition;
	
	private float maxWidth = 0f;
	private float maxHeight = 0f;
	private Vector3 maxLocalPosFront = Vector3.zero;
	private Vector3 maxLocalPosBack = Vector3.zero;
	private Vector3 maxScreenReposition = Vector3.zero;
	
	private void Awake() {
		scrReposition = GetComponent<GuiScreenReposition>();
	}
	
	// Use this for initialization
	private void Start () {
		maxWidth = tiltFrontButton.width;
		maxHeight = tiltFrontButton.height;
		maxLocalPosFront = tiltFrontButton.transform.localPosition;
		maxLocalPosBack = tiltBackButton.transform.localPosition;
		maxScreenReposition = scrReposition.screenRelativePosition;
	}
	
	// Update is called once per frame
	private void Update () {
		if (Application.loadedLevelName == "mainGame") {
			if (GameInput.instance.useGUIasInput) {
				// The front button wins: if both buttons are active, RightLeft becomes 1.
				if (tiltFrontButton.controlState == UIButton.CONTROL_STATE.ACTIVE) {
					GameInput.instance.RightLeft = 1f;
				}
				else if (tiltBackButton.controlState == UIButton.CONTROL_STATE.ACTIVE) {
					GameInput.instance.RightLeft = -1f;
				}
				else {
					GameInput.instance.RightLeft = 0f;
				}
			}
			else {				
				// Only the sign of RightLeft matters here. For example, 0.3 highlights the front
				// button and resets the back one.
				if (GameInput.instance.RightLeft > 0f) {
					tiltFrontButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
					tiltBackButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
				else if (GameInput.instance.RightLeft < 0f) {
					tiltBackButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
					tiltFrontButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
				else {
					tiltFrontButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
					tiltBackButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
			}
		}
	}
	
	public void OnButtonTiltFront() {
		if (GameInput.instance.useGUIasInput) {
		}
	}
	public void OnButtonTiltBack() {
		if (GameInput.instance.useGUIasInput) {
		}
	}
	
	public void Resize(float size) {
		tiltFrontButton.SetSize(maxWidth * size, maxHeight * size);
		// Both buttons get the front button's captured size, so they always stay equal.
		tiltBackButton.SetSize(maxWidth * size, maxHeight * size);
		tiltFrontButton.transform.localPosition = maxLocalPosFront * size;
		tiltBackButton.transform.localPosition = maxLocalPosBack * size;
		scrReposition.screenRelativePosition = maxScreenReposition * size;
		scrReposition.Reposition();
	}
	
	public void SetVisible(bool state) {
		tiltFrontButton.Hide(!state);
		tiltBackButton.Hide(!state);
	}
	public bool IsVisible() {
		// Visibility is read from the front button alone. SetVisible always changes both buttons
		// together.
		return !tiltFrontButton.IsHidden();
	}
	
	public void SetEnable(bool state) {
		tiltBackButton.controlIsEnabled = state;
		tiltFrontButton.controlIsEnabled = state;
	}
}
