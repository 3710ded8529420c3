/*
 * Draws an immediate-mode GUI label describing iTween, with a button that opens the library's
 * documentation page.
 */
using UnityEngine;

/// <summary>
/// Display information about this example for iTween.
/// </summary>
public class SampleInfo : MonoBehaviour
{
    private void OnGUI()
    {
        GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
        GUILayout.BeginHorizontal();
        GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
        // GUILayout.Button returns true only on the frame of the click, so each click opens the
        // page once.
        if (GUILayout.Button("http://itween.pixelplacement.com"))
        {
            Application.OpenURL("http://itween.pixelplacement.com");
        }
        GUILayout.EndHorizontal();
    }
}
