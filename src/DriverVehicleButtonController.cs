/*
 * Handles the driver and vehicle buttons: each press waits one frame, then sets GameCreator's
 * createType to character or bike and calls SetNext. EnableButtons switches both buttons on or off
 * together.
 */
using UnityEngine;
using System.Collections;

public class DriverVehicleButtonController : MonoBehaviour
{
    public UIButton driverButton;
    public UIButton vehicleButton;


    // -------------------------------------------------
    //    Monobehaviour functions
    // -------------------------------------------------

    void Start()
    {
    }

    void Update()
    {
    }

    
    // -------------------------------------------------
    //    External Functions
    // -------------------------------------------------

    public void EnableButtons( bool state )
    {
        driverButton.controlIsEnabled = state;
        vehicleButton.controlIsEnabled = state;
    }

    // -------------------------------------------------
    //    Events
    // -------------------------------------------------

    void OnDriverButton()
    {
        StartCoroutine(CoroutineDriver());
    }

    IEnumerator CoroutineDriver()
    {
        // Yielding 0 moves the change to the next frame, after the current button callback has
        // returned.
        yield return 0;

        // createType is assigned before SetNext is called, and both go through the same
        // GameCreator.
        GameManager.instance.GetGameCreator().createType = GameCreator.eCreateType.CHARACTER;
        GameManager.instance.GetGameCreator().SetNext();
    }

    void OnVehicleButton()
    {
        StartCoroutine(CoroutineVehicle());
    }

    IEnumerator CoroutineVehicle()
    {
        yield return 0;

        // Same sequence as CoroutineDriver, but with BIKE.
        GameManager.instance.GetGameCreator().createType = GameCreator.eCreateType.BIKE;
        GameManager.instance.GetGameCreator().SetNext();
    }
}
