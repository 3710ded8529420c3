using UnityEngine;
using System.Collections;
using StringContainer;

/// <summary>
/// Dialog offering the full game purchase; it disables the page that opened it and restores it on
/// close.
/// </summary>
public class BuyFullFrameController : MonoBehaviour, IToggledGui {
    //-------singleton variables-------
    static BuyFullFrameController s_Instance = null;

    //-------private variables-------
    GuiHideController hideCtrl;
    IToggledGui callingGui;
    bool initialized;

    // instanced from inspector
    public UIButton buyButton;
    public UIButton cancelButton;

    public SpriteText[] buyCaptions;
    public SpriteText[] boughtCaptions;

    // Use in this object script
    protected bool m_started;
    protected bool m_awake;

    //-------public variables-------
    #region valuables
    public static BuyFullFrameController instance {
        get {
            if (s_Instance == null) {
                BuyFullFrameController mySingleton = FindObjectOfType(typeof(BuyFullFrameController)) as BuyFullFrameController;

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
                    Debug.LogError("Could not locate a BuyFullFrameController object. You have to have exactly one BuyFullFrameController in the scene.");
                }
            }
            return s_Instance;
        }
    }

    // Within exists, you explicitely check if m_pInstance has been set
    static public bool Exists() {
        if (s_Instance == null) {
            BuyFullFrameController mySingleton = FindObjectOfType(typeof(BuyFullFrameController)) as BuyFullFrameController;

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
    void Awake() {
        if (m_awake) {
            return;
        }

        m_awake = true;

        // Set singleton
        if (s_Instance != null) {
            Debug.LogError("You can only have one instance of this singleton object in existence.");
        }
        else {
            s_Instance = this;
        }

        // Init vars
        hideCtrl = GetComponent<GuiHideController>();
        // Set in Awake so the GuiHideController sees it before its own Start hides the frame.
        hideCtrl.hideAtStart = true;
    }

    void Start() {
        if (m_started) {
            return;
        }

        m_started = true;

        // Begin
        ShowBuyCaptions(true);
        ShowBoughtCaptions(false);
    }

    // Update is called once per frame
    void Update() {
        if (!initialized) {
            initialized = true;
        }
    }
    #endregion

    #region methods
    public void ShowBuyCaptions(bool isShow) {
        foreach (SpriteText i in buyCaptions) {
            i.Hide(!isShow);
        }
    }

    public void ShowBoughtCaptions(bool isShow) {
        foreach (SpriteText i in boughtCaptions) {
            i.Hide(!isShow);
        }
    }
    #endregion

    #region IToggledGui
    /// <summary>
    /// callingGui must be non-null; Hide later re-enables it, so Show has to be called before Hide.
    /// </summary>
    public void Show(IToggledGui previousGui) {
        callingGui = previousGui;

        // Hide calling page
        callingGui.SetEnable(false);

        SetVisible(true);
    }

    public void Hide() {
        // Throws if Hide runs without a prior Show, since callingGui is then null.
        callingGui.SetEnable(true);
        callingGui = null;

        SetVisible(false);
    }

    public void SetVisible(bool state) {
        hideCtrl.HideImmediately(!state);
    }

    public bool IsVisible() {
        return !hideCtrl.Hide;
    }

    public void SetEnable(bool state) {
        // Once the full game is bought the buy button stays disabled and hidden whatever state is
        // passed; only cancel follows state.
        if (ApplicationManager.instance.isFullGameBought) {
            buyButton.controlIsEnabled = false;
            buyButton.Hide(true);

            ShowBuyCaptions(false);
            ShowBoughtCaptions(true);
        }
        else {
            buyButton.controlIsEnabled = state;

            ShowBuyCaptions(true);
            ShowBoughtCaptions(false);
        }

        cancelButton.controlIsEnabled = state;
    }
    #endregion

    //-------OnClick-------
    public void OnBuyButton() {
        StartCoroutine(CoroutineBuy());
    }

    IEnumerator CoroutineBuy() {
        // Waiting one frame lets the button's own click handling finish before the dialog changes.
        yield return 0;

        // If purchases are inactive the button does nothing and the dialog stays open.
        if (PluginManager.instance.isPurchaseActive) {
            // The wait screen receives this frame as its caller, so it can disable and later
            // restore it.
            PleaseWaitPurchase.instance.Show(this);

            // In-App purchase [0].
            PurchaseManager.instance.Buy(0);
        }
    }

    public void OnCancelButton() {
        StartCoroutine(CoroutineCancel());
    }

    IEnumerator CoroutineCancel() {
        yield return 0;

        // End process
        Hide();
    }
}
