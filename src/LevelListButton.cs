/*
 * One cell of the level-select grid. Setting ButtonState switches between three looks. Locked
 * hides the button and shows a lock or buy-lock sprite. Active marks this stage as current in
 * LevelData. Unlocked shows the button normally. A static index remembers the last button made
 * active, so a click can return it to unlocked first. Stars go through LevelStarControl and are
 * hidden for locked stages.
 */
using UnityEngine;
using System.Collections;

public class LevelListButton : MonoBehaviour
{
    public UIRadioBtn levelButton;
    public PackedSprite lockedSprite;
    public PackedSprite lockedBuySprite;
    public LevelNumberControl numberControl;
    public LevelStarControl starControl;


    // -------------------------------------------------
    //    Monobehaviour functions
    // -------------------------------------------------

    void Start()
    {
		levelButton.soundToPlay = SoundManager.instance.GetSfxSource("ButtonLvlSFX_Sound");
	}

    void Update()
    {
    }

    // -------------------------------------------------
    //    Private Functions
    // -------------------------------------------------

    // properties
    
    private LevelData.eStageSelectButtonState buttonState;

    public LevelData.eStageSelectButtonState ButtonState
    {
        get
        {
            return buttonState;
        }
        set
        {
            _SetButtonState(value);
        }
    }

    private int starCount;
    public int StarCount
    {
        get
        {
            return starCount;
        }
        set
        {
            _SetStarCount(value);
        }
    }

    private int stageID;
    public int StageID
    {
        get
        {
            return stageID;
        }
        set
        {
            stageID = value;
            // LevelNumberControl copies levelNumber into its texts in Start, so StageID must be
            // set before then; for example, stage 0 shows as 1.
            numberControl.levelNumber = value + 1; // convert from zero-based index to 1-based number
        }
    }


    /// <summary>
    /// Shared by all buttons: holds the stageID of the button last set ACTIVE, or -1 until one has
    /// been.
    /// </summary>
    public static int lastToggleLevelButtonIdx = -1;
    // functions
    
    private void _SetButtonState(LevelData.eStageSelectButtonState state)
    {
        buttonState = state;

        // lock state
        if ((buttonState == LevelData.eStageSelectButtonState.LOCKED) ||
            (buttonState == LevelData.eStageSelectButtonState.NONE))
        {
            levelButton.controlIsEnabled = false;
            renderer.enabled = false;
            // Stage indices above 7, the ninth stage onward, show the buy-lock sprite while the
            // full game isn't bought; the others show the plain lock.
            if (!ApplicationManager.instance.isFullGameBought && stageID > 7)
            {
                lockedSprite.renderer.enabled = false;
                lockedBuySprite.renderer.enabled = true;
            }
            else
            {
                lockedSprite.renderer.enabled = true;
                lockedBuySprite.renderer.enabled = false;
            }
            // With isLocked set, LevelNumberControl ignores later IsNumberActive changes for this
            // button.
            numberControl.isLocked = true;
            levelButton.SetState((int)UIButton.CONTROL_STATE.ACTIVE);
            

        }
        else if (buttonState == LevelData.eStageSelectButtonState.ACTIVE) // active state
        {
            levelButton.controlIsEnabled = true;
            renderer.enabled = true;
            lockedSprite.renderer.enabled = false;
            lockedBuySprite.renderer.enabled = false;

            // Recording this index lets the next OnClick return this button to unlocked.
            lastToggleLevelButtonIdx = stageID;
            numberControl.IsNumberActive = true;
            levelButton.SetState((int)UIButton.CONTROL_STATE.NORMAL);

            

            // assign current stage
            int activeWorld = ApplicationManager.instance.GetLevelData().currentWorld;
            ApplicationManager.instance.GetLevelData().currentStage = stageID;
            // Making a button active also selects its stage: LevelData's current stage and level
            // come from the current world and this stageID.
            ApplicationManager.instance.GetLevelData().currentLevel = LevelData.WorldStageToLevel(activeWorld, stageID);
        }
        else // unlocked state
        {
            levelButton.controlIsEnabled = true;
            renderer.enabled = true;
            lockedSprite.renderer.enabled = false;
            lockedBuySprite.renderer.enabled = false;

            numberControl.IsNumberActive = false;            
            levelButton.SetState((int)UIButton.CONTROL_STATE.OVER);
        } 
    }

    private void _SetStarCount(int count)
    {
        // Reads ButtonState, so Set must assign the state before the stars; reversing that order
        // would hide or show stars based on the old state.
        if ( (ButtonState == LevelData.eStageSelectButtonState.LOCKED) ||
             (ButtonState == LevelData.eStageSelectButtonState.NONE) )
        {
            starControl.Hide(true);
        }
        else {
            starControl.Hide(false);
        }

        starControl.StarCount = count;

        starCount = count;
    }
    
    // -------------------------------------------------
    //    External Functions
    // -------------------------------------------------

    public void Set(LevelData.eStageSelectButtonState state, int starCount)
    {

        ButtonState = state;
        StarCount = starCount;
    }

    // -------------------------------------------------
    //    Events
    // -------------------------------------------------

    void OnClick()
    {
        // Returns the previously active button to UNLOCKED through the dialog's static list before
        // making this one ACTIVE.
        if (lastToggleLevelButtonIdx > -1)
        {
            LevelSelectDialog.SetButtonState(lastToggleLevelButtonIdx, LevelData.eStageSelectButtonState.UNLOCKED);
        }
        ButtonState = LevelData.eStageSelectButtonState.ACTIVE;

        StartCoroutine(CoroutineOk());
    }

    IEnumerator CoroutineOk()
    {
        yield return 0;

        // Closes level selection one frame after the click.
        CustomizationGUI.instance.ShowLevelSelectDialog(false);
    }

}
