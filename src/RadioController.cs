/*
 * Two button handlers that set GameCreator's createType directly to character or bike, with
 * neither the one-frame delay nor the SetNext call that DriverVehicleButtonController uses.
 */
using UnityEngine;

public class RadioController : MonoBehaviour
{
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
    //    Events
    // -------------------------------------------------

    void OnCharButton()
    {
        GameManager.instance.GetGameCreator().createType = GameCreator.eCreateType.CHARACTER;
    }

    void OnBikeButton()
    {
        GameManager.instance.GetGameCreator().createType = GameCreator.eCreateType.BIKE;
    }
}
