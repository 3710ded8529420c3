/*
 * Launches this object's rigidbody with the player's velocity once, on Start, so it begins moving
 * along with the player.
 */
using UnityEngine;

public class AddImpulse : MonoBehaviour
{

    // -------------------------------------------------
    //    Monobehaviour functions
    // -------------------------------------------------

    void Start()
    {
        rigidbody.AddForce(Player.instance.GetVelocity(), ForceMode.VelocityChange);
    }

    void Update()
    {
    }

}
