/*
 * Keeps one collider object attached to the player and turns any collision it receives into a
 * player death. A static instance is either found lazily or set in Awake. Start moves the object
 * onto the player and parents it there. Update destroys it as soon as the player is no longer
 * alive, which also clears the static instance through OnDestroy.
 */
using UnityEngine;

public class PlayerCharacterCollider : MonoBehaviour
{
    protected bool m_started = false;
    protected bool m_awake = false;
    public Transform target;

    
    public PlayerCharacterCollider()
    {
    }

    //SINGLETON PATTERN SECTION

    ////////////////////////////
    // singleton pattern support

    static PlayerCharacterCollider s_Instance = null;
    /// <summary>
    /// Finds the scene's component on first use and runs its Awake early; the m_awake flag makes
    /// Awake's body run only once however it is reached.
    /// </summary>
    public static PlayerCharacterCollider instance
    {
        get
        {
            // instance will be null when it's not set or the object was deleted
            if (s_Instance == null)
            {
                PlayerCharacterCollider inst = GameObject.FindObjectOfType(typeof(PlayerCharacterCollider)) as PlayerCharacterCollider;
                if (inst != null)
                    inst.Awake();
                
                s_Instance = inst;
                if( s_Instance == null && Application.isEditor) Debug.LogError("Could not locate a PlayerCharacterCollider object. You have to have exactly one PlayerCharacterCollider in the scene.");
                
            }
            return s_Instance;
        }
    }
    
    /// <summary>
    /// Same lookup as instance but without the editor error, so it can test for the object when
    /// none may exist.
    /// </summary>
    public static bool Exists()
    {
        if (s_Instance == null)
        {
            PlayerCharacterCollider inst = GameObject.FindObjectOfType(typeof(PlayerCharacterCollider)) as PlayerCharacterCollider;
            if (inst != null)
                inst.Awake();

            s_Instance = inst;
        }
        return s_Instance != null;
    }
    
    public void OnDestroy()
    {
        s_Instance = null;
    }

    //////////////////////////////////////////////

    
    
    
    
    void Awake()
{ 
        if (m_awake) return;
        m_awake = true;
        
        // A second copy logs an error but keeps the first as the instance; the layer settings
        // below still run.
        if (s_Instance != null)
        {
            Debug.LogError("You can only have one instance of this singleton object in existence.");
        }
        else
        {
            s_Instance = this;
        }
       
    
       // These settings apply to the whole physics scene, not only to this object: layer 12 stops
       // colliding with layers 9 and 10.
       Physics.IgnoreLayerCollision (9, 12,true);
       Physics.IgnoreLayerCollision (10, 12,true);
}
	
void Start()
	{ 
        if (m_started) return;
        m_started = true;
        
        
       
    	// Needs Player.instance to exist. Copying the position before parenting puts this collider
    	// on the player, and it then follows the player as it moves.
    	GameObject player = Player.instance.gameObject;
        transform.position = player.transform.position;
	    transform.parent = player.transform; 
    }

    void Update()
    {
      if(GameManager.instance.GetGamePlayerManager().LifeStatus()!=GamePlayerManager.eLifeStatus.ALIVE)
      {
            Destroy(gameObject);
      }
    
}
	
	
	   public void OnInitPhase(int phaseNo)
    {
        switch (phaseNo)
        {

            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
        }
    }
	
	void OnCollisionEnter(Collision hit)
    {
        Debug.Log("Kill Player because hitting = " + hit.gameObject.name);
        // Hits on objects tagged Enemy, or with no contact point, still kill, but they record no
        // explosion point.
        if(hit.gameObject.tag != "Enemy" && hit.contacts.Length > 0)
            GameManager.instance.GetGamePlayerManager().SetExplosionData(hit.contacts[0].point);
        GameManager.instance.GetGamePlayerManager().KillPlayer();
    }
}
