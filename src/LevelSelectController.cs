/*
 * Drives level selection from a two-state toggle button. State 1 opens the level dialog and
 * disables the driver/vehicle and back/play buttons; state 0 re-enables them and hides the dialog.
 * The caption shows the current level every frame.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectController : MonoBehaviour
{
    public UIStateToggleBtn levelButton;
    public LevelSelectDialog levelSelectDialog;
    public SpriteText levelCaption;

    // -------------------------------------------------
    //    Monobehaviour functions
    // -------------------------------------------------

    void Awake()
    {
        // Every value change of the toggle is routed through LevelChangeValue into OnChange.
        levelButton.SetValueChangedDelegate( LevelChangeValue );
    }
    void Start()
    {
    }

    void Update()
    {
        // currentLevel is zero-based; for example, 0 displays "LEVEL 1".
        levelCaption.Text = "LEVEL " + (ApplicationManager.instance.GetLevelData().currentLevel+1).ToString();
    }

    // -------------------------------------------------
    //    Events
    // -------------------------------------------------

    void LevelChangeValue( IUIObject obj)
    {
        OnChange();
    }

    public void OnChange()
    {
        if (levelButton.StateNum == 0) // state is select a level
        {
            CustomizationGUI.instance.driverVehicleController.EnableButtons(true);
            CustomizationGUI.instance.backPlayButtonController.EnableButtons(true);
            // Hide(true) hides the dialog, one frame later through the coroutine.
            StartCoroutine(CoroutineHideDialog(true));
        }
        else
        if (levelButton.StateNum == 1) // state is navigation to select
        {
            StartCoroutine(CoroutineHideDialog(false));

            CustomizationGUI.instance.driverVehicleController.EnableButtons(false);
            CustomizationGUI.instance.backPlayButtonController.EnableButtons(false);


        }
    }

    IEnumerator CoroutineHideDialog( bool state )
    {
        yield return 0;

        levelSelectDialog.Hide(state);
    }
}
