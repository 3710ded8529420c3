using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	// The target we are following
	public Transform target;
	public float targetHeight = 0f;

	//飞船机头设定
	public float turnFromInput;
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	/// <summary>
	/// Lerp fraction per frame is damping times deltaTime, e.g. 3 * 0.02 = 0.06 of the remaining
	/// gap; at 1 or above it snaps.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
	
	/// <summary>
	/// Runs in LateUpdate, after every Update call, so the camera follows where the target ended up
	/// this frame. The target must have a rigidbody.
	/// </summary>
	void LateUpdate () {
    // Early out if we don't have a target
    if (!target)
    {
        return;
		}
    // Calculate the current rotation angles
   		
   		float ang;
   		
   		//当机身不存在绝对速度
	    if(target.rigidbody.velocity.magnitude < 0.01f)
	    	ang = transform.eulerAngles.y;
	    else
		    ang = Quaternion.LookRotation(target.rigidbody.velocity + target.transform.forward).eulerAngles.y;
		    
	    // The Horizontal axis runs from -1 to 1, so the player can turn the camera up to
	    // turnFromInput degrees either way.
	    ang += Input.GetAxis("Horizontal") * turnFromInput;
		
	    float wantedHeight = target.position.y + height;
	    float currentAngle = transform.eulerAngles.y;
	    float currentHeight = transform.position.y;
    // Damp the rotation around the y-axis
    currentAngle = Mathf.LerpAngle(currentAngle, ang, rotationDamping * Time.deltaTime);

    // Damp the height
    currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

    // Convert the angle into a rotation
    Quaternion currentRotation = Quaternion.Euler(0, currentAngle, 0);
    // Set the position of the camera on the x-z plane to:
    // distance meters behind the target
    Vector3 pos = target.position;
    // targetHeight raises only the orbit centre and look point. The camera's own height is set
    // separately from currentHeight.
    pos.y += targetHeight;
    transform.position = pos;
    // Places the camera distance units behind along the damped yaw, e.g. yaw 0 and distance 10
    // gives target minus 10 on z.
    transform.position -= currentRotation * Vector3.forward * distance;
    // Set the height of the camera
    transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
    // Always look at the target
    transform.LookAt(pos);
	}
}
