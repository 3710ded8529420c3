/*
 * Drives the bike's exhaust particles. They are hidden while a boost is active and playing
 * otherwise, with size and emission rate scaled by forward throttle.
 */
using UnityEngine;

public class PlayerBikeParticle : MonoBehaviour {
	
	private ParticleSystem particle;
	public bool isParticlePlaying;
	public float particleMinSize = 0.5f;
	public float particleMaxSize = 0.9f;
	
	public float particleMinEmitRate = 5f;
	public float particleMaxEmitRate = 15f;
	
	void Start () {
		particle = GetComponentInChildren<ParticleSystem>();
	}
	
	void Update ()
	{
		bool isNosActive = false;
		if(Player.instance.nosControl != null) {
			isNosActive = Player.instance.nosControl.IsBoostActive;
			
		}

		// Play and stop run only when the state changes, not every frame.
		if(isNosActive) {
			if(isParticlePlaying) {
				StopParticles();
			}
		}
		else {
			if(!isParticlePlaying) {
				PlayParticles();
			}
		}
		
	 if(isParticlePlaying) {
				float v = 0f;
				if(ApplicationManager.instance.LoadedLevel == ApplicationManager.eLoadedLevel.MAIN_GAME) {
					// Reverse input is clamped to 0, and outside the main game v stays 0, so both
					// give the minimum size and rate.
					v = GameInput.instance.ForwardBackward;
					if(v < 0f) {
						v = 0f;
					}
				}
				// Lerp clamps v to 0–1. For example, v = 0.5 gives size 0.7 and rate 10.
				particle.startSize = Mathf.Lerp(particleMinSize,particleMaxSize,v);
				particle.emissionRate = Mathf.Lerp(particleMinEmitRate,particleMaxEmitRate,  v);
			}
	}
	
	
	public void PlayParticles()
	{
		particle.gameObject.SetActiveRecursively(true);
		particle.Play(true);
		isParticlePlaying = true;
	}
	
	public void StopParticles()
	{
		particle.Stop(true);
		particle.Clear(true);
		isParticlePlaying = false;
		// The object is deactivated only after stopping and clearing, so no particles are left
		// behind.
		particle.gameObject.SetActiveRecursively(false);
	}
}
