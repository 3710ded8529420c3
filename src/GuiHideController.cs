using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class only action is to hold the information required to show
/// a gui at a position "showPosition" and hide it at a position "hidePosition"
/// </summary>
public class GuiHideController : MonoBehaviour
{
	#region enum
	public enum eHideType {
		UNKNOWN,
		INSTANT,
		EASEINEXPO,
		EASEOUTEXPO,
		EASEINOUTEXPO
	}
	
	public enum eHideDirection {
		NONE,
		CLOSEST_RECTSIDE,
		CLOSEST_CORNER,
		LEFT,
		TOP_LEFT,
		TOP,
		TOP_RIGHT,
		RIGHT,
		BOTTOM_RIGHT,
		BOTTOM,
		BOTTOM_LEFT
	}
	#endregion
	
#region attributes
	// static dictionnary containing the references of all hide controller in a level, identified by gameObject name
	static Dictionary<string, GuiHideController> hideGuiDict = new Dictionary<string, GuiHideController>();
	
	
	GuiScreenReposition guiReposition;
	bool isMovingToHide = false;		// flag to know if the object is currently moving to hide
	bool isWaitingToInvokeMethod = false;		// flag to know if already tried to perform delegate
	bool isHidden = false;				//flag to know  if the object is set to hide
	/// <summary>
	/// Non-instant moves count as finished after 1.1 s whatever the real tween length; the
	/// after-hide and after-show callbacks fire at that point.
	/// </summary>
	float hidingTime = 0f, hidingTimeout = 1.1f;	//timeout to make sure the isMovingToHide flag
	bool isInitialized = false;				// marks that the hide and show positions have been initialized
	
	public bool hideAtStart = false;
	bool hideAtStartDone = false;

	public Vector3 hidePosition;		//position where the GUI should move to hide
	public Vector3 showPosition;		//position where the GUI should be if shown
	
	public eHideType hideType;			// speed or type the GUI moves sets hide value
	public eHideDirection hideDirection;
	
	// delegate method invoked when the GUI has hidden or shown
	public MonoBehaviour invokeAfterHideScript;
	public MonoBehaviour invokeAfterShowScript;
	public string methodToInvokeAfterHide;
	public string methodToInvokeAfterShow;
	public float delayToInvokeAfterHide;
	public float delayToInvokeAfterShow;
#endregion
	
	
	
#region properties
		/// <summary>
	/// Sets and gets the state of the hide flag.
	/// </summary>
	/// <value>
	/// The hide.
	/// </value>
	public bool Hide {
		set {
			if (isInitialized) {
				// A new value is ignored while a slide is still running, so a show request in the
				// middle of a hide is dropped, not queued.
				if (isHidden != value && !isMovingToHide) {
					// HideGui runs before isMovingToHide is set, because HideGui does nothing
					// while that flag is true.
					HideGui(value);
					isHidden = value;
					if (hideType != GuiHideController.eHideType.INSTANT) {
						isMovingToHide = true;
					}
					
					// set that we are waiting to invoke the method until hiding timeout
					isWaitingToInvokeMethod = true;
					hidingTime = 0f;
					// An instant move is done at once, so its callbacks need no timeout.
					if (hideType == GuiHideController.eHideType.INSTANT) {
						InvokeAfter();
					}
				}
			}
			else {
				Debug.LogError("The hiding and showing positions are not initialized! Cannot set hide value!");
			}
		}
		
		get {
			return isHidden;
		}

	}
	
	/// <summary>
	/// Static methods created to change the hide state of an object (gui)
	/// using the static dictionnary hideGuiDict.
	/// There is no need to give a gameObject reference to the function as
	/// the dictionnary binds the gameObject name to the GuiHideController
	/// </summary>
	public static void HideGui (string gameObjectName, bool state) {
		// The name must be registered already; an unknown name makes the dictionary indexer throw.
		hideGuiDict[gameObjectName].Hide = state;
	}
	
	public static void HideImmediately (string gameObjectName, bool state) {
		hideGuiDict[gameObjectName].HideImmediately(state);
	}
	
