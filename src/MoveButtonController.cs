/*
 * Links the on-screen forward and reverse buttons with GameInput while the mainGame scene is
 * loaded. When GUI input is on, the buttons' ACTIVE state sets ForwardBackward to 1, -1 or 0.
 * Otherwise the buttons mirror the current ForwardBackward value. Start records the buttons'
 * initial size and positions and the screen offset as full-size references for Resize.
 */
using UnityEngine;

public class MoveButtonController : MonoBehaviour, IToggledGui
{
	public UIButton moveForwardButton;
	public UIButton moveReverseButton;
	
	// for layout post proccessing
	GuiScreenReposition scrReposition;
	float maxWidth;
	float maxHeight;
	Vector3 maxLocalPosForward;
	Vector3 maxLocalPosReverse;
	Vector3 maxScreenReposition;
	
	// Use this for initialization
	void Awake()
	{
		scrReposition = GetComponent<GuiScreenReposition>();
	}

	void Start()
	{
		maxWidth = moveForwardButton.width;
		maxHeight = moveForwardButton.height;
		maxLocalPosForward = moveForwardButton.transform.localPosition;
		maxLocalPosReverse = moveReverseButton.transform.localPosition;
		maxScreenReposition = scrReposition.screenRelativePosition;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Application.loadedLevelName == "mainGame")
		{
			if (GameInput.instance.useGUIasInput)
			{
				// Forward is checked first, so it wins if both buttons are ACTIVE.
				if (moveForwardButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
				{
					GameInput.instance.ForwardBackward = 1.0f;
				}
				else if (moveReverseButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
				{
					GameInput.instance.ForwardBackward = -1.0f;
				}
				else
				{
					GameInput.instance.ForwardBackward = 0.0f;
				}
			}
			else
			{
				// Only the sign matters here: any positive value lights forward and any negative
				// value lights reverse.
				if (GameInput.instance.ForwardBackward > 0.0f)
				{
					moveForwardButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
					moveReverseButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
				else if (GameInput.instance.ForwardBackward < 0.0f)
				{
					moveReverseButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
					moveForwardButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
				else
				{
					moveForwardButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
					moveReverseButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
			}
		}
	}
	
	public void OnButtonMoveReverse()
	{
		if (GameInput.instance.useGUIasInput)
		{
		}
	}
	
	public void OnButtonMoveForward()
	{
		if (GameInput.instance.useGUIasInput)
		{
		}
	}
	
	/// <summary>
	/// Scales from the values captured in Start, so repeated calls do not compound. Example: a
	/// 200×100 button with size 0.5 becomes 100×50, and its local position halves. It must run
	/// after Start.
	/// </summary>
	public void Resize(float size)
	{
		moveForwardButton.SetSize(maxWidth * size, maxHeight * size);
		moveReverseButton.SetSize(maxWidth * size, maxHeight * size);

		moveForwardButton.transform.localPosition = maxLocalPosForward * size;
		moveReverseButton.transform.localPosition = maxLocalPosReverse * size;
		scrReposition.screenRelativePosition = maxScreenReposition * size;
		// Reposition applies the scaled screen offset immediately instead of waiting for the
		// component's own update.
		scrReposition.Reposition();
	}

	public void SetVisible(bool state)
	{
		moveForwardButton.Hide(!state);
		moveReverseButton.Hide(!state);
	}
	
	public bool IsVisible()
	{
		// Reads only the forward button; SetVisible always hides both together.
		return !moveForwardButton.IsHidden();
	}

	public void SetEnable(bool state)
	{
		moveForwardButton.controlIsEnabled = state;
		moveReverseButton.controlIsEnabled = state;
	}
}
