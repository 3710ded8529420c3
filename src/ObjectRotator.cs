using UnityEngine;

public class ObjectRotator : MonoBehaviour {
	
	public float rotateSpeed = 1f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about local Y at rotateSpeed degrees per second, frame-rate independent.
		transform.Rotate(0, rotateSpeed * Time.deltaTime, 0);
	}
}
