/*
 * Singleton for the customization screen that holds the driver/vehicle, level-select and back/play
 * button controllers. Escape presses are turned into a back-button activation, throttled by a 0.2
 * s window. ShowLevelSelectDialog drives the level toggle open or closed, and SetEnable turns all
 * five buttons on or off together.
 */
using UnityEngine;

public class CustomizationGUI : MonoBehaviour, IToggledGui
{
    public DriverVehicleButtonController driverVehicleController;
    public LevelSelectController levelSelectController;
    public BackPlayButtonController backPlayButtonController;
    
    private float lastEscButtonTriggerTime;

    static private CustomizationGUI s_Instance = null;

    // This defines a static instance property that attempts to find the manager object in the scene and
    // returns it to the caller.
    public static CustomizationGUI instance
    {
        get
        {
            // On the first read it searches the scene and calls Awake on the result, so s_Instance
            // is set even before Unity has run Awake; it returns null when no object exists, and
            // logs that only in the editor.
            if (s_Instance == null)
            {
                //  FindObjectOfType(...) returns the first CustomizationGUI object in the scene.
                                
                CustomizationGUI result = FindObjectOfType(typeof(CustomizationGUI)) as CustomizationGUI;
                if (result != null)
                {
                    result.Awake();   // Forces an early instance initialization
                }

                s_Instance = result;

                if (s_Instance == null && Application.isEditor)
                {
                    // Log an error if we are running within the editor
                    Debug.LogError ("Could not locate a CustomizationGUI object. You have to have exactly one CustomizationGUI in the scene.");
                }
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Uses the same lookup as instance but logs nothing, so callers can test for the screen before
    /// using it.
    /// </summary>
    public static bool Exists()
    {
        if (s_Instance == null)
        {
            //  FindObjectOfType(...) returns the first CustomizationGUI object in the scene.
                                
            CustomizationGUI result = FindObjectOfType(typeof(CustomizationGUI)) as CustomizationGUI;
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

	void Awake()
    {
        // This guard makes Awake run once, since instance and Exists may call it before Unity
        // does.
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
    }
	
	void Start()
    {
        // check for multiple starts
        if (m_started == true)
            return;

        m_started = true;

        // Toggle state 1 is the state ShowLevelSelectDialog(true) sets, so the screen opens with
        // level selection shown.
        levelSelectController.levelButton.SetToggleState(1);
    }
	
	void Update ()
    {
        // GetKey is true on every frame the key is held, so ButtonEscape's timer is what limits
        // how often the back action fires.
        if (Input.GetKey(KeyCode.Escape))
        {
            ButtonEscape();
        }
    }

    // -------------------------------------------------
    //    Private functions
    // -------------------------------------------------

    public void ButtonEscape()
    {
        float t;
        float lastButtonTriggerTime;
        float effectTriggerTime = 0.2f;

        t = Time.realtimeSinceStartup;
        lastButtonTriggerTime = lastEscButtonTriggerTime + effectTriggerTime;

        // Fires only if more than 0.2 s has passed since the previous call. The timestamp updates
        // on every call, so holding Escape keeps pushing the window forward; for example, calls at
        // 1.00 s and 1.02 s fire once, because 1.02 is not past 1.20. It uses unscaled real time.
        if (t > lastButtonTriggerTime)
        {
            // Calls the back button's configured method directly with no delay, as a press would.
            backPlayButtonController.backButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
            backPlayButtonController.backButton.scriptWithMethodToInvoke.Invoke(
                                                                backPlayButtonController.backButton.methodToInvoke,
                                                                0f );
        }

        lastEscButtonTriggerTime = t;
    }
    
    // -------------------------------------------------
    //    External functions
    // -------------------------------------------------

    public void ShowLevelSelectDialog( bool state )
    {
        // Opening sets state 1 and disables the toggle, so it can't be switched back while open;
        // closing re-enables it before setting state 0.
        if (state)
        {
            levelSelectController.levelButton.SetToggleState(1);
            levelSelectController.levelButton.controlIsEnabled = false;
        }
        else {
            levelSelectController.levelButton.controlIsEnabled = true;
            levelSelectController.levelButton.SetToggleState(0);
        }
        
    }
        

    // -------------------------------------------------
    //    Events
    // -------------------------------------------------

    void RadioButtonSelected( IUIObject obj )
    {
    }

    // -------------------------------------------------
    // IToggledGui Interface
    // -------------------------------------------------

	public void SetVisible(bool state)
	{
	}

	/// <summary>
	/// Always reports visible; SetVisible does nothing here.
	/// </summary>
	public bool IsVisible()
	{
		return true;
    }

	public void SetEnable(bool state)
    {
        driverVehicleController.driverButton.controlIsEnabled = state;
        driverVehicleController.vehicleButton.controlIsEnabled = state;
        backPlayButtonController.backButton.controlIsEnabled = state;
        backPlayButtonController.playButton.controlIsEnabled = state;
        levelSelectController.levelButton.controlIsEnabled = state;

    }
}
