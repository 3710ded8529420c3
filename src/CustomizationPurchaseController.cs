using UnityEngine;
using System.Collections;

/// <summary>
/// Dialog offering to buy the full game, play with the default driver and vehicle, or cancel. It is
/// a scene singleton shown over another IToggledGui, whose buttons it disables while open.
/// </summary>
public class CustomizationPurchaseController : MonoBehaviour, IToggledGui
{
    public UIButton buyFullButton;
    public UIButton useDefaultButton;
    public UIButton cancelButton;

    private IToggledGui callingGui;

    private bool initialized;

    private GuiHideController hideCtrl;    


    // -------------------------------------------------
    //    Singleton
    // -------------------------------------------------

    static private CustomizationPurchaseController s_Instance = null;

    // This defines a static instance property that attempts to find the manager object in the scene and
    // returns it to the caller.
    public static CustomizationPurchaseController instance
    {
        get
        {
            // Same lookup as CustomizationGUI.instance. The first object found registers through
            // an early Awake, and null is returned if none exists.
            if (s_Instance == null)
            {
                //  FindObjectOfType(...) returns the first CustomizationPurchaseController object in the scene.
                                
                CustomizationPurchaseController result = FindObjectOfType(typeof(CustomizationPurchaseController)) as CustomizationPurchaseController;
                if (result != null)
                {
                    result.Awake();   // Forces an early instance initialization
                }

                s_Instance = result;

                if (s_Instance == null && Application.isEditor)
                {
                    // Log an error if we are running within the editor
                    Debug.LogError ("Could not locate a CustomizationPurchaseController object. You have to have exactly one CustomizationPurchaseController in the scene.");
                }
            }

            return s_Instance;
        }
    }

    public static bool Exists()
    {
        if (s_Instance == null)
        {
            //  FindObjectOfType(...) returns the first CustomizationPurchaseController object in the scene.
                                
            CustomizationPurchaseController result = FindObjectOfType(typeof(CustomizationPurchaseController)) as CustomizationPurchaseController;
            if (result != null)
            {
                result.Awake();   // Forces an early instance initialization
            }

            s_Instance = result;
        }

        return (s_Instance != null);
    }

    public void OnDestroy()
    {
        // Release reference on exit
        s_Instance = null;
    }

    protected bool m_started = false;
    protected bool m_awake = false;
	
    // -------------------------------------------------
    //    Monobehaviour function
    // -------------------------------------------------

	void Awake()
    {
        if (m_awake == true)
            return;

        m_awake = true;

        // check for an existing self from a previous level
        if (s_Instance != null) {
            Debug.LogError("You can only have one instance of this singleton object in existence.");
        }
        else {
            s_Instance = this;
        }

        // A GuiHideController must sit on the same object. hideAtStart keeps the dialog hidden
        // until Show.
        hideCtrl = GetComponent<GuiHideController>();
        hideCtrl.hideAtStart = true;

        // start preparing purchase data
        if (PluginManager.Exists() && PluginManager.instance.isPurchaseActive && 
            !ApplicationManager.instance.isFullGameBought)
        {
            PurchaseManager.instance.RequestProductData();
        }
    }

	void Start()
    {
        // check for multiple starts
        if (m_started == true)
            return;

        m_started = true;

        // The object is renamed to the class name, "CustomizationPurchaseController", whatever it
        // was called in the scene.
        gameObject.name = GetType().ToString();
    }
	
	void Update ()
    {
        if (!initialized)
        {
            initialized = true;
        }
    }

    // -------------------------------------------------
    //    External Functions
    // -------------------------------------------------

    public void Show( IToggledGui previousGui)
    {
        // The caller is disabled while the dialog is open and re-enabled by Hide.
        callingGui = previousGui;

        callingGui.SetEnable(false);     

        SetVisible(true);
    }

    /// <summary>
    /// Must follow a Show, because it uses the stored caller and then clears it.
    /// </summary>
    public void Hide()
    {
        callingGui.SetEnable(true);
        callingGui = null;

        SetVisible(false);
    }
    
    // -------------------------------------------------
    // IToggledGui Interface
    // -------------------------------------------------

	public void SetVisible(bool state)
	{
        // HideImmediately takes a hide flag, so visible true means hide false.
        hideCtrl.HideImmediately(!state); // the Hide turned off is the Visible turned on
    }

	public bool IsVisible()
	{
        return (!hideCtrl.Hide); // the Hide turned off is the Visible turned on
    }

	public void SetEnable(bool state)
    {
        buyFullButton.controlIsEnabled = state;
        useDefaultButton.controlIsEnabled = state;
        cancelButton.controlIsEnabled = state;
    }

    // -------------------------------------------------
    // Events
    // -------------------------------------------------

    public void OnBuyFullButton()
    {
        StartCoroutine(CoroutineBuyFull());
    }

    /// <summary>
    /// Waits one frame, then, only when purchases are active, shows the wait dialog over this one
    /// and buys product 0. Otherwise nothing happens.
    /// </summary>
    IEnumerator CoroutineBuyFull()
    {
        yield return 0;

        if (PluginManager.instance.isPurchaseActive)
        {
            PleaseWaitPurchase.instance.Show(this);
            
            PurchaseManager.instance.Buy(0);
        }
    }

    public void OnUseDefaultButton()
    {
        StartCoroutine(CoroutineUseDefault());
    }

    IEnumerator CoroutineUseDefault()
    {
        yield return 0;

        // Default play resets both the vehicle and the character choice to index 0 before loading.
        GameManager.instance.GetGameCreator().vehicleIndex = 0;
        GameManager.instance.GetGameCreator().characterIndex = 0;

        PlayGame();
    }

    public void OnCancelButton()
    {
        StartCoroutine(CoroutineCancel());
    }

    IEnumerator CoroutineCancel()
    {
        yield return 0;

        Hide();
    }

    /// <summary>
    /// A first-time player is sent to "tutorial"; everyone else goes to "mainGame".
    /// </summary>
    private void PlayGame()
    {
        // load tutorial or main game
        if (ApplicationManager.instance.isFirstTime)
        {
            Application.LoadLevel("tutorial");
        }
        else
        {
            Application.LoadLevel("mainGame");
        }
    }
}
