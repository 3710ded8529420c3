/*
 * Handles a screen's back and play buttons: back loads the main menu, while play checks purchase
 * status before loading the tutorial or the main game.
 */
using UnityEngine; 
using System.Collections; 
 
public class BackPlayButtonController:MonoBehaviour{ 
 
	public UIButton backButton; 
	public UIButton playButton; 
	 
	void Start(){ 
	} 
 	 
 	void Update(){ 
 	} 
 	 
 	public void EnableButtons(bool state){ 
		backButton.controlIsEnabled=state; 
		playButton.controlIsEnabled=state; 
 	} 
	
 	void OnBackButton(){ 
		StartCoroutine(CoroutineBack()); 
	} 
	IEnumerator CoroutineBack(){ 
		// Waits one frame before the main menu loads.
		yield return 0; 
		Application.LoadLevel(ApplicationManager.instance.GetMainMenuName()); 
	} 
 
	 
	void OnPlayButton(){ 
		StartCoroutine(CoroutinePlay()); 
 	} 
	IEnumerator CoroutinePlay(){ 
		yield return new WaitForSeconds(0.6f); 
		 
		if(!ApplicationManager.instance.isFullGameBought){
			// Without the full game, a character or vehicle index above 1 (for example 2) opens
			// the purchase prompt, and the game does not start.
			if(GameManager.instance.GetGameCreator().characterIndex>1 ||GameManager.instance.GetGameCreator().vehicleIndex>1)
			{	
				CustomizationPurchaseController.instance.Show(CustomizationGUI.instance);
				yield break;
			}
		}
		 
		PlayGame(); 
	} 
	void PlayGame(){ 
		if(ApplicationManager.instance.isFirstTime) 
			Application.LoadLevel("tutorial");	 
		else 
			Application.LoadLevel("mainGame"); 
	} 
}
