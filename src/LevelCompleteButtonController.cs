/*
 * Runs the next, retry and quit buttons of the level-complete screen, hiding all three one frame
 * after start and letting a toggle caller show, hide, enable or disable them together. Next stays
 * disabled when the full game is not bought and the current level is above 6, or when the current
 * level is the last (levelCount - 1). Retry and next disable the buttons, wait 0.6 seconds, then
 * either start a full-screen ad after recording which action was chosen, or load the mainGame
 * scene directly. Quit opens the quit-confirmation dialog.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteButtonController : MonoBehaviour ,IToggledGui
{
    //-----------------------------------------
    //-----------------------------------------
    //-----------------------------------------
    public UIButton nextButton;
    public UIButton retryButton;
    public UIButton quitButton;

    //-----------------------------------------
    //-----------------------------------------
    //-----------------------------------------
    // Use this for initialization
    void Start()
    {
        // With levelCount 10, level 9 disables next even when the game is bought; level 7 disables
        // it only when not bought.
        if ((!ApplicationManager.instance.isFullGameBought && ApplicationManager.instance.GetLevelData().currentLevel > 6)
            || (ApplicationManager.instance.GetLevelData().currentLevel == LevelData.levelCount - 1))
            nextButton.controlIsEnabled = false;

        StartCoroutine(CoroutineHideAtStart());
    }
	
    //-----------------------------------------
	// Update is called once per frame
	void Update () {
	
	}

    //-----------------------------------------
    public void SetVisible(bool state)
    {
        nextButton.Hide(!state);
        quitButton.Hide(!state);
        retryButton.Hide(!state);
    }

    //-----------------------------------------
    public bool IsVisible()
    {
        // Reports true whatever SetVisible last did.
        return true;
    }

    //-----------------------------------------
    public void SetEnable(bool state)
    {
        // This check wins over state, so SetEnable(true) never turns next back on for a locked or
        // final level.
        if ((!ApplicationManager.instance.isFullGameBought && ApplicationManager.instance.GetLevelData().currentLevel > 6)
            || (ApplicationManager.instance.GetLevelData().currentLevel == LevelData.levelCount - 1))
            nextButton.controlIsEnabled = false;
        else
            nextButton.controlIsEnabled = state;

        quitButton.controlIsEnabled = state;
        retryButton.controlIsEnabled = state;
    }

    //-----------------------------------------
    void OnQuitButton()
    {
        StartCoroutine(CoroutineQuit());
    }

    //-----------------------------------------
    IEnumerator CoroutineQuit()
    {
        // Waits one frame before opening the dialog.
        yield return 0;

        GameQuitConfirmController.instance.Show(this);
    }

    //-----------------------------------------
    void OnRetryButton()
    {
        // Disabled at the press and while an ad runs, so another press cannot start a second ad
        // or load.
        SetEnable(false);
        StartCoroutine(CoroutineRetry());
    }
    
    //-----------------------------------------
    IEnumerator CoroutineRetry()
    {
        // The 0.6 second wait runs with all buttons already disabled.
        yield return new WaitForSeconds(0.6f);

        if (PluginManager.Exists() && PluginManager.instance.isAdActive)
        {
            // The marker is set before the ad starts and records that a retry was chosen.
            MainGameGUI.instance.adFinishType = MainGameGUI.eAdFinishedType.RETRY;
            PluginManager.instance.ActivateAdFull();
        }
        else
            Application.LoadLevel("mainGame");
    }

    //-----------------------------------------
    void OnNextButton()
    {
        SetEnable(false);
        StartCoroutine(CoroutineNext());
    }

    //-----------------------------------------
    IEnumerator CoroutineNext()
    {
        yield return new WaitForSeconds(0.6f);

        if (PluginManager.Exists() && PluginManager.instance.isAdActive)
        {
            MainGameGUI.instance.adFinishType = MainGameGUI.eAdFinishedType.NEXT;
            PluginManager.instance.ActivateAdFull();
        }
        else
        {
            // currentLevel is advanced here only on the no-ad path; the ad path leaves it
            // unchanged in this method.
            ApplicationManager.instance.GetLevelData().currentLevel++;
            Application.LoadLevel("mainGame");
        }
    }

    //-----------------------------------------
    IEnumerator CoroutineHideAtStart()
    {
        // Hiding happens one frame after Start rather than inside it.
        yield return 0;
        SetVisible(false);
    }
}
