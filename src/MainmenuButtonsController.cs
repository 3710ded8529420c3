/*
 * Drives the main menu buttons. Each press handler starts a short coroutine that either loads the
 * customization scene or opens the purchase, options or credits panel. When it opens a panel, it
 * passes the menu GUI as the one to disable and later restore. The purchase button is kept
 * disabled whenever no PurchaseManager exists.
 */
using UnityEngine;
using System.Collections;

public class MainmenuButtonsController : MonoBehaviour, IToggledGui {
	public UIButton playButton;
	public UIButton optionsButton;
	public UIButton purchaseButton;
	public UIButton creditsButton;

	private void Awake() {
		if (purchaseButton != null && (!PurchaseManager.Exists())) {
			purchaseButton.controlIsEnabled = false;
		}
	}
	
	// Use this for initialization
	private void Start () {
		// Any GameManager still alive in the scene is destroyed immediately when the menu starts.
		if (GameManager.Exists()) {
			DestroyImmediate(GameManager.instance.gameObject);
		}
	}
	
	// Update is called once per frame
	private void Update () {		
	}
	
	private void OnPlayButton() {
		StartCoroutine(CoroutinePlay());
	}
	private IEnumerator CoroutinePlay() {
		// The scene load happens 0.6 seconds after the press, not at once.
		yield return new WaitForSeconds(0.6f);
		Application.LoadLevel("customization");
	}
	
	private void OnPurchaseButton() {
		StartCoroutine(CoroutinePurchase());
	}
	
	private IEnumerator CoroutinePurchase() {
		yield return 0;
		PurchaseFrameController.instance.Show(MainMenuGUI.instance);
	}
	
	private void OnOptionButton() {
		StartCoroutine(CoroutineOption());
	}
	
	private IEnumerator CoroutineOption() {
		yield return 0;
		OptionController.instance.Show(MainMenuGUI.instance);
	}
	
	private void OnCreditsButton() {
		StartCoroutine(CoroutineCredits());
	}
	
	private IEnumerator CoroutineCredits() {
		yield return 0;
		CreditsController.instance.Show(MainMenuGUI.instance);
	}
	
	public void SetVisible(bool state) {
	}

	public bool IsVisible() {
		return true;
	}
	
	public void SetEnable(bool state) {
		playButton.controlIsEnabled = state;
		optionsButton.controlIsEnabled = state;
		creditsButton.controlIsEnabled = state;
		
		// The purchase button is optional. Without a PurchaseManager it stays off even when state
		// is true, matching what Awake set.
		if (purchaseButton != null) {
			if (!PurchaseManager.Exists()) {
				purchaseButton.controlIsEnabled = false;
			}
			else {
				purchaseButton.controlIsEnabled = state;
			}
		}
	}
}
