/*
 * Base class for pickups. A trigger entered by a collider tagged Player asks the subclass's
 * ApplyItemPickup whether the pickup took effect, then marks the item used, starts the reuse
 * countdown if it is reusable, and destroys it if destroyOnTriggered is set. Subclasses override
 * Initialize, ApplyItemPickup and OnReuse.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Item : MonoBehaviour {

	private bool used  = false;
	private bool isReusing = false;
	private float currentReuseTime = 0;
	
	public bool reusable = false;
	public bool destroyOnTriggered = true;
	public float reuseTimeDelay = 1f;
	
	void Start()
	{
		Initialize();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// When called each frame it adds deltaTime while a reuse is pending. Once the total passes
	/// reuseTimeDelay (default 1 s), it clears used and calls OnReuse.
	/// </summary>
	protected void OnUpdate() {
		if(isReusing) {
			currentReuseTime = currentReuseTime + Time.deltaTime;
			if(currentReuseTime > reuseTimeDelay) {
				used = false;
				isReusing = false;
				currentReuseTime = 0;
				OnReuse();
			}
		}
	}
	
	public virtual void Initialize() {}
	
	public virtual bool ApplyItemPickup() {
		return true;
	}
	

	public void StartReuseTimer()
	{
		isReusing = true;
		currentReuseTime = 0;
	}

	public virtual void OnReuse() {}
	
	void OnTriggerEnter(Collider col) {
		
		bool isPlayer = col.tag == "Player";
		
		if(used || (!isPlayer)) {
			return;
		}
		
		// When the subclass returns false the item stays unused, so the next trigger entry tries
		// again.
		if(!ApplyItemPickup()) {
			return;
		}
		
		used = true;
		if(reusable) {
			StartReuseTimer();
		}
		
		if(destroyOnTriggered) {
			Destroy(this.gameObject);
		}
		
		
	}

}
