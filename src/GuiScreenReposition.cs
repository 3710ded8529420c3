using UnityEngine;

/// <summary>
/// Used to reposition a GUI. When the GUI has an instance of this class,
/// is use to position this gui relative to the screen, instead of 
/// giving the position directly
/// </summary>
public class GuiScreenReposition : MonoBehaviour
{
	#region enum
	public enum eRelativePoint {
		CENTER,
		TOP_LEFT,
		TOP_MIDDLE,
		TOP_RIGHT,
		MIDDLE_RIGHT,
		BOTTOM_RIGHT,
		BOTTOM_MIDDLE,
		BOTTOM_LEFT,
		MIDDLE_LEFT
	}
	#endregion
	
#region attributes
	
	public eRelativePoint relativePoint;
	public bool isRelativeToScreen = true;
	public Vector3 screenRelativePosition = Vector3.zero;
	public bool setPositionAtStart = true;
	
	Camera guiRenderCamera;
	
	float halfScrHeight;
	float halfScrWidth;
	
	float textureOffsetX = 0f;
	float textureOffsetY = 0f;
#endregion
	
#region unity function
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		// The cameras must be rescaled before orthographicSize is read below, or the screen edges
		// would use the size before rescaling.
		GuiCameraRescale.Instance.Rescale();
		guiRenderCamera = UIManager.instance.rayCamera;
		
		halfScrHeight = guiRenderCamera.orthographicSize;
		// Half the width is half the height times the aspect. Example: size 432 at aspect 1.333
		// gives a half-width of 576.
		halfScrWidth = halfScrHeight*guiRenderCamera.aspect;
		
		// This runs in Awake, so the object is placed before GuiHideController.Start records it as
		// the show position.
		Reposition();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	}
#endregion
	
