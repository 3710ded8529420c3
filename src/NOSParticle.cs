/*
 * Singleton wrapper around the single particle system used for the boost flame. NOSController
 * calls PlayParticles when a boost starts and StopParticles when it ends. Stopping also clears the
 * particles already emitted, so the flame disappears at once rather than fading. Start stops the
 * effect on the first run, so the flame stays hidden until a boost plays it. The accessor runs
 * Awake early on first lookup and caches the object until OnDestroy clears it.
 */
using UnityEngine;

public class NOSParticle : MonoBehaviour {
	
	public ParticleSystem nosParticle;
	
	private bool isParticlePlaying = false;
	public bool IsParticlePlaying { get {return isParticlePlaying;} set{ isParticlePlaying = value;}}
	
	//========================================================================SINGLETON CLASS CODE BEGIN==============================================
	private static NOSParticle s_Instance = null;
	public static NOSParticle instance { 
		get {
			if (s_Instance == null) {
	    		NOSParticle instance = FindObjectOfType(typeof (NOSParticle)) as NOSParticle;
				// Running Awake here registers the object. Its m_awake flag then turns Unity's
				// later Awake into a no-op.
				if(instance!=null)
					instance.Awake();
	    		s_Instance = instance;
	    		if (s_Instance == null && Application.isEditor)
					Debug.LogError( "Could not locate a NOSParticle object. You have to have exactly one NOSParticle in the scene." );
			}
			return s_Instance;
		}
	}
	/// <summary>
	/// Same lookup as the accessor, without the editor error. It reports whether a NOSParticle was
	/// found.
	/// </summary>
	public static bool Exists(){
		if (s_Instance == null) {
			NOSParticle instance = FindObjectOfType(typeof (NOSParticle)) as NOSParticle;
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
	}
	//========================================================================SINGLETON CLASS CODE END==================================================

	void Start () {
		if(m_started)
			return;
		m_started = true;
		
		// Guarded by m_started, so the initial stop happens only once.
		StopParticles();
	}
	
	void Update () {
		
	}
	
	public void PlayParticles()
	{
		// The true argument applies the call to child particle systems too.
		nosParticle.Play(true);
		isParticlePlaying = true;
	}
	
	public void StopParticles()
	{
		nosParticle.Stop(true);
		// Clear removes particles already alive. Stop alone would let them finish their lifetime.
		nosParticle.Clear(true);
		isParticlePlaying = false;
	}
}
