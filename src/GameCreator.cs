/*
 * Builds the player's vehicle, character, vehicle ragdoll and level from prefabs under
 * Resources/sc_prefabs, using name lists parsed in Awake from two XML TextAssets. In the
 * "customization" scene Awake creates the vehicle and then the character at the inspector indices.
 * CreateVehicle parents an existing character to the new vehicle, and CreateCharacter replaces the
 * character. CreateGamePlayer runs the full in-game build from cleared references. Prev/Next step
 * an index with wraparound and rebuild that part, and createType picks which part SetPrev and
 * SetNext cycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCreator : MonoBehaviour
{
	public enum eCreateType
	{
		NONE = 0,
		CHARACTER,
		BIKE,	
	}
	
	public struct sVehicleData
	{
		public string name;
		public string ragdollName;
	}
	
	public TextAsset characterXmlFile;
	public TextAsset vehicleXmlFile;
	public int characterIndex;
	public int vehicleIndex;
	public int levelIndex;
	
	/// <summary>
	/// True only when the XML yielded at least one name; hasVehicles works the same way.
	/// </summary>
	private bool hasCharacters = false;
	private bool hasVehicles = false;
	private GameObject levelGo;
	private GameObject vehicleGo;
	private GameObject vehicleRagGo;
	private GameObject charGo;
	private bool isObjectsCreated = false;
	
	/// <summary>
	/// Prefab names under sc_prefabs/players/character.
	/// </summary>
	private List<string> characters = new List<string>();
	/// <summary>
	/// Each entry names a body prefab and a ragdoll prefab under sc_prefabs/players/vehicle.
	/// </summary>
	private List<sVehicleData> vehicles = new List<sVehicleData>();
	
	public eCreateType createType;

	
	void Awake()
	{
		if (characterXmlFile != null)
		{
			XMLParser xmlParser = new XMLParser();
			XMLNode node = xmlParser.Parse(characterXmlFile.text); 
			hasCharacters =  BuildCharacters(node);
		}
		else
		{
			hasCharacters = false;
		}
		
		if (vehicleXmlFile != null)
		{
			XMLParser xmlParser = new XMLParser();
			XMLNode node = xmlParser.Parse(vehicleXmlFile.text); 
			hasVehicles = BuildVehicles(node);
		}
		else
		{
			hasVehicles = false;
		}
		
		if (Application.loadedLevelName == "customization")
		{
			if (hasVehicles && hasCharacters)
			{
				// The character is made only if the vehicle succeeded, so isObjectsCreated is true
				// only when both were created.
				isObjectsCreated = CreateVehicle(vehicleIndex);
				if (isObjectsCreated == true)
				{
					isObjectsCreated = CreateCharacter(characterIndex);
				}
				
			}
			else
			{
				if (!hasVehicles)
				{
					Debug.LogError("We don't have any vehicle in the list!");
				}
				if (!hasCharacters)
				{
					Debug.LogError("We don't have any character in the list!");
				}
			}
		}
		
		// Reset in every scene, overriding the inspector value, so SetPrev and SetNext start by
		// cycling characters.
		createType = eCreateType.CHARACTER;
		
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void FixedUpdate()
	{
		
	}
	
	void OnLevelWasLoaded(int level)
	{
	}
	
	/// <summary>
	/// Reads characters&gt;0&gt;name&gt;i for i = 0, 1, … until one is missing, so the first gap
	/// ends the list. Names are trimmed and appended without clearing the list. Returns false when
	/// the root element is missing or holds no name.
	/// </summary>
	protected bool BuildCharacters(XMLNode node)
	{
		if (node.IsObjectExist("characters>0"))
		{
			int i = 0;
			while(node.IsObjectExist("characters>0>name>"+i))
			{
				characters.Add(node.GetValue("characters>0>name>" + i + ">_text").Trim());
				i++;
			}
			
			if (i == 0)
			{
				return false;
			}
		}
		else
		{
			return false;
		}
		
		
		return true;
	}
	
	
	/// <summary>
	/// Same scan as BuildCharacters; each vehicle entry supplies the text of its first name and
	/// ragdoll_name children.
	/// </summary>
	protected bool BuildVehicles(XMLNode node)
	{
		if (node.IsObjectExist("vehicles>0"))
		{
			int i = 0;
			while(node.IsObjectExist("vehicles>0>vehicle>"+i))
			{
				sVehicleData vehicleData = new sVehicleData();
				vehicleData.name = node.GetValue("vehicles>0>vehicle>" + i + ">name>0>_text").Trim();
				
				vehicleData.ragdollName = node.GetValue("vehicles>0>vehicle>" + i + ">ragdoll_name>0>_text").Trim();
				vehicles.Add(vehicleData);
				i++;
			}
			
			if (i == 0)
			{
				return false;
			}
		}
		else
		{
			return false;
		}
		
		return true;
	}
	
	public bool CreateLevel()
	{
		return CreateLevel(levelIndex);
	}
	
	/// <summary>
	/// Valid idx runs from 0 to LevelData.levelCount - 1, and the old level is destroyed first.
	/// World and stage from LevelData.LevelToWorldStage are padded to two digits, so world 1, stage
	/// 3 loads sc_prefabs/levels/level_01_03.
	/// </summary>
	public bool CreateLevel(int idx)
	{
		if (LevelData.levelCount > idx)
		{
			if (levelGo != null)
			{
				GameObject.DestroyImmediate(levelGo);
				levelGo = null;
			}
			int world;
			int stage = 0;
			LevelData.LevelToWorldStage(idx, out world, out stage);
			
			string lvlToLoad = "sc_prefabs/levels/level_" + world.ToString("D2") + "_" + stage.ToString("D2");
			
			levelGo = (GameObject)(Instantiate(Resources.Load(lvlToLoad)));
			if (levelGo == null)
			{
				Debug.LogError("Cannot create level " + lvlToLoad + " !");
				return false;
			}		
		}
		else 
		{
			Debug.LogError("Level is out of bound! Max level count in this game is = " + LevelData.levelCount);
			return false;
		}
		
		return true;
	}
	
	public bool CreateVehicle(int idx)
	{
		if (vehicles.Count > idx)
		{
			// The character is unparented first so that destroying the vehicle does not destroy it
			// too; the ragdoll is replaced with the vehicle.
			if (vehicleGo != null)
			{
				charGo.transform.parent = null;
				GameObject.DestroyImmediate(vehicleGo);
				GameObject.DestroyImmediate(vehicleRagGo);
				vehicleGo = null;
				vehicleRagGo = null;
			}
			
			vehicleGo = (GameObject)(Instantiate(Resources.Load("sc_prefabs/players/vehicle/" + vehicles[vehicleIndex].name)));
			
			if (vehicleGo == null)
			{
				Debug.LogError("Cannot create vehicle!");
				return false;
			}
			// An existing character is moved to the vehicle's origin with its rotation reset,
			// parented to the vehicle, and given the vehicle through SetBike.
			if (charGo != null)
			{
				charGo.transform.position = vehicleGo.transform.position;
				charGo.transform.rotation = Quaternion.identity;
				charGo.transform.parent = vehicleGo.transform;
				
				// set the references
				charGo.GetComponent<PlayerCharacter>().SetBike(vehicleGo);
			}
			
		}
		else
		{
			Debug.LogError("Cannot find vehicle in the list!");
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Builds the vehicle first if none exists, then hands the ragdoll for the current vehicleIndex
	/// to Player.instance, which hides it.
	/// </summary>
	public bool CreateVehicleRagdoll()
	{
		if (vehicleGo == null)
		{
			Debug.Log("Vehicle is null. Creating from current index!");
			CreateVehicle(vehicleIndex);
		}
		
		vehicleRagGo = (GameObject)(Instantiate(Resources.Load("sc_prefabs/players/vehicle/" + vehicles[vehicleIndex].ragdollName)));
			
		if (vehicleRagGo == null)
		{
			Debug.LogError("Cannot create vehicle ragdoll!");
			return false;
		}
		Player.instance.ragdollGo = vehicleRagGo;
		Player.instance.HideRagdoll();
		
		return true;
	}
	
	/// <summary>
	/// Replaces any existing character. The animation depends on the scene: a selection pose in
	/// customization, idle in mainGame, and none anywhere else.
	/// </summary>
	public bool CreateCharacter(int idx)
	{
		if (characters.Count > idx)
		{
			if (charGo != null)
			{
				GameObject.DestroyImmediate(charGo);
				charGo = null;
			}
			charGo = (GameObject)(Instantiate(Resources.Load("sc_prefabs/players/character/" + characters[characterIndex])));
			
			if (charGo == null)
			{
				Debug.LogError("Cannot create character!");
				return false;
			}
			
			if (Application.loadedLevelName == "customization")
			{
				PlayerCharacter.instance.GetCharacterAnimation().DoCharSelectAnimation();
			}
			else if (Application.loadedLevelName == "mainGame")
			{
				PlayerCharacter.instance.GetCharacterAnimation().DoIdleAnimation();
			}
		}
		else
		{
			Debug.LogError("Cannot find character in the list!");
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// The collider object is neither kept nor parented; the return value only reports whether it
	/// was instantiated.
	/// </summary>
	public bool CreateCharacterCollider()
	{
		GameObject go = (GameObject)(Instantiate(Resources.Load("sc_prefabs/players/character/character_collider")));
			
		if (go == null)
		{
			Debug.LogError("Cannot create character collider!");
			return false;
		}			
		
		return true;
	}
	
	public bool CreateNOS()
	{
		return Player.instance.CreateNOS();
	}
	
	/// <summary>
	/// References are cleared without destroying the objects, so a new vehicle is built and no old
	/// character is reparented onto it.
	/// </summary>
	public bool CreateGamePlayer()
	{
		vehicleGo = null;
		vehicleRagGo = null;
		charGo = null;
		
		bool result = CreateVehicle(vehicleIndex);
		if (result)
		{
			// Every step runs, and a failed one makes the whole creation fail.
			result = CreateVehicleRagdoll();
						
			result &= CreateNOS();
			
			// The collider's success does not count toward result.
			CreateCharacterCollider();
			
			result &= CreateCharacter(characterIndex);
		}
		
		return result;
	}
	
	public void SetCharacterPrev()
	{		
		
		// Wraps below zero to the last index: with 3 characters, index 0 becomes 2.
		characterIndex--;
		if (characterIndex < 0)
		{
			characterIndex = characters.Count - 1;
		}
		
		CreateCharacter(characterIndex);
	}
	
	public void SetCharacterNext()
	{		
		// Wraps on reaching Count: with 3 characters, index 2 becomes 3 and then 0.
		characterIndex++;
		if (characters.Count == characterIndex)
		{
			characterIndex = 0;
		}
		
		CreateCharacter(characterIndex);
		
	}
	
	public void SetBikePrev()
	{		
		// Same wraparound as SetCharacterPrev, over the vehicle list.
		vehicleIndex--;
		if (vehicleIndex < 0)
		{
			vehicleIndex = vehicles.Count - 1;
		}
		
		CreateVehicle(vehicleIndex);
	}
	
	public void SetBikeNext()
	{		
		// Same wraparound as SetCharacterNext, over the vehicle list.
		vehicleIndex++;
		if (vehicles.Count == vehicleIndex)
		{
			vehicleIndex = 0;
		}
		
		CreateVehicle(vehicleIndex);
	}
	
	/// <summary>
	/// With createType NONE, SetPrev and SetNext do nothing.
	/// </summary>
	public void SetPrev()
	{
		if (createType == eCreateType.CHARACTER)
		{
			SetCharacterPrev();
		}
		else if (createType == eCreateType.BIKE)
		{
			SetBikePrev();
		}
	}
	
	public void SetNext()
	{
		if (createType == eCreateType.CHARACTER)
		{
			SetCharacterNext();
		}
		else if (createType == eCreateType.BIKE)
		{
			SetBikeNext();
		}
	}

	
	
}
