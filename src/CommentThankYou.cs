using UnityEngine;
using System.Collections;
using StringContainer;

/// <summary>
/// Final page of the review flow; showing it marks the player as having commented, and closing it
/// goes to the main menu.
/// </summary>
public class CommentThankYou : MonoBehaviour {
    //-------singleton variables-------
    static CommentThankYou s_Instance = null;

    //-------private variables-------
    GuiHideController hideCtrl;
    IToggledGui callingGui;
    bool initialized;

    // Use in this object script
    protected bool m_started;
    protected bool m_awake;

    //-------public variables-------
    #region valuables
    public static CommentThankYou instance {
        get {
            if (s_Instance == null) {
                CommentThankYou mySingleton = FindObjectOfType(typeof(CommentThankYou)) as CommentThankYou;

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
                    Debug.LogError("Could not locate a CommentThankYou object. You have to have exactly one CommentThankYou in the scene.");
                }
            }
            return s_Instance;
        }
    }

    // Within exists, you explicitely check if m_pInstance has been set
    static public bool Exists() {
        if (s_Instance == null) {
            CommentThankYou mySingleton = FindObjectOfType(typeof(CommentThankYou)) as CommentThankYou;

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

        // Saved as soon as the page is shown, so the review prompt stops even if the app closes
        // before OK is pressed.
        ApplicationManager.instance.GetCommentSystem().HasCommented = true;
        ApplicationManager.instance.GetCommentSystem().SaveHasCommented();
    }

    /// <summary>
    /// Always leaves for the main menu, so the disabled caller is never re-enabled here.
    /// </summary>
    public void Hide() {
        // Back to main menu
        Application.LoadLevel(ApplicationManager.instance.GetMainMenuName());
    }
    #endregion

    public void OnOkButton() {
        StartCoroutine(CoroutineOk());
    }

    IEnumerator CoroutineOk() {
        yield return 0;

        Hide();
    }
}
