// Stand-in for the device plug-in that reports how the device is held by default: landscape when
// the screen is wider than it is tall, as the stand-in engine's 1024x768 screen is.
using UnityEngine;

public static class NaturalOrientation
{
	public const int PORTRAIT = 1;
	public const int LANDSCAPE = 2;

	public static int GetDeviceDefaultOrientation()
	{
		Resolution screen = Screen.currentResolution;
		return screen.width > screen.height ? LANDSCAPE : PORTRAIT;
	}
}