#region custom functions
	/// <summary>
	/// This function is called by the Awake method
	/// It repositions the gui, giving it a position according
	/// to the screen and also how far it is from the screen border.
	/// </summary>
	public void Reposition() {
		SetOffsets();
		
		if (setPositionAtStart) {
			transform.position = GetPosition();
		}
	}
	
	/// <summary>
	/// Sets the offsets. By "offset" I mean the distance between the guiPosition 
	/// and the side of the screen the gui is close to. The offset is mesured from 
	/// the middle of the screen, and is either half the width or half the height.
	/// </summary>
	void SetOffsets() {
		// Passing true also counts inactive children; the largest sprite width and height set the
		// margin from the screen edge.
		SpriteRoot[] spriteComponents = GetComponentsInChildren<SpriteRoot>(true);
		foreach (SpriteRoot texture in spriteComponents) {
			textureOffsetX = Mathf.Max(textureOffsetX, texture.width);
			textureOffsetY = Mathf.Max(textureOffsetY, texture.height);
		}
		// The offsets are never reset, so a second call halves them again and Reposition gives a
		// different result.
		textureOffsetX /= 2;
		textureOffsetY /= 2;
	}
	
	///<summary>
	/// Finds out depending on the eRelativePoint enumeration
	/// what is the position of the gui.
	/// </summary>
	public Vector3 GetPosition() {
		
		// An eRelativePoint value not handled below returns the origin.
		float x = 0f, y = 0f, z = 0f;
		
		// if not relative to screen, don't do any conversion
		if (!isRelativeToScreen) {
			return transform.position;
		}
		
		switch (relativePoint) {
		case GuiScreenReposition.eRelativePoint.CENTER:
			x = guiRenderCamera.transform.position.x + screenRelativePosition.x;
			y = guiRenderCamera.transform.position.y + screenRelativePosition.y;
			z = transform.position.z + screenRelativePosition.z;
			break;
		case GuiScreenReposition.eRelativePoint.TOP_LEFT:
			// The sprite's half size is added back from the edge, so the sprite's whole edge stays
			// on screen. Example: half-width 576 and sprite width 200 put x at camera - 476.
			x = guiRenderCamera.transform.position.x + screenRelativePosition.x + textureOffsetX - halfScrWidth;
			y = guiRenderCamera.transform.position.y + screenRelativePosition.y - textureOffsetY + halfScrHeight;
			z = transform.position.z + screenRelativePosition.z;
			break;
		case GuiScreenReposition.eRelativePoint.TOP_MIDDLE:
			x = guiRenderCamera.transform.position.x + screenRelativePosition.x;
			y = guiRenderCamera.transform.position.y + screenRelativePosition.y - textureOffsetY + halfScrHeight;
			z = transform.position.z + screenRelativePosition.z;
			break;
		case GuiScreenReposition.eRelativePoint.TOP_RIGHT:
			x = guiRenderCamera.transform.position.x + screenRelativePosition.x - textureOffsetX + halfScrWidth;
			y = guiRenderCamera.transform.position.y + screenRelativePosition.y - textureOffsetY + halfScrHeight;
			z = transform.position.z + screenRelativePosition.z;
			break;
		case GuiScreenReposition.eRelativePoint.MIDDLE_RIGHT:
			x = guiRenderCamera.transform.position.x + screenRelativePosition.x - textureOffsetX + halfScrWidth;
			y = guiRenderCamera.transform.position.y + screenRelativePosition.y;
			z = transform.position.z + screenRelativePosition.z;
			break;
		case GuiScreenReposition.eRelativePoint.BOTTOM_RIGHT:
			x = guiRenderCamera.transform.position.x + screenRelativePosition.x - textureOffsetX + halfScrWidth;
			y = guiRenderCamera.transform.position.y + screenRelativePosition.y + textureOffsetY- halfScrHeight;
			z = transform.position.z + screenRelativePosition.z;
			break;
		case GuiScreenReposition.eRelativePoint.BOTTOM_MIDDLE:
			x = guiRenderCamera.transform.position.x + screenRelativePosition.x;
			y = guiRenderCamera.transform.position.y + screenRelativePosition.y + textureOffsetY- halfScrHeight;
			z = transform.position.z + screenRelativePosition.z;
			break;
		case GuiScreenReposition.eRelativePoint.BOTTOM_LEFT:
			x = guiRenderCamera.transform.position.x + screenRelativePosition.x + textureOffsetX - halfScrWidth;
			y = guiRenderCamera.transform.position.y + screenRelativePosition.y + textureOffsetY- halfScrHeight;
			z = transform.position.z + screenRelativePosition.z;
			break;
		case GuiScreenReposition.eRelativePoint.MIDDLE_LEFT:
			x = guiRenderCamera.transform.position.x + screenRelativePosition.x + textureOffsetX - halfScrWidth;
			y = guiRenderCamera.transform.position.y + screenRelativePosition.y;
			z = transform.position.z + screenRelativePosition.z;
			break;
		}
		
		return new Vector3(x, y, z);
	}
	
	/// <summary>
	/// Position on the screen according to the hiding direction (offscreen).
	/// The values are pretty arbitrary to chech which position would satisfy
	/// us to consider the gui hidden out of the screen.
	/// </summary>
	public Vector3 GetHidePosition(GuiHideController.eHideDirection hideDirection) {
		
		float x = 0f, y = 0f, z = 0f;
		GuiHideController.eHideDirection direction = hideDirection;
		// When setPositionAtStart is false the object has not been moved, so the show point is
		// computed rather than read.
		Vector3 showPosition = transform.position;
		if (setPositionAtStart == false)
			showPosition = GetPosition();
		
		if (direction == GuiHideController.eHideDirection.CLOSEST_RECTSIDE) {
			direction = GetClosestRectSide(showPosition);
		}
		else if (direction == GuiHideController.eHideDirection.CLOSEST_CORNER) {
			direction = GetClosestCorner(showPosition);
		}
		
		// if not relative to screen, don't do any conversion
		if (!isRelativeToScreen) { // not relative to screen, hides to closest offscreen
			float signX = Mathf.Sign(transform.position.x);
			float signY = Mathf.Sign(transform.position.y);
			x = (halfScrWidth + Mathf.Abs(transform.position.x))*signX;
			y = (halfScrHeight + Mathf.Abs(transform.position.y))*signY;
			z = transform.position.z;
		}
		else {
			switch (direction) {
			case GuiHideController.eHideDirection.TOP_LEFT: // hides to upper left corner off screen
				// The extra 1 unit past the half-screen and half-sprite puts the sprite's edge
				// just past the screen edge.
				x = guiRenderCamera.transform.position.x - textureOffsetX - halfScrWidth - 1f;
				y = guiRenderCamera.transform.position.y + textureOffsetY + halfScrHeight + 1f;
				z = showPosition.z;
				break;
			case GuiHideController.eHideDirection.TOP: // hides to up off screen
				x = showPosition.x;
				y = guiRenderCamera.transform.position.y + textureOffsetY + halfScrHeight + 1f;
				z = showPosition.z;
				break;
			case GuiHideController.eHideDirection.TOP_RIGHT: // hides to upper right corner off screen
				x = guiRenderCamera.transform.position.x + textureOffsetX + halfScrWidth + 1f;
				y = guiRenderCamera.transform.position.y + textureOffsetY + halfScrHeight + 1f;
				z = showPosition.z;
				break;
			case GuiHideController.eHideDirection.RIGHT: // hides to the right off screen
				x = guiRenderCamera.transform.position.x + textureOffsetX + halfScrWidth + 1f;
				y = showPosition.y;
				z = showPosition.z;
				break;
			case GuiHideController.eHideDirection.BOTTOM_RIGHT: // hides to bottom rigth off screen
				x = guiRenderCamera.transform.position.x + textureOffsetX + halfScrWidth + 1f;
				y = guiRenderCamera.transform.position.y - textureOffsetY - halfScrHeight - 1f;
				z = showPosition.z;
				break;
			case GuiHideController.eHideDirection.BOTTOM: // hides to bottom off screen
				x = showPosition.x;
				y = guiRenderCamera.transform.position.y - textureOffsetY - halfScrHeight - 1f;
				z = showPosition.z;
				break;
			case GuiHideController.eHideDirection.BOTTOM_LEFT: // hides to bottom left off screen
				x = guiRenderCamera.transform.position.x - textureOffsetX - halfScrWidth - 1f;
				y = guiRenderCamera.transform.position.y - textureOffsetY - halfScrHeight - 1f;
				z = showPosition.z;
				break;
			case GuiHideController.eHideDirection.LEFT: // hides to the left off screen
				x = guiRenderCamera.transform.position.x - textureOffsetX - halfScrWidth - 1f;
				y = showPosition.y;
				z = showPosition.z;
				break;
			}
		}
		return new Vector3(x, y, z);
	}
	
	/// <summary>
	/// Gets the closest rect side. This means will normalize a 
	/// given vector so it will point to left, up, right or down.
	/// </summary>
	/// <returns>
	/// The closest rect side.
	/// </returns>
	public GuiHideController.eHideDirection GetClosestRectSide (Vector3 position) {
		
		float normX = position.x - guiRenderCamera.transform.position.x;
		float normY = position.y - guiRenderCamera.transform.position.y;
		float normX_sign = Mathf.Sign(normX);
		float normY_sign = Mathf.Sign(normY);
		float normX_abs = Mathf.Abs(normX);
		float normY_abs = Mathf.Abs(normY);
		
		// Ties go to LEFT or RIGHT, and a centred position (0,0) gives LEFT because Mathf.Sign(0)
		// is 1 but it is compared with > 0.
		if (normX_abs >= normY_abs) {	// RIGHT or LEFT
			if (normX_sign > 0f) {
				return GuiHideController.eHideDirection.RIGHT;
			}
			else {
				return GuiHideController.eHideDirection.LEFT;
			}
		}
		else { // TOP or BOTTOM
			if (normY_sign > 0f) {
				return GuiHideController.eHideDirection.TOP;
			}
			else {
				return GuiHideController.eHideDirection.BOTTOM;
			}
		}
		
	}
	
	/// <summary>
	/// Gets the closest corner. This means normalizes the
	/// position and the return the direction. It is possible
	/// that two vector have the same direction, but not the same
	/// alignment.
	/// </summary>
	/// <returns>
	/// The closest corner.
	/// </returns>
	/// <param name='position'>
	/// Position.
	/// </param>
	public GuiHideController.eHideDirection GetClosestCorner (Vector3 position) {
		float normX = position.x - guiRenderCamera.transform.position.x;
		float normY = position.y - guiRenderCamera.transform.position.y;
		
		// An offset of exactly 0 counts as left or bottom.
		if (normX > 0f) {	// RIGHT corners
			if (normY > 0f) {
				return GuiHideController.eHideDirection.TOP_RIGHT;
			}
			else {
				return GuiHideController.eHideDirection.BOTTOM_RIGHT;
			}
		}
		else { // LEFT corners
			if (normY > 0f) {
				return GuiHideController.eHideDirection.TOP_LEFT;
			}
			else {
				return GuiHideController.eHideDirection.BOTTOM_LEFT;
			}
		}
	}
#endregion
}
