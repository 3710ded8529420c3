/*
 * Tracks the player's life as ALIVE, then KILLED, DYING and DEAD, and keeps the explosion settings
 * used at death. KillPlayer sets KILLED, turns off input and the gameplay GUI, spawns an explosion
 * effect and plays a sound. Update waits until other code sets both public sequence flags, moves
 * to DYING, then counts deadSequenceTime seconds to DEAD. Reset returns to ALIVE, and with canDie
 * false the player is never reported as dead.
 */
using UnityEngine;

public class GamePlayerManager : MonoBehaviour 
{
	private float deadSequenceCurrentTime = 0;
	private bool isDeadSequenceDone = false;
	public float deadSequenceTime = 2;
	private eLifeStatus lifeStatus = eLifeStatus.ALIVE;
	public bool canDie = true;
	
	public enum eLifeStatus
	{
		NONE = 0,
		ALIVE,
		KILLED,
		DYING,
		DEAD
	}

	public float deadExplosionForce = 10000;
	public float deadExplosionRadius = 10;
	public float deadExplosionUpModifier = 5000;
	public Vector3 deadExplosionPosition = Vector3.zero;

	public bool playerDeadSequenceStarted = false;
	public bool playerCharDeadSequenceStarted = false;
	
	/// <summary>
	/// Callers see ALIVE whenever canDie is false, whatever the stored status is.
	/// </summary>
	public eLifeStatus LifeStatus()
	{
		if (canDie)
		{
			return lifeStatus;
		}
		return eLifeStatus.ALIVE;
	}
	
	public bool IsDeadSequenceDone
	{
		get { return isDeadSequenceDone; }
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (lifeStatus == eLifeStatus.DYING)
		{
			deadSequenceCurrentTime += Time.deltaTime;
			// With deadSequenceTime 2, DEAD is set on the first frame whose summed deltaTime goes
			// above 2 seconds.
			if (deadSequenceCurrentTime > deadSequenceTime)
			{
				isDeadSequenceDone = true;
				deadSequenceCurrentTime = 0;
				lifeStatus = eLifeStatus.DEAD;
			}
		}
		else if (lifeStatus == eLifeStatus.KILLED)
		{
			// Until both flags are true the status stays KILLED and the death timer does not
			// start.
			if (playerDeadSequenceStarted && playerCharDeadSequenceStarted)
			{
				lifeStatus = eLifeStatus.DYING;
			}
		}
	}
	
	/// <summary>
	/// Restores the default force 10000, radius 10 and up modifier 5000, and changes only the
	/// position.
	/// </summary>
	public void SetExplosionData(Vector3 explosionPosition)
	{
		deadExplosionForce = 10000;
		deadExplosionRadius = 10;
		deadExplosionUpModifier = 5000;
		deadExplosionPosition = explosionPosition;
	}
	
	public void SetExplosionData(float explosionForce, float explosionRadius, float explosionUpModifier, Vector3 explosionPosition)
	{
		deadExplosionForce = explosionForce;
		deadExplosionRadius = explosionRadius;
		deadExplosionUpModifier = explosionUpModifier;
		deadExplosionPosition = explosionPosition;
	}
	
	public void Reset()
	{
		// The two sequence flags are cleared when the player is killed.
		isDeadSequenceDone = false;
		deadSequenceCurrentTime = 0;
		lifeStatus = eLifeStatus.ALIVE;
	}
	
	public void KillPlayer()
	{
		if (canDie)
		{
			lifeStatus = eLifeStatus.KILLED;

			playerDeadSequenceStarted = false;
			playerCharDeadSequenceStarted = false;
			
			GameInput.instance.isInputActive = false;
			if (MainGameGUI.Exists())
			{
				MainGameGUI.instance.gamePlayGui.SetEnable(false);
			}
			// The explosion object is not kept or destroyed here; only its position is set.
			GameObject gObj = (GameObject)(Instantiate(Resources.Load("sc_prefabs/VFX/bomb_particle")));
			if (gObj == null)
			{
				Debug.LogError("Cannot create explosion particle!");
			}
			else
			{
				gObj.transform.position = deadExplosionPosition;
			}
			AudioSource source = SoundManager.instance.GetSfxSource("DeadExplosion_Sound");
			source.PlayOneShot(source.clip);
		}
		else
		{
			Debug.Log("Can't kill an immortal being!");
		}
	}
	
}
