/*
 * Flags a player contact both on this object and on its PlayerDetectParent, which several of these
 * colliders can share.
 */
using UnityEngine;

public class PlayerDetectCollider : MonoBehaviour {
	
	bool isCollideWithPlayer;
	public PlayerDetectParent parent;  
	Vector3 collisionPosition=Vector3.zero;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool IsCollideWithPlayer()
	{
	return isCollideWithPlayer;
	}
	
	public Vector3 GetCollisionPosition()
	{
	return collisionPosition;
	}
	
	
	void OnCollisionEnter(Collision hit)
    {
        if (hit.gameObject.tag == "Player")
        {
			isCollideWithPlayer=true;
			
			// Uses the first contact point, or the player's position when the collision has no
			// contacts.
			if(hit.contacts.Length > 0)
				collisionPosition=hit.contacts[0].point;
			else
				collisionPosition=hit.transform.position;
		
			parent.isDetectPlayer=true;
			parent.collisionPosition=collisionPosition;
   		}
	} 
	
	void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
			isCollideWithPlayer=true;
			// Trigger entries set the flags only; the stored collision position is left unchanged.
			parent.isDetectPlayer=true;
   		}
	} 
}
