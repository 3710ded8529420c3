/*
 * Shows a Ready sprite growing from nothing over three seconds, then swaps it for a Go sprite that
 * fades out, with the ReadyGo_Sound effect started alongside. iTween completion callbacks chain
 * PlayReady, PlayGo and HideSprites by method name.
 */
using UnityEngine;
using System.Collections;

public class ReadyGoController : MonoBehaviour {
	public PackedSprite readySprite;
	public PackedSprite goSprite;
	
	private void Awake() {
		goSprite.Hide(true);
	}
	
	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	}
	
	public void Play() {
		PlayReady();
		PlaySound();
	}

	private void PlaySound() {
		AudioSource sfx = SoundManager.instance.GetSfxSource("ReadyGo_Sound");
		StartCoroutine(CoPlaySound(sfx));
	}
	
	private IEnumerator CoPlaySound(AudioSource sfx) {
		// The sound plays one frame after Play is called.
		yield return 0;
		sfx.PlayOneShot(sfx.clip);
	}

	
	private void PlayReady() {
		readySprite.Hide(false);
		iTween.ScaleFrom(readySprite.gameObject, iTween.Hash(
			"scale", Vector3.zero,
			"time", 3f,
			"oncompletetarget", gameObject,
			"oncomplete", "PlayGo"
		));
	}
	private void PlayGo() {
		readySprite.Hide(true);
		goSprite.Hide(false);
		
		iTween.FadeTo(goSprite.gameObject, iTween.Hash(
			"alpha", 0f,
			"time", 1f,
			"oncompletetarget", gameObject,
			"oncomplete", "HideSprites"
		));
		
		// The game is set running as soon as Go appears, not when its fade ends.
		PlayGame();
	}
	private void HideSprites() {
		readySprite.Hide(true);
		goSprite.Hide(true);
	}
	private void PlayGame() {
		GameManager.instance.GameRunning = true;
	}
}
