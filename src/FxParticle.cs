/*
 * Pools particle-effect instances loaded from Resources/VFX, keyed by effect name in a static
 * dictionary shared by every instance. Create preloads two instances of a name. Play reuses the
 * first inactive one or grows the pool, attaches it to a named child of a target object, plays it,
 * and schedules a coroutine that hides and stops it after lifeTime. While idle, an instance sits
 * deactivated at a shared off-screen position, and activeParticles lets StopAll end every running
 * effect at once. Create must run for a name before Play can use it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FxParticle : MonoBehaviour 
{
	/// <summary>
	/// Null until the first Create, so Play returns silently if it is called before any Create.
	/// </summary>
	public static Dictionary<string, List<GameObject>> particleDictionary = null;
	/// <summary>
	/// Play adds to this list; the timed coroutine or StopAll takes entries out.
	/// </summary>
	public static List<GameObject> activeParticles = new List<GameObject>();
	
	private static Vector3 hidePosition = Vector3.zero;
	
	/// <summary>
	/// Captured in Awake so DetachAndHide can undo a rotation copied by AttachTo.
	/// </summary>
	private Quaternion originalParticleRotation;
	
	void Awake()
	{
		// The hide position is shared by all instances and set by the first one to wake.
		if (hidePosition == Vector3.zero)
		{
			hidePosition = new Vector3(-1000, -1000, -1000);
		}
		transform.position = hidePosition;
		originalParticleRotation = transform.rotation;
		ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in particleSystems)
		{
			ps.Stop();
		}
		// An inactive object counts as free, so Play can pick it up.
		gameObject.SetActiveRecursively(false);
	}	
	
	void Update()
	{
	}
	
	/// <summary>
	/// Returns true only for a new name whose first instance could be made. A known name returns
	/// false and changes nothing. A failed load keeps the name out of the dictionary, so a later
	/// call tries again.
	/// </summary>
	public static bool Create(string fxName)
	{
		bool result = false;
		
		if (particleDictionary == null)
		{
			particleDictionary = new Dictionary<string, List<GameObject>>();
		}
		
		if (!particleDictionary.ContainsKey(fxName))
		{
			// create first instance
			List<GameObject> listParticle = new List<GameObject>();
			GameObject gObj = CreateOnce(listParticle, fxName);
			if (gObj == null)
			{
				Debug.LogError("Particle \"" + fxName + "\" cannot be instantiated!");
				return result;
			}
		
			// create second instance
			CreateOnce(listParticle, fxName);
			result = true;
			particleDictionary.Add(fxName, listParticle);
		}
		
		return result;
	}
	
	// lifeTime is how long the particles will be played
	public static void Play(string fxName, float lifeTime, GameObject attachedPlayer, string fxAttachPlace, bool isWithRotation)
	{
		if (particleDictionary == null)
		{
			return;
		}
		
		if (!particleDictionary.ContainsKey(fxName))
		{
			Debug.LogError("Particle \"" + fxName + "\" is not in the dictionary. Check the XML!");
			return;
		}
		
		List<GameObject> listParticle = particleDictionary[fxName];
		List<int> destroyList = new List<int>();
		GameObject gObj = null;
		
		int idx = 0;
		// Unity's overloaded equality makes destroyed objects compare equal to null, so they are
		// skipped and never chosen.
		foreach(GameObject go in listParticle)
		{
			if (go == null)
			{
				destroyList.Add(idx);
			}
			else if (!go.active)
			{
				gObj = go;
				break;
			}
			idx++;
		}
		
		// Every instance is busy, so the pool grows by one; nothing here ever shrinks it.
		if (gObj == null)
		{
			gObj = CreateOnce(listParticle, fxName);
		}
		
		FxParticle fxParticle = gObj.GetComponent<FxParticle>();
		// The effect is attached before it plays, so it starts at the attach point rather than at
		// hidePosition.
		fxParticle.AttachTo(attachedPlayer, fxAttachPlace, isWithRotation);
		fxParticle.Play(lifeTime);
		
	}
	
	public static void StopAll()
	{
		// Stop deactivates each object, which hands it back to the pool.
		foreach(GameObject gObj in activeParticles)
		{
			if (gObj != null)
			{
				FxParticle fxParticle = gObj.GetComponent<FxParticle>();
				fxParticle.DetachAndHide();
				fxParticle.Stop();
			}
		}
		// Stop cancels each pending StopFxAfterTime, and that coroutine removes the entry, so the
		// list is cleared here instead.
		activeParticles.Clear();
	}
	
	private static GameObject CreateOnce(List<GameObject> listParticle, string fxName)
	{
		// A missing prefab gives null, and Create and Play react to that.
		Object fxPrefab = Resources.Load("VFX/" + fxName);
		GameObject gObj = fxPrefab != null ? (GameObject)(Instantiate(fxPrefab)) : null;
		if (gObj != null)
		{
			gObj.AddComponent("FxParticle");
			listParticle.Add(gObj);
		}
		return gObj;
	}
	
	/// <summary>
	/// GetComponentsInChildren includes parent itself and only active children; returns the first
	/// exact name match or null.
	/// </summary>
	public static Transform FindTransform(Transform parent, string name)
	{
		Transform[] tChildren = parent.GetComponentsInChildren<Transform>();
		foreach(Transform t in tChildren)
		{
			if (t.name == name)
			{
				return t;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Pool objects are only dropped from the lists, so the next Create for a name loads new
	/// instances.
	/// </summary>
	public static void RefreshDictionary()
	{
		// Stop all of the active particles first before destroying them.
		StopAll();
		
		if (particleDictionary != null)
		{
			
			// clear the existing items
			foreach (KeyValuePair<string, List<GameObject>> kvp in particleDictionary)
			{
				// Null the entries first
				for(int i = 0; i < kvp.Value.Count; i++)
				{
					kvp.Value[i] = null;
				}
				kvp.Value.Clear();
			}
			
			particleDictionary.Clear();
		}
	}
	
	public void AttachTo(GameObject attachedPlayer, string fxAttachPlace, bool isWithRotation)
	{
		Transform tAttach = FindTransform(attachedPlayer.transform, fxAttachPlace);
		transform.position = tAttach.position;
		if (isWithRotation)
		{
			transform.rotation = tAttach.rotation;
		}
		// Parenting makes the effect follow the attach point until DetachAndHide.
		transform.parent = tAttach;
	}
	
	public void DetachAndHide()
	{
		transform.parent = null;
		transform.position = hidePosition;
		transform.rotation = originalParticleRotation;
	}
	public void Play(float lifeTime)
	{
		// Activate all the children objects.
		gameObject.SetActiveRecursively(true);
		
		ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in particleSystems)
		{
			// Passing true also plays child particle systems.
			ps.Play(true);
		}
		activeParticles.Add(gameObject);
		StartCoroutine(StopFxAfterTime(lifeTime));
	}
	
	public void Stop()
	{
		ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in particleSystems)
		{
			ps.Stop(true);
			ps.Clear(true);
		}
		// Cancelling the pending timer keeps it from hiding this object after the object is
		// reused.
		StopAllCoroutines();
		gameObject.SetActiveRecursively(false);
	}
	
	public IEnumerator StopFxAfterTime(float lifeTime)
	{
		yield return new WaitForSeconds(lifeTime);
		DetachAndHide();
		Stop();
		activeParticles.Remove(gameObject);
	}
	
	public void OnDestroy()
	{
		// Instantiated objects carry a "(Clone)" suffix, so the instance is looked for in every
		// pool, not under its name.
		foreach (List<GameObject> listParticle in particleDictionary.Values)
		{
			listParticle.Remove(gameObject);
		}
	}
}
