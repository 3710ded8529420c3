/*
 * Runs the bike's nitrous boost. Activate resets the elapsed time and gives the Player object a
 * ConstantForce pushing along its local forward axis. PlayBoost then enables that force, starts
 * the NOSParticle flame and plays the rocket sound. Update adds up time while the boost is active
 * and calls Deactivate once activeTime is exceeded or the player is no longer ALIVE. Deactivate
 * stops the effects and removes the force component. NOSItem sets the duration and strength before
 * calling Activate.
 */
using UnityEngine;

public class NOSController : MonoBehaviour {
	
	private static NOSController s_Instance = null;
	public static NOSController instance { 
		get {
			if (s_Instance == null) {
	    		NOSController instance = FindObjectOfType(typeof (NOSController)) as NOSController;
				if(instance!=null)
					instance.Awake();
	    		s_Instance = instance;
	    		if (s_Instance == null && Application.isEditor)
					Debug.LogError( "Could not locate a NOSController object. You have to have exactly one NOSController in the scene." );
			}
			return s_Instance;
		}
	}
	public static bool Exists(){
		if (s_Instance == null) {
			NOSController instance = FindObjectOfType(typeof (NOSController)) as NOSController;
			if(instance!=null)
				instance.Awake();
			s_Instance = instance;
		}
		return s_Instance != null;
	}
				    		
    public void OnDestroy () { s_Instance = null; }    

	protected bool m_started = false;
	protected bool m_awake = false;
	
	public float NosActiveTime { get{return activeTime;} set {activeTime = value;} }
	public float NosBoostValue { get{return boostValue;} set {boostValue = value;} }
	public bool IsBoostActive { get{return isBoostActive;} set { isBoostActive = value;}}
	
	/// <summary>
	/// Defaults for force strength and duration, both overwritten by NOSItem before each Activate.
	/// </summary>
	private float boostValue = 10000f;
	private float activeTime = 2.0f;
	private float boostElapsedTime = 0f;
	
	private bool isBoostActive;
	
	private ConstantForce rocketForce;
	
	private AudioSource sfx;
	
	void Awake () {
		if(m_awake)
	     return;
	    m_awake = true;
	    if (s_Instance != null) {
			Debug.LogError( "You can only have one instance of this singleton object in existence." );
		}
		else
    		s_Instance = this;
    		
		// Awake needs SoundManager, NOSParticle and Player to be present, because it fetches the
		// sound source and then runs StopBoost and Deactivate to start idle.
		sfx = SoundManager.instance.GetSfxSource("Rocket_Sound");
		
		StopBoost();
		Deactivate();
	}
	//========================================================================SINGLETON CLASS CODE END==================================================

	void Start () {
		if(m_started)
			return;
		m_started = true;
	}
	
	void Update () {
		if(isBoostActive) {
			boostElapsedTime = boostElapsedTime + Time.deltaTime;
			
			// The comparison is strict. With activeTime 2 and 0.5 s frames, elapsed goes 0.5, 1.0,
			// 1.5, 2.0, 2.5, and the boost ends on the 2.5 frame.
			if(boostElapsedTime > activeTime ||
				GameManager.instance.GetGamePlayerManager().LifeStatus() != GamePlayerManager.eLifeStatus.ALIVE) {
				Deactivate();
			}
		}
	}
	
	public void PlayBoost()
	{
		if(rocketForce != null)	rocketForce.enabled = true; 
		isBoostActive = true;
		
		NOSParticle.instance.PlayParticles();	
		
		sfx.Play();
	}
	
	public void StopBoost()
	{
		if(rocketForce != null) rocketForce.enabled = false;
		isBoostActive = false;

		NOSParticle.instance.StopParticles();
		
		sfx.Stop();
	}
	
	public void Activate()
	{	
		boostElapsedTime = 0;
		// Adds a ConstantForce unless a boost still holds one; relativeForce pushes along the bike's
		// local forward axis.
		if (rocketForce == null)
			rocketForce = Player.instance.gameObject.AddComponent<ConstantForce>();
		// Reassigned on every activation, so a new boostValue takes effect even when an existing
		// force component is kept.
		rocketForce.relativeForce = new Vector3(0,0,boostValue);
				
		PlayBoost();
	}
	
	public void Deactivate()
	{		
		StopBoost();
				
		boostElapsedTime = 0;
		
		// The field is cleared and the component destroyed, so the next Activate adds a fresh
		// ConstantForce.
		rocketForce = null;
		Destroy(Player.instance.GetComponent<ConstantForce>());
	}
}
