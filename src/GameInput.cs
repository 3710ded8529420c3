using UnityEngine;

/// <summary>
/// Holds the forward/back and tilt values in the range -1 to 1 and maps them to rider animations
/// while the player is alive.
/// </summary>
public class GameInput : MonoBehaviour
{
	private float forwardBackward;
	private float rightLeft;

	public float ForwardBackward
	{
		get { return forwardBackward; }
		set { forwardBackward = value; }
	}
	public float RightLeft
	{
		get { return rightLeft; }
		set { rightLeft = value; }
	}
	/// <summary>
	/// When true, keyboard axes are not read and the Move/Tilt methods drive the values.
	/// </summary>
	public bool useGUIasInput = false;
	
	public void MoveForward()
	{
		forwardBackward = 1;
	}
	public void MoveBackward()
	{
		forwardBackward = -1;
	}
	public void MoveStop()
	{
		forwardBackward = 0;
	}
	public void TiltRight()
	{
		rightLeft = 1;
	}
	public void TiltLeft()
	{
		rightLeft = -1;
	}
	public void TiltStop()
	{
		rightLeft = 0;
	}
	
	private static GameInput s_Instance = null;
	
	
	protected bool m_started = false;
	protected bool m_awake = false;
	
	/// <summary>
	/// releaseMoveInputTime is -1 while idle and counts up from 0 once any input is released.
	/// </summary>
	private float maxReleaseTime = 0.2f;
	private float releaseMoveInputTime = -1;
		
	// Singleton object which other classes can access
	public static GameInput instance
	{
		// getter for singleton object
		get
		{
			// check weather a GameObject of type GameInput exists in the scene.
			if (s_Instance == null)
			{
				// if not, then try to find one
				GameInput gameInput = FindObjectOfType(typeof (GameInput)) as GameInput;
				// Just in case the Awake function has yet to be called
				if (gameInput != null)
				{
					// Awake is guarded by m_awake, so calling it early here is harmless when Unity
					// runs it later.
					gameInput.Awake();
				}
				s_Instance = gameInput;
				// No GameInput exists in the scene, so tell the user to add one
				if (s_Instance == null && Application.isEditor == true)
				{
					Debug.LogError("Could not locate a GameInput object. You have to have exactly one GameInput in the scene.");
				}
			}
			
			return s_Instance;
		}
	}
	
	public bool isInputActive = true;
	
	// Returns true if there is possibly an instance of a GameInput in the scene
	public static bool Exists()
	{
		if (s_Instance == null)
		{
			GameInput gameInput = FindObjectOfType(typeof (GameInput)) as GameInput;
			// Just in case the Awake function has yet to be called
			if (gameInput != null)
			{
				gameInput.Awake();
			}
			s_Instance = gameInput;
		}
	
		return s_Instance != null;
	}
	// In case this singleton goes out of existence, Nullify the singleton property for safety.
	public void OnDestroy()
	{
		s_Instance = null;
	}
	// Set s_instance here and perform any singleton setup.
	private void Awake()
	{
		if (m_awake == true)
		{
			return;
		}
		m_awake = true;
		if (s_Instance != null)
		{
			Debug.LogError("You can only have one instance of this singleton object in existence.");
			return;
		}
		s_Instance = this;	
	}
	
	private void Start()
	{
		if (m_started == true)
		{
			return;
		}
		m_started = true;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if (GameManager.instance.GetGamePlayerManager().LifeStatus() == GamePlayerManager.eLifeStatus.ALIVE 
			&& instance.isInputActive) // if the player is still alive!
		{
			
		
			if (useGUIasInput == false)
			{
				forwardBackward = Input.GetAxis("Vertical");
				rightLeft = Input.GetAxis("Horizontal");
			}
			
			// Horizontal tilt animations come first; forward or reverse in the same frame
			// overrides them.
			if (rightLeft > 0)
			{
				PlayerCharacter.instance.GetCharacterAnimation().DoTiltForwardAnimation();
				releaseMoveInputTime = 0;
			}
			else if (rightLeft < 0)
			{
				PlayerCharacter.instance.GetCharacterAnimation().DoTiltBackwardAnimation();
				releaseMoveInputTime = 0;
			}
			
			if (forwardBackward > 0)
			{
				PlayerCharacter.instance.GetCharacterAnimation().DoForwardAnimation();
				releaseMoveInputTime = 0;
			}
			else if (forwardBackward < 0)
			{
				PlayerCharacter.instance.GetCharacterAnimation().DoReverseAnimation();
				releaseMoveInputTime = 0;
			}
			else if (releaseMoveInputTime > -1)
			{
				releaseMoveInputTime += Time.deltaTime;
				if (releaseMoveInputTime > maxReleaseTime)
				{
					PlayerCharacter.instance.GetCharacterAnimation().DoIdleAnimation();
					releaseMoveInputTime = -1;
				}
			}
		}
	}
}
