// Stand-in for the GUI kit's manager: the scene's single UIManager holds the camera that draws and
// is hit by the GUI, and the list of GUI cameras.
using UnityEngine;

public class EZCameraSettings
{
	public Camera camera;
}

public class UIManager : MonoBehaviour
{
	public Camera rayCamera;
	public EZCameraSettings[] uiCameras = new EZCameraSettings[0];

	public static UIManager instance
	{
		get { return (UIManager)FindObjectOfType(typeof(UIManager)); }
	}
}
