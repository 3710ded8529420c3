using UnityEngine;

/// <summary>
/// Single shared dimmed background. Awake enforces one instance per scene, and the instance starts
/// hidden.
/// </summary>
public class TransparentBGHandler : MonoBehaviour
{
    PackedSprite transparentSprite;
    Vector3 hidingPosition = new Vector3(-2000, -2000, -2000);

    private static TransparentBGHandler s_Instance = null;

    public static TransparentBGHandler instance
    {
        get
        {
            if ( s_Instance == null )
            {
                // The found object may not have run Awake yet. Calling it here sets up the sprite
                // and camera before first use, and the m_awake flag stops a second run.
                TransparentBGHandler foundTransparentBG = FindObjectOfType( typeof( TransparentBGHandler ) ) as TransparentBGHandler;
                if ( foundTransparentBG != null )
                    foundTransparentBG.Awake();  // In case the Awake hasn't executed yet
                s_Instance = foundTransparentBG;
                if ( s_Instance == null && Application.isEditor )
                    Debug.LogError( "Could not locate a TransparentBGHandler object. You have to have exactly one TransparentBGHandler in the scene!" );
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Checks whether the object instance exists in a safe way, i.e. without forcefully instantiating the object nor causing editor errors if it
    /// doesn't exist. Useful in OnApplicationQuit() when destroying objects that may have instantiated this object.
    /// </summary>
    public static bool Exists()
    {
        if ( s_Instance == null )
        {
            TransparentBGHandler foundTransparentBG = FindObjectOfType( typeof( TransparentBGHandler ) ) as TransparentBGHandler;
            if ( foundTransparentBG != null )
                foundTransparentBG.Awake();  // In case the Awake hasn't executed yet
            s_Instance = foundTransparentBG;
        }

        return ( s_Instance != null );
    }

    public void OnDestroy()
    {
        if ( s_Instance == this )
            s_Instance = null;  // ResetStatics
    }

    protected bool m_awake = false;

    void Awake()
    {
        // Don't do it twice
        if ( m_awake )
            return;
        m_awake = true;

        // A duplicate removes only this component, not its GameObject.
        if ( s_Instance != null )
        {
            Debug.LogError( "You can only have one instance of this singleton object in existence." );
            Destroy( this );
            return;
        }
        s_Instance = this;

        transparentSprite = GetComponent< PackedSprite >();
        // Requires a PackedSprite on the same object. Show centres on this camera's x and y.
        guiCamera = transparentSprite.RenderCamera;
        // Hide here so the background is never visible until Show is called.
        Hide();
    }

    protected bool m_started = false;

    void Start()
    {

        // Don't do it twice
        if ( m_started )
            return;
        m_started = true;
    }

    void Update()
    {
    }

    Camera guiCamera;

    public void Show( GameObject topMostGo, float depthFromTop )
    {
        // The sign of depthFromTop is ignored. For example, a topmost z of 10 with a depth of -2
        // or 2 gives z = 12.
        float absDepth = Mathf.Abs( depthFromTop );
        transform.position = new Vector3( guiCamera.transform.position.x,
                                          guiCamera.transform.position.y,
                                          topMostGo.transform.position.z + absDepth );

        gameObject.SetActiveRecursively( true );
    }

    public void Hide()
    {
        // Moved far away as well as deactivated.
        transform.position = hidingPosition;
        gameObject.SetActiveRecursively( false );
    }
}
