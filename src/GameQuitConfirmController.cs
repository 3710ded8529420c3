using UnityEngine;
using System.Collections;
using StringContainer;

/// <summary>
/// Asks for confirmation before quitting to the main menu, and can hand off to the review prompt
/// first.
/// </summary>
public class GameQuitConfirmController : MonoBehaviour {
    //-------singleton variables-------
    static GameQuitConfirmController s_Instance = null;

    public UIButton yesButton;
    public UIButton noButton;

    IToggledGui callingGui;
    GuiHideController hideCtrl;

    // Use in this object script
    protected bool m_started;
    protected bool m_awake;

    //-------public variables-------
    #region valuables
    public static GameQuitConfirmController instance {
        get {
            if (s_Instance == null) {
                GameQuitConfirmController mySingleton = FindObjectOfType(typeof(GameQuitConfirmController)) as GameQuitConfirmController;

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
                    Debug.LogError("Could not locate a GameQuitConfirmController object. You have to have exactly one GameQuitConfirmController in the scene.");
                }
            }
            return s_Instance;
        }
    }

    // Within exists, you explicitely check if m_pInstance has been set
    static public bool Exists() {
        if (s_Instance == null) {
            GameQuitConfirmController mySingleton = FindObjectOfType(typeof(GameQuitConfirmController)) as GameQuitConfirmController;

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

    }
    #endregion

    //-------OnClick-------

    #region methods
    public void Show(IToggledGui previousGui) {
        callingGui = previousGui;

        // Hide calling page
        callingGui.SetEnable(false);

        hideCtrl.HideImmediately(false);
    }

    public void Hide(bool isEnableCallingGui) {
        // CommentController passes false so the caller stays disabled under the review dialog that
        // replaces this one.
        if (isEnableCallingGui) {
            callingGui.SetEnable(true);
        }

        callingGui = null;
        hideCtrl.HideImmediately(true);
    }
    #endregion

    public void OnYesButton() {
        StartCoroutine(CoroutineYes());
    }

    IEnumerator CoroutineYes() {
        // Three frame waits before acting; the comment dialog or scene change follows only after
        // them.
        yield return 0;
        yield return 0;
        yield return 0;

        // Show comment controller if needed
        if (ApplicationManager.instance.GetCommentSystem().IsNeedToComment()) {
            CommentController.instance.Show(callingGui);
        }
        else {
            // Back to main menu
            Application.LoadLevel(ApplicationManager.instance.GetMainMenuName());
        }
    }

    public void OnNoButton() {
        StartCoroutine(CoroutineNo());
    }

    IEnumerator CoroutineNo() {
        yield return 0;

        // Hide this frame & re-enable calling gui
        Hide(true);
    }
}
