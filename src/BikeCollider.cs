/*
 * Kills the player when this object collides with anything tagged "WaterCollider" or "Enemy";
 * every collision, of any kind, is logged with the other object's name.
 */
using UnityEngine;

public class BikeCollider : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision hit)
    {
        Debug.Log("Collision Bike hitting = " + hit.gameObject.name);

        if (hit.gameObject.tag == "WaterCollider")
        {
            GameManager.instance.GetGamePlayerManager().KillPlayer();
        }
        else
        if (hit.gameObject.tag == "Enemy")
        {
            GameManager.instance.GetGamePlayerManager().KillPlayer();
        }

    }
}
