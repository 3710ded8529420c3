using UnityEngine;
using StringContainer;

/// <summary>
/// Groups the tilt, move and pause button frames so they can be shown, enabled and faded together.
/// </summary>
public class GamePlayButtonsController : MonoBehaviour, IToggledGui {

    static GamePlayButtonsController s_Instance = null;

    public TiltButtonController tiltButtonFrame;
    public MoveButtonController moveButtonFrame;
    public PauseButtonController pauseButtonFrame;

    // In a game scene the frames are moved out of sight instead of hidden.
    bool isMovedOut;

    // Use in this object script
    protected bool m_started;
    protected bool m_awake;

    #region valuables
    public static GamePlayButtonsController instance {
        get {
            if (s_Instance == null) {
                GamePlayButtonsController mySingleton = FindObjectOfType(typeof(GamePlayButtonsController)) as GamePlayButtonsController;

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
                    Debug.LogError("Could not locate a GamePlayButtonsController object." +
                    "You have to have exactly one GamePlayButtonsController in the scene.");
                }
            }
            return s_Instance;
        }
    }

    // Within exists, you explicitely check if m_pInstance has been set
    static public bool Exists() {
        if (s_Instance == null) {
            GamePlayButtonsController mySingleton = FindObjectOfType(typeof(GamePlayButtonsController)) as GamePlayButtonsController;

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
        if (s_Instance == this) {
            s_Instance = null;
        }
    }
    #endregion

    #region built-in function
    void Awake() {
        if (m_awake) {
            return;
        }

        m_awake = true;

        if (s_Instance != null) {
            Debug.LogError("You can only have one instance of this singleton object in existence.");
            // Unlike the other singletons, a duplicate removes itself here and keeps the existing
            // instance.
            Destroy(this);
            return;
        }
        else {
            s_Instance = this;
        }
    }

    void Start() {
        if (m_started) {
            return;
        }

        m_started = true;
    }

    void Update() {

    }
    #endregion

    #region methods
    #endregion

    #region IToggledGui
    public void SetVisible(bool state) {
        // Only in the main menu are the frames hidden through their own SetVisible; in a game
        // scene they are moved instead.
        if (Application.loadedLevelName == ApplicationManager.instance.GetMainMenuName()) {
            tiltButtonFrame.SetVisible(state);
            moveButtonFrame.SetVisible(state);
            pauseButtonFrame.SetVisible(state);
        }
        else {
            // To game scene, protect buttons from visible
            Vector3 outOfSight = new Vector3(0, 0, 80);
            isMovedOut = !state;

            if (state) {
                // Move button in
                tiltButtonFrame.transform.Translate(outOfSight);
                moveButtonFrame.transform.Translate(outOfSight);
                pauseButtonFrame.transform.Translate(outOfSight);
            }
            else {
                // Move buttons out
                tiltButtonFrame.transform.Translate(-outOfSight);
                moveButtonFrame.transform.Translate(-outOfSight);
                pauseButtonFrame.transform.Translate(-outOfSight);
            }
        }

    }

    public bool IsVisible() {
        // Assumes all three frames share one visibility, so the tilt frame stands for the group.
        return (!isMovedOut && tiltButtonFrame.IsVisible());
    }

    public void SetEnable(bool state) {
        tiltButtonFrame.SetEnable(state);
        moveButtonFrame.SetEnable(state);
        pauseButtonFrame.SetEnable(state);
    }
    #endregion

    //-------Resize-------
    public void Resize(float size) {
        // size == -1.0f --> opacity = 0.0f
        // size == 0.0f --> opacity = 0.5f
        // size == 1.0f --> opacity = 1.0f
        float opacity = 0.5f * size + 0.5f;
        opacity = Mathf.Clamp01(opacity);

        tiltButtonFrame.Resize(opacity);
        moveButtonFrame.Resize(opacity);
        pauseButtonFrame.Resize(opacity);
    }
}
