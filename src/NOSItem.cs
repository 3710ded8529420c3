/*
 * Boost pickup that copies its own duration and force into the NOSController singleton and starts
 * a boost. Returning true lets Item mark it used.
 */
using UnityEngine;

public class NOSItem : Item {

	public float nosActiveTime = 2.0f;
	public float nosBoostValue = 10000f;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public override bool ApplyItemPickup() {
		NOSController.instance.NosActiveTime = nosActiveTime;
		NOSController.instance.NosBoostValue = nosBoostValue;
		NOSController.instance.Activate();
		
		return true;
	}
}
