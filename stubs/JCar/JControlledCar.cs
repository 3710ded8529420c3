// Stand-in for the bike physics package's controlled car: each physics step, while the game's
// input is active, it pushes the bike's Rigidbody along the ground in the bike's heading by the
// forward/backward input times its motor force.
using UnityEngine;

public class JControlledCar : MonoBehaviour
{
	public float motorForce = 6000f;
	float force;

	public bool Brake { get; set; }

	void FixedUpdate()
	{
		force = 0f;
		if (GameInput.Exists() && GameInput.instance.isInputActive && !Brake)
		{
			force = GameInput.instance.ForwardBackward * motorForce;
			Vector3 heading = transform.forward;
			heading.y = 0f;
			rigidbody.AddForce(heading.normalized * force);
		}
	}

	public float GetForce()
	{
		return force;
	}

	public Vector3 GetVelocity()
	{
		return rigidbody.velocity;
	}
}
