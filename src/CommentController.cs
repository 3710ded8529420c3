using UnityEngine;
using System.Collections;
using StringContainer;

/// <summary>
/// Asks the player for a store review when quitting to the main menu; a review attempt leads to the
/// thank-you page instead.
/// </summary>
public class CommentController : MonoBehaviour {
    //-------singleton variables-------
    static CommentController s_Instance = null;

    //-------private variables-------
    GuiHideController hideCtrl;
    /// <summary>
    /// Set when the store page is opened so returning to the app can count as having commented.
    /// </summary>
    bool isWaitingForComment;
    IToggledGui callingGui;
    bool initialized;

    // Use in this object script
    protected bool m_started;
    protected bool m_awake;

    //-------public variables-------
    #region valuables
    public static CommentController instance {
        get {
            if (s_Instance == null) {
                CommentController mySingleton = FindObjectOfType(typeof(CommentController)) as CommentController;

                // If the manager is found, just call Awake() to make sure that
                // we can set s_Instance
                if (mySingleton != null)
                    mySingleton.Awake();

                s_Instance = mySingleton;

                // You should print a warning within all objects that are 
                // derived from this if you try to call the object without it
                // existing in the scene. Never assume that is has already been
                // initalized.
                if (s_Instance == null && Application.isEditor) {
                    Debug.LogError("Could not locate a CommentController object. You have to have exactly one CommentController in the scene.");
                }
            }
            return s_Instance;
        }
    }

    // Within exists, you explicitely check if m_pInstance has been set
    static public bool Exists() {
        if (s_Instance == null) {
            CommentController mySingleton = FindObjectOfType(typeof(CommentController)) as CommentController;

            if (mySingleton != null)
                mySingleton.Awake();

            s_Instance = mySingleton;
        }

        // It does not automatically return the object if it exists
        return (s_Instance != null);
    }

    // When the scene changes, this function will be called. While s_Instance
    // itself should be destroyed as soon as the scene changes, our singleton
    // does not get recognized as such since its deconstructor is still called
    // later. Thus we need to set m_pInstance explicitly to null to ensure that
    // Exists() is false at this point.
    public void OnDestroy() {
        s_Instance = null;
    }
    #endregion

    #region built-in function
    // Use this for initialization
    void Awake() {
        if (m_awake) {
            return;
        }

        m_awake = true;

        if (s_Instance != null) {
            Debug.LogError("You can only have one instance of this singleton object in existence.");
        }
        else {
            s_Instance = this;
        }

        // Init vars
        hideCtrl = GetComponent<GuiHideController>();
        hideCtrl.hideAtStart = true;
    }

    // Use this for initialization
    void Start() {
        if (m_started) {
            return;
        }

        m_started = true;
    }

    // Update is called once per frame
    void Update() {
        if (!initialized) {
            initialized = true;
        }
    }
    #endregion

    //-------OnClick-------

    #region methods
    public void Show(IToggledGui previousGui) {
        callingGui = previousGui;
        callingGui.SetEnable(false);
        hideCtrl.HideImmediately(false);
        // The quit confirmation is hidden without re-enabling its caller, which stays disabled
        // under this dialog.
        GameQuitConfirmController.instance.Hide(false);
    }

    /// <summary>
    /// True loads the main menu directly; false passes the caller on to the thank-you page, which
    /// then records the comment.
    /// </summary>
    public void Hide(bool isBackToMenu) {
        if (isBackToMenu) {
            // Back to main menu
            Application.LoadLevel(ApplicationManager.instance.GetMainMenuName());
        }
        else {
            hideCtrl.HideImmediately(true);
            CommentThankYou.instance.Show(callingGui);
        }
    }
    #endregion

    public void OnOkButton() {
        StartCoroutine(CoroutineOk());
    }

    IEnumerator CoroutineOk() {
        yield return 0;

        Hide(true);
    }

    public void OnCommentButton() {
        StartCoroutine(CoroutineComment());
    }

    IEnumerator CoroutineComment() {
        yield return 0;

        // On Amazon no store page is opened and the player goes straight to the thank-you page.
        if (ApplicationManager.instance.isAmazon) {
            Hide(false);
        }
        else {
            // Open comment page
            Application.OpenURL("market://details?id=com.example.game");
            isWaitingForComment = true;
        }
    }

    /// <summary>
    /// The store page pauses the app; on resume after it, the thank-you flow continues.
    /// </summary>
    void OnApplicationPause(bool isPaused) {
        if (isPaused) {

        }
        else {
            if (isWaitingForComment) {
                isWaitingForComment = false;
                Hide(false);
            }
        }
    }
}
