using UnityEngine;

/// <summary>
/// This class will move this object.
/// </summary>
public class MoveSample : MonoBehaviour
{
    private void Start()
    {
        // Moves 2 units along x and back forever, easing at both ends, after a 0.1 second delay.
        iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
    }
}
