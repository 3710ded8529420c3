/*
 * Swings the object by writing a sine wave into the x component of its local rotation quaternion
 * each frame, keeping y, z and w.
 */
using UnityEngine;

public class Pendulum : MonoBehaviour {
	
	public float speed = 2.0F;
	public float amplitude = 0.5f;
	
	void Start () {}
	
	void Update()
	{
		// x swings between −amplitude and +amplitude. With speed 2, one full swing takes 2π/2 ≈
		// 3.14 s.
		transform.localRotation = new Quaternion(Mathf.Sin(Time.time*speed)*amplitude,transform.localRotation.y,transform.localRotation.z,transform.localRotation.w);
	}
	
	void FixedUpdate () { }
}
