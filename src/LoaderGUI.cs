/*
 * Plays two splash screens one after the other and then loads the main menu scene. Start shows
 * only the first sprite and fades it in. Each iTween completion callback then names the next step,
 * so the chain runs: fade in, two-second hold in a coroutine, fade out, then the same for the
 * second sprite, and finally NextScene. The sequence field records which splash is current, so
 * that Update can let any key press skip ahead.
 */
using UnityEngine;
using System.Collections;

public class LoaderGUI : MonoBehaviour {
	public enum eLoaderSequence {
		NONE,
		CAPTIVE,
		IXTEDEX
	}
	public SpriteRoot captiveSpr;
	public SpriteRoot ixtedexSpr;
	private eLoaderSequence sequence = eLoaderSequence.NONE;
	
	// Use this for initialization
	void Start () {
		captiveSpr.Hide(false);
		ixtedexSpr.Hide(true);
		
		FadeInToCaptive();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown) {
			// Stopping coroutines cancels a pending fade-out wait, and stopping the first splash's
			// tween its completion, so neither can fire the next step twice.
			StopAllCoroutines();
			// A key during the first splash jumps straight to the second, and a key during the
			// second loads the menu at once. In NONE a key does nothing.
			if (sequence == eLoaderSequence.CAPTIVE) {
				iTween.Stop(captiveSpr.gameObject);
				FadeInToIxtedex();
			}
			else if (sequence == eLoaderSequence.IXTEDEX) {
				NextScene();
			}
		}
	}
	
	private void FadeInToCaptive() {
		// The oncomplete strings must match method names on this GameObject exactly, since the
		// callbacks are looked up by name.
		iTween.FadeFrom(captiveSpr.gameObject, iTween.Hash(
			"alpha", 0f,
			"time", 1f,
			"oncompletetarget", gameObject,
			"oncomplete", "FadeOutFromCaptive"
		));
		sequence = eLoaderSequence.CAPTIVE;
	}
	private void FadeOutFromCaptive() {
		StartCoroutine(CoRtnFadeOutFromCaptive());
	}
	private IEnumerator CoRtnFadeOutFromCaptive() {
		yield return new WaitForSeconds(2f);
		iTween.FadeTo(captiveSpr.gameObject, iTween.Hash(
			"alpha", 0f,
			"time", 1f,
			"oncompletetarget", gameObject,
			"oncomplete", "FadeInToIxtedex"
		));
	}
	
	private void FadeInToIxtedex () {
		captiveSpr.Hide(true);		
		ixtedexSpr.Hide(false);
		sequence = eLoaderSequence.IXTEDEX;
		
		iTween.FadeFrom(ixtedexSpr.gameObject, iTween.Hash(
			"alpha", 0f,
			"time", 1f,
			"oncompletetarget", gameObject,
			"oncomplete", "FadeOutFromIxtedex"
		));
	}
	private void FadeOutFromIxtedex () {
		StartCoroutine(CoRtnFadeOutFromIxtedex());
	}
	private IEnumerator CoRtnFadeOutFromIxtedex() {
		yield return new WaitForSeconds(2f);
		iTween.FadeTo(ixtedexSpr.gameObject, iTween.Hash(
			"alpha", 0f,
			"time", 1f,
			"oncompletetarget", gameObject,
			"oncomplete", "NextScene"
		));
	}
	
	private void NextScene() {
		Application.LoadLevel(ApplicationManager.instance.GetMainMenuName());
	}

	private IEnumerator CoroutineNextScene() {
		yield return new WaitForSeconds(1);
		Application.LoadLevel(ApplicationManager.instance.GetMainMenuName());
	}
}
