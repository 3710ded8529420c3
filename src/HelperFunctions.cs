using UnityEngine;

public class HelperFunctions : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Pad or phone is judged only from the device's default orientation: landscape counts as a
	/// pad.
	/// </summary>
	public static bool IsPad()
	{
		return (NaturalOrientation.GetDeviceDefaultOrientation() == NaturalOrientation.LANDSCAPE );
	}
	
	public static bool IsPhone()
	{
		return (NaturalOrientation.GetDeviceDefaultOrientation() == NaturalOrientation.PORTRAIT );
	}
}
