using UnityEngine;
using System.Collections;

public class CancelOkController : MonoBehaviour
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

    void OnOkButton()
    {
        StartCoroutine(CoroutineOk());
    }

    /// <summary>
    /// Waits one frame before loading "mainGame", so the scene change happens outside the button's
    /// click handler. Like the tutorial's own skip, it clears the first-time flag.
    /// </summary>
    IEnumerator CoroutineOk()
    {
        yield return 0;
        Application.LoadLevel("mainGame");
        ApplicationManager.instance.isFirstTime = false;
    }

    void OnCancelButton()
    {
        StartCoroutine(CoroutineCancel());
    }

    /// <summary>
    /// Only waits one frame; cancelling loads no scene.
    /// </summary>
    IEnumerator CoroutineCancel()
    {
        yield return 0;
    }

    
}
