using UnityEngine;

/// <summary>
/// Holds the shared flag and last contact point written by its PlayerDetectCollider children.
/// </summary>
public class PlayerDetectParent : MonoBehaviour {
	
	public bool isDestroyOnPlayerCollide;
	
	public PlayerDetectCollider[] playerDetectColliders;
	public bool isDetectPlayer;
	public Vector3 collisionPosition=Vector3.zero;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
