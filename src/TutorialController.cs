/*
 * Leaves the tutorial for the main game on any key press or after five seconds, clearing the
 * first-time flag in ApplicationManager.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    float curTime = 0.0f;
    float timeout = 5.0f;
	
    // Use this for initialization
    private void Start()
    {
		
    }
	
    // Update is called once per frame
    private void Update()
    {
        if (Input.anyKeyDown) {
			Application.LoadLevel("mainGame");
			ApplicationManager.instance.isFirstTime = false;
		}
        // Frame times add up, so curTime passes the five-second timeout after about five seconds
        // of play.
        curTime += Time.deltaTime;
        if (curTime > timeout) {
			Application.LoadLevel("mainGame");
			ApplicationManager.instance.isFirstTime = false;
		}
		
    }
}
