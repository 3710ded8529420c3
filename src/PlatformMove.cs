/*
 * Moves the object back and forth along a direction around the position it had at Start.
 */
using UnityEngine;

public class PlatformMove : MonoBehaviour {
	
	Vector3 p0;
	public float amplitude = 5.0f;
	public float speed = 0.2f;
	
	public Vector3 direction =  Vector3.forward;
	
	// Use this for initialization
	void Start () {
		p0 = transform.position;
	}
	
	void Update () {
		Vector3 dirVector = transform.TransformDirection(direction);
		
		// 6.28·speed is the angular frequency, so speed 0.2 gives one cycle per 5 s, moving
		// ±amplitude (5) units. direction is taken in local space and re-evaluated each frame.
		transform.position = p0 + amplitude * dirVector * Mathf.Sin(6.28F*speed*Time.time);
	}
}
