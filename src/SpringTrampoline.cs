/*
 * An item that launches the player upward on pickup, with a sound and a particle effect.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class SpringTrampoline : Item 
{
    public Collider topCollider;
    public Collider bottomCollider;

	public float springForce = 10000;
	private AudioSource sfx;
	// Use this for initialization
	
	void Awake () 
	{
		sfx = SoundManager.instance.GetSfxSource("Spring_Sound");
		sfx.loop = false;
	}
	
	void Start () {
		
		// Sets the base Item fields: not destroyed when triggered, reusable, with a reuse delay of
		// 0.5 seconds.
		destroyOnTriggered = false;
		reusable = true;
		reuseTimeDelay = 0.5f;
		
	}
	void Update()
    {
        OnUpdate();
	}
	
	public override bool ApplyItemPickup()
    {   
		// The top part gets a twentieth of the push: with springForce 10000 that is 500, against
		// 10000 on the player.
		topCollider.rigidbody.AddForce(Vector3.up*(springForce/20), ForceMode.Impulse);
		Player.instance.rigidbody.AddForce(Vector3.up*springForce, ForceMode.Impulse);
			
		GameObject springParticle = (GameObject)Instantiate(Resources.Load("sc_prefabs/VFX/trampoline_particle"));
    		springParticle.transform.position = Player.instance.transform.position;
		
		sfx.PlayOneShot(sfx.clip);
		 
		return true;
	}
}
