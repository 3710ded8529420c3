using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-wheel ground probe; Create registers it in a shared list keyed by the bike object.
/// </summary>
public class GroundDetection : MonoBehaviour {
	
	private bool isOnTerrain;
	public static bool isAllWheelOnGround = false;
	/// <summary>
	/// Static, so entries persist across scene loads unless removed elsewhere.
	/// </summary>
	public static Dictionary<GameObject,List<GroundDetection>> groundDetectorDictionary = new Dictionary<GameObject, List<GroundDetection>>();
	public WheelCollider wheelCollider;
	
	void Start () {
		// Each wheel's probe registers with its bike, the root above the wheel.
		Create(transform.root.gameObject);
	}
	
	void Update () {
	}
	
	void FixedUpdate () {
		// Each physics step the bike is on the ground only while every one of its probes is.
		bool allOnGround = true;
		foreach (GroundDetection probe in groundDetectorDictionary[transform.root.gameObject]) {
			allOnGround &= probe.DetectTerrain();
		}
		isAllWheelOnGround = allOnGround;
	}
	
	public void Create(GameObject parentGo)
	{
		List<GroundDetection> gDetList = null;
		// The first detector for a parent creates its list; later ones append, and the same
		// detector added twice appears twice.
		if(!groundDetectorDictionary.ContainsKey(parentGo)) {
			gDetList = new List<GroundDetection>();
			groundDetectorDictionary.Add(parentGo, gDetList);
		}
		else {
			gDetList = groundDetectorDictionary[parentGo];
		}
		
		gDetList.Add(this);
	}
	
	public bool DetectTerrain()
	{
		WheelHit hit;
		// True when the wheel collider touches any collider this physics step.
		isOnTerrain = wheelCollider.GetGroundHit(out hit);
		return isOnTerrain;
	}
}