	/// <summary>
	/// Sets if the controller is moving the gui to hide in this frame
	/// </summary>
	/// <value>
	/// The is moving to hide.
	/// </value>
	public bool IsMovingToHide {
		get {
			return isMovingToHide;
		}
	}
#endregion
#region unity functions
	/// <summary>
	/// Init this instance.
	/// </summary>
	void Awake() {
		guiReposition = GetComponent<GuiScreenReposition>();
		// This runs in Awake so the static helpers can find the controller before any Start has
		// run. Of two controllers with one name, the later one is found.
		hideGuiDict[gameObject.name] = this;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		// Positions are read in Start, after GuiScreenReposition.Awake has placed the object;
		// until then Hide and HideImmediately only log errors.
		SetShowPosition();
		SetHidePosition();
		isInitialized = true;
	}
	
	void Update() {
		if (hideAtStart && !hideAtStartDone) {
			// This waits for Update because HideImmediately needs the positions set in Start.
			HideImmediately(true);
			hideAtStartDone = true;
		}
		
		// Check timeout for moving hide
		if (isMovingToHide) {
			hidingTime += Time.deltaTime;
			if (hidingTime > hidingTimeout) {
				isMovingToHide = false;
				if (isWaitingToInvokeMethod) {
					InvokeAfter();
				}
			}
		}
	}
	
	void OnDestroy() {	// remove referenced to gui when quitting level
		// Only this controller's own entry goes; the other controllers stay registered.
		if (hideGuiDict.ContainsKey(gameObject.name) && hideGuiDict[gameObject.name] == this) {
			hideGuiDict.Remove(gameObject.name);
		}
	}
	
	
#endregion
#region custom functions
	
	/// <summary>
	/// Sets the original position the gui is.
	/// </summary>
	void SetShowPosition () {
		if (guiReposition == null || !guiReposition.isRelativeToScreen) {
			showPosition = transform.position;
		}
		else {
			showPosition = guiReposition.GetPosition();
		}
	}
	
	/// <summary>
	/// Sets the hide position where the gui moves to when hide.
	/// </summary>
	void SetHidePosition () {
		if (guiReposition == null) {
			// With no reposition component, the hide point is moved one full screen resolution
			// right and up from the current position.
			hidePosition = new Vector3(transform.position.x + Screen.currentResolution.width, transform.position.y + Screen.currentResolution.height, transform.position.z);
		}
		else {
			hidePosition = guiReposition.GetHidePosition(hideDirection);
		}
	}
	
	/// <summary>
	/// Hides the gui using the iTween library.
	/// </summary>
	void HideGui (bool state) {
		
		string easeType = string.Empty;
		// INSTANT and UNKNOWN leave easeType empty; INSTANT then skips the tween and UNKNOWN
		// tweens with the empty string.
		switch (hideType) {
		case GuiHideController.eHideType.EASEINEXPO:
			easeType = "easeInExpo";
			break;
		case GuiHideController.eHideType.EASEOUTEXPO:
			easeType = "easeOutExpo";
			break;
		case GuiHideController.eHideType.EASEINOUTEXPO:
			easeType = "easeInOutExpo";
			break;
		}
		
		if (!isMovingToHide) { // possibility that for some reason wants to show gui while hiding (for example game play, after game over)
			if (hideType == GuiHideController.eHideType.INSTANT) {
				HideImmediately(state);
			}
			else if (state == true) {
				iTween.MoveTo(gameObject, iTween.Hash(	"position", hidePosition, 
					                                     "easeType", easeType, 
					                                     "loopType", "none"));
			}
			else {
				iTween.MoveTo(gameObject, iTween.Hash(	"position", showPosition, 
					                                     "easeType", easeType, 
					                                     "loopType", "none"));
			}
		}
	}
	
	public void HideImmediately (bool state) {
		if (isInitialized) {
			if (state == true) {
				transform.position = hidePosition;
			}
			else {
				transform.position = showPosition;
			}
			isHidden = state;
			// A running slide is stopped so it cannot move the gui away from the position set
			// here. Setting the position directly ends any wait, so the timeout in Update never
			// fires the after callbacks.
			iTween.Stop(gameObject);
			isMovingToHide = false; // just in case
		}
		else {
			Debug.LogError("The hiding and showing positions are not initialized! Cannot set hide value!");
		}
	}
	
	
	void InvokeAfter() {
		if (isWaitingToInvokeMethod) {
			
			if (isHidden) {
				if (invokeAfterHideScript != null)
					invokeAfterHideScript.Invoke (methodToInvokeAfterHide, delayToInvokeAfterHide);
			}
			else {
				if (invokeAfterShowScript != null)
					invokeAfterShowScript.Invoke (methodToInvokeAfterShow, delayToInvokeAfterShow);
			}
			isWaitingToInvokeMethod = false;
		}
	}

#endregion
}
