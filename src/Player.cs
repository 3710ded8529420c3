/*
 * Singleton on the bike root that connects JControlledCar, the camera, the ragdoll, the boost and
 * death from collisions. Awake changes global layer-collision settings. Start points the camera
 * follow target at the bike and hides the ragdoll. FixedUpdate runs the death sequence when
 * GamePlayerManager reports KILLED, and in the main game switches the rider between jump and idle
 * animations using GroundDetection.isAllWheelOnGround. OnCollisionEnter sorts each hit by which of
 * the bike's own colliders was touched and calls KillPlayer for deadly contacts.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	private JControlledCar bikeControl;
	public GameObject ragdollGo;
	public NOSController nosControl;
	
	/// <summary>
	/// Far-off parking spot used for whichever of bike or ragdoll is currently hidden.
	/// </summary>
	private Vector3 hidePosition = new Vector3(1000f,1000f,1000f);
	
	//========================================================================SINGLETON CLASS CODE BEGIN==============================================
	
	private static Player s_Instance = null;
	public static  Player instance { 
		get {
			if (s_Instance == null) {
	    		Player instance = FindObjectOfType(typeof (Player)) as Player;
				if(instance!=null)
					instance.Awake();
	    		s_Instance = instance;
	    		if (s_Instance == null && Application.isEditor)
					Debug.LogError( "Could not locate a Player object. You have to have exactly one Player in the scene." );
			}
			return s_Instance;
		}
	}
	public static  bool Exists(){
		if (s_Instance == null) {
			Player instance = FindObjectOfType(typeof (Player)) as Player;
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
    	// IgnoreLayerCollision changes scene-wide physics settings, so these pairs stop colliding
    	// for every object on those layers, not only this one.
    	Physics.IgnoreLayerCollision(9,10,true); //ignore level obstacle and also playerCharacterCollider;
    	Physics.IgnoreLayerCollision(10,12,true); //ignore playerCharacterCollider and also playerBikeCollider;
		Physics.IgnoreLayerCollision(10,10,true); //ignore playerCharacterCollider;
	}
	//========================================================================SINGLETON CLASS CODE END==================================================

	void Start () {
		if(m_started)
			return;
		m_started = true;
		
		bikeControl = GetComponent<JControlledCar>();
		
		if(GameManager.instance.camMarker != null) {
			GameManager.instance.camMarker.GetSmoothFollow().target = transform;
		}
		
		// The ragdoll stays parked and inactive until the death sequence shows it.
		HideRagdoll();
	}
	


	void Update () {}
	
	void FixedUpdate()
	{
		// When a ragdoll is assigned, ShowRagdoll deactivates this object, which stops further
		// FixedUpdate calls after the first KILLED step.
		if(GameManager.instance.GetGamePlayerManager().LifeStatus() == GamePlayerManager.eLifeStatus.KILLED) {
			DoDeadSequence();
			GameManager.instance.GetGamePlayerManager().playerDeadSequenceStarted = true;
		}
		
		if(ApplicationManager.instance.LoadedLevel == ApplicationManager.eLoadedLevel.MAIN_GAME) {
			if(GroundDetection.isAllWheelOnGround) {
				// Animations are switched only on a change of state, so a playing animation is not
				// restarted every physics step.
				if(PlayerCharacter.instance.GetCharacterAnimation().AnimState == PlayerCharacterAnimation.ePlayerAnimState.JUMP)
					PlayerCharacter.instance.GetCharacterAnimation().DoIdleAnimation();
			}
			else {
				if(PlayerCharacter.instance.GetCharacterAnimation().AnimState != PlayerCharacterAnimation.ePlayerAnimState.JUMP)
					PlayerCharacter.instance.GetCharacterAnimation().DoJumpAnimation();
			}
		}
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
	
	/// <summary>
	/// The first hit while alive that does not meet the sound condition clears this flag without a
	/// sound. Later alive hits play the impact sound only when relativeVelocity.y is above 2.
	/// </summary>
	private bool initSfx = true;
	void OnCollisionEnter(Collision hit)
	{
		Debug.Log("Collision Bike hitting = "+hit.gameObject.name +" velocity = "+ hit.relativeVelocity);
		
		GameObject go = null;
		// thisCollider is the bike's own collider in the contact. Its tag decides which branch
		// below handles the hit.
		if(hit.contacts.Length > 0)	go = hit.contacts[0].thisCollider.gameObject;
		
		// A hit with no contacts falls into this branch as well. While not ALIVE every such hit
		// plays the impact sound.
		if(go == null || go.tag == "Player") {
			
			if(GameManager.instance.GetGamePlayerManager().LifeStatus() != GamePlayerManager.eLifeStatus.ALIVE 
				|| (initSfx == false && hit.relativeVelocity.y > 2)) {
				AudioSource sfx = SoundManager.instance.GetAvailableSfxSource("Rigidbody_Sound");
				if(sfx != null) sfx.PlayOneShot(sfx.clip);
			}
			else {
				initSfx = false;
			}
			
			if(hit.gameObject.tag == "WaterCollider") {
				GameManager.instance.GetGamePlayerManager().KillPlayer();
			}
			else if(hit.gameObject.tag == "Enemy") {
				GameManager.instance.GetGamePlayerManager().KillPlayer();
				 Debug.Log("KILL PLAYER! ");
			}
		}
		else if(go != null && go.tag == "CharacterCollider") {
			Debug.Log("CharacterCollider is hit! Kill Player because hitting = "+hit.gameObject.name);
			
			// Enemy hits record no explosion point. Other objects set it to the first contact
			// point before the kill.
			if(hit.gameObject.tag != "Enemy") {
				GameManager.instance.GetGamePlayerManager().SetExplosionData(hit.contacts[0].point);
			}
			
			GameManager.instance.GetGamePlayerManager().KillPlayer();
			
			
		}
		
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag == "Enemy") {
			GameManager.instance.GetGamePlayerManager().KillPlayer();
			 Debug.Log("KILL PLAYER! ");
		}
	}
	
	/// <summary>
	/// Returns JControlledCar's velocity multiplied by 3, using the bikeControl cached in Start.
	/// </summary>
	public Vector3 GetVelocity()
	{	
		return bikeControl.GetVelocity()*3;
	}
	
	public float GetForce()
	{
		return bikeControl.GetForce();
	}
	
	public void Brake()
	{
		// Only sets JControlledCar's Brake flag; the braking itself happens there.
		bikeControl.Brake = true;	
	}
	
	public bool CreateNOS()
	{
		// create the particle effect first and load it under this game object
		GameObject effGo = (GameObject) Instantiate(Resources.Load("sc_prefabs/VFX/NOS_particle"));
		if(effGo == null) {
			Debug.LogError("Cannot create NOS particle!");
			return false;
		}
		
		effGo.transform.position = transform.position;
		// Parenting makes the flame follow the bike.
		effGo.transform.parent = transform;
		
		
		// The added NOSController's Awake registers it as the singleton if none exists yet.
		nosControl = (NOSController)gameObject.AddComponent("NOSController");
		return true;
	}
	
	
	public void DoDeadSequence()
	{		
		// The rider is detached first so it stays active and in place when the bike is hidden.
		PlayerCharacter.instance.transform.parent = null;
		PlayerCharacter.instance.transform.position = transform.position;
		ShowRagdoll();
		
		Explode();
	}
	
	public void HideRagdoll()
	{
		if(ragdollGo != null) {
			ragdollGo.transform.position = hidePosition;
			ragdollGo.SetActiveRecursively(false);
		}
	}
	
	public void ShowRagdoll()
	{
		if(ragdollGo != null) {
			// The ragdoll takes the bike's position before the bike is moved away, so this order
			// matters.
			ragdollGo.transform.position = transform.position;
			ragdollGo.SetActiveRecursively(true);
	
			transform.position = hidePosition;
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void CalcExplosionPosition()
	{
		Vector3 pos = transform.TransformDirection(Vector3.down);
		pos = pos * 0.5f;
	}
	
	private void Explode()
	{
		//find rigidbodies in ragdoll parts
		Rigidbody[] parts = ragdollGo.GetComponentsInChildren<Rigidbody>();
		// All explosion settings come from GamePlayerManager, so the bike ragdoll and the rider
		// are pushed from the same point.
		float explosionForce = GameManager.instance.GetGamePlayerManager().deadExplosionForce;
		float explosionRadius = GameManager.instance.GetGamePlayerManager().deadExplosionRadius;
		float explosionUpModifier = GameManager.instance.GetGamePlayerManager().deadExplosionUpModifier;
		Vector3 expPos = GameManager.instance.GetGamePlayerManager().deadExplosionPosition;
		
		Debug.Log("deadExplosionForce = "+explosionForce + " deadExplosionRadius = "+explosionRadius + " deadExplosionUpModifier = "+explosionUpModifier);

		foreach (Rigidbody part in parts)
		{
			// Unity scales the push down with distance from expPos to zero at explosionRadius, and
			// the up modifier adds lift.
			part.AddExplosionForce(explosionForce, expPos, explosionRadius, explosionUpModifier);
		}
		
	}
}
