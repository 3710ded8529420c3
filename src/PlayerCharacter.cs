/*
 * Singleton for the rider. While alive, its rigidbodies are kinematic and constrained, and two
 * frames after Start it is parented to the bike. On death it detaches, the camera switches to
 * follow the head, its bodies become dynamic with gravity, and GamePlayerManager's explosion
 * settings push them apart. Awake changes global layer collisions, sets the alive body state and
 * caches the animation component that Player reads through GetCharacterAnimation to switch between
 * jump and idle.
 */
using UnityEngine;
using System.Collections;

public class PlayerCharacter : MonoBehaviour {

	private PlayerCharacterAnimation charAnimation;
	public Transform headTransform;
	
	//========================================================================SINGLETON CLASS CODE BEGIN==============================================
	
	private static PlayerCharacter  s_Instance = null;
	public static PlayerCharacter  instance { 
		get {
			if (s_Instance == null) {
	    		PlayerCharacter  instance = FindObjectOfType(typeof (PlayerCharacter)) as PlayerCharacter;
				if(instance!=null)
					instance.Awake();
	    		s_Instance = instance;
	    		if (s_Instance == null && Application.isEditor)
					Debug.LogError( "Could not locate a PlayerCharacter object. You have to have exactly one PlayerCharacter in the scene." );
			}
			return s_Instance;
		}
	}
	public static bool Exists(){
		if (s_Instance == null) {
			PlayerCharacter instance = FindObjectOfType(typeof (PlayerCharacter)) as PlayerCharacter;
			if(instance!=null)
				instance.Awake();
			s_Instance = instance;
		}
		return s_Instance != null;
	}
				    		
    public void OnDestroy () { s_Instance = null; }    

	protected bool m_started = false;
	protected bool m_awake = false;
	
		
	void Awake () {
		if(m_awake)
	     return;
	    m_awake = true;
	    if (s_Instance != null) {
			Debug.LogError( "You can only have one instance of this singleton object in existence." );
		}
		else
    		s_Instance = this;
    		
    	Physics.IgnoreLayerCollision(9,10,true); //ignore level obstacle and also playerCharacterCollider;
    	Physics.IgnoreLayerCollision(9,12,true); //ignore level obstacle and also playerBikeCollider;
		Physics.IgnoreLayerCollision(9,9,true); 
    	// Kinematic bodies without gravity follow their parent transform. The alive constraints
    	// freeze x position and y/z rotation.
    	SetAliveRigidBodies();
    	
		charAnimation = GetComponentInChildren<PlayerCharacterAnimation>();
	}

	
	//========================================================================SINGLETON CLASS CODE END==================================================
	

	
	void Start () {
		if(m_started)
			return;
		m_started = true;
		
		Init();
	}

	void Update () {}
	
	void FixedUpdate()
	{
		// Sets the flag for GamePlayerManager each physics step while KILLED.
		if(GameManager.instance.GetGamePlayerManager().LifeStatus() == GamePlayerManager.eLifeStatus.KILLED) {
			DoDeadSequence();
			GameManager.instance.GetGamePlayerManager().playerCharDeadSequenceStarted = true;
		}
	}
	
	public void SetBike(GameObject bike)
	{
		charAnimation.bikeGameobject = bike;
	}
	
	public void Init()
	{
		StartCoroutine(CoroutineInit());
	}
	
	IEnumerator CoroutineInit()
	{
		// Waits one frame and then to the end of the following frame before reading
		// Player.instance and attaching to the bike.
		yield return 0; // frame1
		yield return new WaitForEndOfFrame();   //frame2
		
		GameObject bike = Player.instance.gameObject; 
		SetBike(bike); 
		
		
		// The rider snaps to the bike's origin with world-identity rotation before parenting, so
		// it keeps that pose relative to the bike.
		transform.position = bike.transform.position;
		transform.rotation = Quaternion.identity;
		transform.parent = bike.transform;
	}
	
	public PlayerCharacterAnimation GetCharacterAnimation()
	{
		return charAnimation;
	}
	
	public void OnInitPhase(int phaseNo)
	{
		switch(phaseNo) {
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		}
		return;
	}
	//================ dead sequence ==================
	public void DoDeadSequence()
	{
		// Detaching first lets the bodies, once dynamic, move in world space instead of with the
		// bike.
		transform.parent = null;
		
		GameManager.instance.camMarker.GetSmoothFollow().target = headTransform;
		
		SetDeadRigidBodies();
		
		Explode();
	}
	
	
	private void SetAliveRigidBodies()
	{
		//set rigidBodies properties
		Rigidbody[]  rbs = GetComponentsInChildren<Rigidbody>();
		RigidbodyConstraints cons = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		foreach (Rigidbody rb in rbs)
		{
			rb.isKinematic = true;
			rb.useGravity = false;
			rb.drag = 0f;
			rb.angularDrag = 0f;
			rb.constraints = cons;
		}
	}
	
	private void SetDeadRigidBodies()
	{
		//set rigidBodies properties
		Rigidbody[]  rbs = GetComponentsInChildren<Rigidbody>();
		// After death only x position stays frozen, so the ragdoll moves in the y–z plane but can
		// rotate freely.
		RigidbodyConstraints cons = RigidbodyConstraints.FreezePositionX;
		foreach (Rigidbody rb in rbs)
		{
			rb.isKinematic = false;
			rb.useGravity = true;
			rb.drag = 0.4f;
			rb.angularDrag = 0.4f;
			rb.constraints = cons;
		}
	}
	
	private void SetDeadJoints()
	{
		CharacterJoint[] joints = GetComponentsInChildren<CharacterJoint>();
		foreach (CharacterJoint j in joints)
		{
			j.breakForce = 1f;
			j.breakTorque = 1f;
		}
	}
	
	private void Explode()
	{
		//find rigidbodies in ragdoll parts
		Rigidbody[] parts = GetComponentsInChildren<Rigidbody>();
		float explosionForce = GameManager.instance.GetGamePlayerManager().deadExplosionForce;
		float explosionRadius = GameManager.instance.GetGamePlayerManager().deadExplosionRadius;
		float explosionUpModifier = GameManager.instance.GetGamePlayerManager().deadExplosionUpModifier;
		Vector3 expPos = GameManager.instance.GetGamePlayerManager().deadExplosionPosition;

		foreach (Rigidbody part in parts)
		{
			// Uses the same GamePlayerManager settings as the bike ragdoll's explosion, so both
			// are pushed from one point.
			part.AddExplosionForce(explosionForce, expPos, explosionRadius, explosionUpModifier);
		}
		
	}
	//================ collision detection ==================
	void OnCollisionEnter(Collision hit)
	{
		// Impact sounds play only after death, as the ragdoll parts hit things.
		if(GameManager.instance.GetGamePlayerManager().LifeStatus() != GamePlayerManager.eLifeStatus.ALIVE) {
			AudioSource sfx = SoundManager.instance.GetAvailableSfxSource("Rigidbody_Sound");
			if(sfx != null) sfx.PlayOneShot(sfx.clip);
		}
	}
	
}
