using UnityEngine;

public class ObjectRotatorstunt : MonoBehaviour {

	public float rotateSpeed = 1f;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	// Spins about local X at rotateSpeed degrees per second.
	transform.Rotate(rotateSpeed * Time.deltaTime,0,0);
	}
}
