using UnityEngine;

/// <summary>
/// Rescales the orthographic GUI cameras so screens narrower than
/// the normal aspect ratio still show the whole normal width.
/// </summary>
public class GuiCameraRescale : MonoBehaviour {
	
	#region singleton
	private static GuiCameraRescale s_Instance = null;
	
	public static GuiCameraRescale Instance {
		get {
			if(s_Instance == null) {
				GuiCameraRescale found = (GuiCameraRescale) FindObjectOfType(typeof(GuiCameraRescale));
				if(found != null) {
					found.Awake();
				}
				s_Instance = found;
				if (s_Instance == null && Application.isEditor) {
					Debug.LogError("Could not locate a GUICameraRescale object. You have to have exactly one GUICameraRescale in the scene.");
				}
			}
				
			return s_Instance;
		}
	}
	#endregion
	
#region attributes
	bool isRescaled = false;
	/// <summary>
	/// 1.5 is width over height, as in 3:2; only cameras narrower than this get rescaled.
	/// </summary>
	float normalAspectRatio = 1.5f;
	public float normalWidth = 1152f;
#endregion
	
#region unity function
	void OnEnable() {
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		if (!isRescaled) {
			// Rescale can also be called first from GuiScreenReposition.Awake; the isRescaled flag
			// makes every later call do nothing.
			Rescale();
		}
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
	
#region public function
	/// <summary>
	/// Rescales every orthographic ui camera whose aspect ratio is
	/// below the normal one. Only done once.
	/// </summary>
	public void Rescale() {
		if (!isRescaled) {
			EZCameraSettings[] cameraSettings = UIManager.instance.uiCameras;
			foreach (EZCameraSettings settings in cameraSettings) {
				Camera cam = settings.camera;
				if (cam.aspect < normalAspectRatio && cam.isOrthoGraphic) {
					// orthographicSize is half the view height, so this fixes the visible width at
					// normalWidth. Example: aspect 1.333 gives 1152 / 2.667 = 432, a 576
					// half-height that shows 1152 units across.
					cam.orthographicSize = normalWidth / (cam.aspect * 2f);
				}
			}
		}
		// The flag is set even when no camera matched, so the check is never repeated, even after
		// a resolution change.
		isRescaled = true;
	}
#endregion
}
