/*
 * Rocks this object a quarter turn about x and back, in an endless ping-pong, after a 0.4 second
 * delay.
 */
using UnityEngine;

/// <summary>
/// Rotate this object.
/// </summary>
public class RotateSample : MonoBehaviour
{
    private void Start()
    {
        iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
    }
}
