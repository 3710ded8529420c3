// The customization screen's GUI prefab, the level-select tile, and for every entry of the XML
// lists the bike, its ragdoll and the rider.
using UnityEngine;

/// <summary>
/// Builds, by code and not from scene files, the prefabs of the customization screen, the level
/// tile and every bike, ragdoll and rider named in the XML lists.
/// </summary>
internal static class CustomizationPrefabs
{
	/// <summary>
	/// Rider adds each of these names to the model's Animation, in this order, so every rider model
	/// gets the same clip list.
	/// </summary>
	static readonly string[] riderClips = new string[] {
		"idle", "foward", "reverse", "tilt_front", "tilt_back", "character_selection", "jump"
	};

	/// <summary>
	/// Registers the two GUI prefabs by fixed path, then one bike and one ragdoll prefab per
	/// vehicle entry and one rider prefab per character entry. The XML files are read and parsed
	/// here, once, not each time a prefab is built.
	/// </summary>
	internal static void Register()
	{
		// The registry takes builders with no arguments, so the lambda supplies the null creator
		// that CustomizationGui needs.
		Engine.RegisterPrefab("sc_prefabs/GUI/CustomizationGUI", () => CustomizationGui(null));
		Engine.RegisterPrefab("sc_prefabs/GUI/LevelListButton", LevelListButtonObject);

		XMLNode vehicles = new XMLParser().Parse(Scenes.ReadResource("vehicles.xml"));
		// Walks the vehicle entries from index 0 and stops at the first index that does not exist:
		// entries 0, 1 and 2 with no 3 give three bikes and three ragdolls, and an empty list
		// registers none.
		for (int i = 0; vehicles.IsObjectExist("vehicles>0>vehicle>" + i); i++)
		{
			// Trim drops whitespace around the element text, so the registered path carries no
			// stray spaces or line breaks from the XML layout.
			string bike = vehicles.GetValue("vehicles>0>vehicle>" + i + ">name>0>_text").Trim();
			string ragdoll = vehicles.GetValue("vehicles>0>vehicle>" + i + ">ragdoll_name>0>_text").Trim();
			// bike and ragdoll are declared inside the loop body, so each lambda keeps its own
			// entry's names rather than the last entry's.
			Engine.RegisterPrefab("sc_prefabs/players/vehicle/" + bike, () => Bike(bike));
			Engine.RegisterPrefab("sc_prefabs/players/vehicle/" + ragdoll, () => Ragdoll(ragdoll));
		}
		XMLNode characters = new XMLParser().Parse(Scenes.ReadResource("characters.xml"));
		// Same scan as for vehicles: character names are indexed siblings under characters>0, read
		// until the first missing index.
		for (int i = 0; characters.IsObjectExist("characters>0>name>" + i); i++)
		{
			string rider = characters.GetValue("characters>0>name>" + i + ">_text").Trim();
			Engine.RegisterPrefab("sc_prefabs/players/character/" + rider, () => Rider(rider));
		}
	}

	/// <summary>
	/// Prev and Next call the scene's GameCreator; built as a prefab alone they have no target.
	/// </summary>
	internal static GameObject CustomizationGui(GameCreator creator)
	{
		// Every section hangs under this root; the Screen object carries the CustomizationGUI
		// script, and the sections below are wired into it through its controller fields.
		GameObject root = Build.Object("CustomizationGUI", null);

		GameObject screen = Build.Object("Screen", root);
		CustomizationGUI gui = screen.AddComponent<CustomizationGUI>();
		screen.AddComponent<CustomizationSceneManager>();
		screen.AddComponent<CharacterCreator>();

		GameObject driverVehicle = Build.Object("DriverVehicle", root);
		gui.driverVehicleController = driverVehicle.AddComponent<DriverVehicleButtonController>();
		// Both buttons call back into the controller that also keeps a reference to each; they sit
		// on the left at x -350, 80 units apart.
		gui.driverVehicleController.driverButton = Build.Button(driverVehicle, "Driver", -350f, 250f, gui.driverVehicleController, "OnDriverButton");
		gui.driverVehicleController.vehicleButton = Build.Button(driverVehicle, "Vehicle", -350f, 170f, gui.driverVehicleController, "OnVehicleButton");

		GameObject levelSelect = Build.Object("LevelSelect", root);
		gui.levelSelectController = levelSelect.AddComponent<LevelSelectController>();
		// Built with no target and no method; its two state names are set on the next line, Select
		// first.
		gui.levelSelectController.levelButton = Build.Control<UIStateToggleBtn>(levelSelect, "LevelButton", 350f, 250f, null, string.Empty);
		gui.levelSelectController.levelButton.states = new string[] { "Select", "Selecting" };
		gui.levelSelectController.levelCaption = Build.Text(levelSelect, "LevelCaption", 350f, 330f, string.Empty);

		// The dialog is its own frame under the root, not under LevelSelect, and the level-select
		// controller reaches it only through levelSelectDialog.
		GameObject dialog = Build.Frame(root, "LevelSelectDialog", 700f, 620f);
		LevelSelectDialog levelDialog = dialog.AddComponent<LevelSelectDialog>();
		gui.levelSelectController.levelSelectDialog = levelDialog;
		Build.Button(dialog, "OK", 200f, -280f, levelDialog, "OnOkButton");
		Build.Button(dialog, "Back", -200f, -280f, levelDialog, "OnBackButton");

		GameObject backPlay = Build.Object("BackPlay", root);
		gui.backPlayButtonController = backPlay.AddComponent<BackPlayButtonController>();
		gui.backPlayButtonController.backButton = Build.Button(backPlay, "Back", -400f, -350f, gui.backPlayButtonController, "OnBackButton");
		gui.backPlayButtonController.playButton = Build.Button(backPlay, "Play", 400f, -350f, gui.backPlayButtonController, "OnPlayButton");

		GameObject radio = Build.Object("Radio", root);
		RadioController radioController = radio.AddComponent<RadioController>();
		// Rider and bike radio buttons share one RadioController, stacked 80 apart at x -350.
		Build.Control<UIRadioBtn>(radio, "RiderRadio", -350f, 50f, radioController, "OnCharButton");
		Build.Control<UIRadioBtn>(radio, "BikeRadio", -350f, -30f, radioController, "OnBikeButton");
		Build.Button(radio, "Prev", -450f, -130f, creator, "SetPrev");
		Build.Button(radio, "Next", -250f, -130f, creator, "SetNext");

		// The purchase offer frame; its three buttons call back into the controller on the same
		// frame, which also holds them.
		GameObject purchase = Build.Frame(root, "CustomizationPurchaseController", 700f, 560f);
		CustomizationPurchaseController purchaseController = purchase.AddComponent<CustomizationPurchaseController>();
		Build.Text(purchase, "PremiumText", 0f, 180f, "THIS RIDER OR BIKE COMES WITH THE FULL GAME");
		purchaseController.buyFullButton = Build.Button(purchase, "BuyFull", 0f, 60f, purchaseController, "OnBuyFullButton");
		purchaseController.useDefaultButton = Build.Button(purchase, "UseDefault", 0f, -40f, purchaseController, "OnUseDefaultButton");
		purchaseController.cancelButton = Build.Button(purchase, "Cancel", 0f, -140f, purchaseController, "OnCancelButton");

		// Adds the please-wait and purchase-status frames with the same builder the main menu
		// uses.
		MenuPrefabs.PurchaseWaitFrames(root);
		return root;
	}

	/// <summary>
	/// One tile of the level grid: the radio button and its renderer on the root, the two lock
	/// sprites, the level number in normal and active style, and three stars.
	/// </summary>
	static GameObject LevelListButtonObject()
	{
		// The radio button, the mesh renderer and the tile script all live on the root, so the
		// radio can hand its click straight to the tile through scriptWithMethodToInvoke.
		GameObject root = Build.Object("LevelListButton", null);
		UIRadioBtn radio = root.AddComponent<UIRadioBtn>();
		radio.SetSize(90f, 90f);
		root.AddComponent<MeshRenderer>();
		LevelListButton tile = root.AddComponent<LevelListButton>();
		radio.scriptWithMethodToInvoke = tile;
		radio.methodToInvoke = "OnClick";
		tile.levelButton = radio;
		// Both lock sprites cover the whole 90 by 90 tile at its centre, each given its own
		// renderer.
		tile.lockedSprite = Build.Sprite<PackedSprite>(root, "Locked", 0f, 0f, 90f, 90f);
		tile.lockedSprite.gameObject.AddComponent<MeshRenderer>();
		tile.lockedBuySprite = Build.Sprite<PackedSprite>(root, "BuyLocked", 0f, 0f, 90f, 90f);
		tile.lockedBuySprite.gameObject.AddComponent<MeshRenderer>();

		tile.numberControl = root.AddComponent<LevelNumberControl>();
		// Normal and active numbers share one position, 10 units above centre, and
		// LevelNumberControl holds both.
		tile.numberControl.numberNormal = Build.Text(root, "NumberNormal", 0f, 10f, string.Empty);
		tile.numberControl.numberActive = Build.Text(root, "NumberActive", 0f, 10f, string.Empty);

		tile.starControl = root.AddComponent<LevelStarControl>();
		// Stars form one row 30 units below centre, 25 apart: x -25, 0 and 25.
		tile.starControl.star1 = Build.Sprite<PackedSprite>(root, "Star1", -25f, -30f, 20f, 20f);
		tile.starControl.star2 = Build.Sprite<PackedSprite>(root, "Star2", 0f, -30f, 20f, 20f);
		tile.starControl.star3 = Build.Sprite<PackedSprite>(root, "Star3", 25f, -30f, 20f, 20f);
		return root;
	}

	/// <summary>
	/// A bike: tagged Player, with its body, the wheel pivots CarTilt looks up, two wheels with
	/// ground probes, a collider part and an exhaust.
	/// </summary>
	static GameObject Bike(string name)
	{
		// Both this root and the BikeCollider child below are tagged Player.
		GameObject bike = Build.Object(name, null);
		bike.tag = "Player";
		Rigidbody body = bike.AddComponent<Rigidbody>();
		body.mass = 200f;
		body.drag = 0.5f;
		bike.AddComponent<BoxCollider>();
		bike.AddComponent<Player>();
		bike.AddComponent<JControlledCar>().motorForce = 2000f;
		bike.AddComponent<CarTilt>();
		// The pivots are plain named objects at the same z as the wheels, 0.8 behind and ahead of
		// the bike's centre.
		Build.Object("backWheelPivot", bike, 0f, 0f, -0.8f);
		Build.Object("frontWheelPivot", bike, 0f, 0f, 0.8f);
		// Back wheel at z -0.8, front at +0.8; the exhaust further down sits at z -1, behind the
		// back wheel.
		Wheel(bike, "BackWheel", -0.8f);
		Wheel(bike, "FrontWheel", 0.8f);
		GameObject part = Build.Object("BikeCollider", bike, 0f, 0.5f, 0f);
		part.tag = "Player";
		part.AddComponent<BoxCollider>();
		part.AddComponent<BikeCollider>();
		GameObject exhaust = Build.Object("Exhaust", bike, 0f, 0.3f, -1f);
		exhaust.AddComponent<PlayerBikeParticle>();
		// Smoke is a child of the exhaust, so it follows the exhaust's position.
		Build.Object("Smoke", exhaust).AddComponent<ParticleSystem>();
		return bike;
	}

	static void Wheel(GameObject bike, string name, float z)
	{
		// GroundDetection is given the WheelCollider added to the same object, so each wheel's
		// probe works through its own collider.
		GameObject wheel = Build.Object(name, bike, 0f, 0f, z);
		GroundDetection probe = wheel.AddComponent<GroundDetection>();
		probe.wheelCollider = wheel.AddComponent<WheelCollider>();
	}

	static GameObject Ragdoll(string name)
	{
		GameObject ragdoll = Build.Object(name, null);
		// Frame and both wheels become separate bodies of mass 20, all at the ragdoll's origin,
		// each carrying AddImpulse.
		foreach (string part in new string[] { "Frame", "BackWheel", "FrontWheel" })
		{
			GameObject piece = Build.Object(part, ragdoll);
			piece.AddComponent<Rigidbody>().mass = 20f;
			piece.AddComponent<AddImpulse>();
		}
		return ragdoll;
	}

	/// <summary>
	/// A rider: body parts with rigid bodies, the head among them, and a model that plays every
	/// clip PlayerCharacterAnimation names.
	/// </summary>
	static GameObject Rider(string name)
	{
		GameObject rider = Build.Object(name, null);
		PlayerCharacter character = rider.AddComponent<PlayerCharacter>();
		foreach (string part in new string[] { "Body", "Head" })
		{
			// Head is placed at height 1.6, Body at 1.
			GameObject piece = Build.Object(part, rider, 0f, part == "Head" ? 1.6f : 1f, 0f);
			piece.AddComponent<Rigidbody>().mass = 20f;
			piece.AddComponent<CharacterRigidBody>();
			// Reassigned on each pass; Head is last in the array, so the field ends on the head
			// piece, and reordering the array would leave it on Body.
			character.headTransform = piece.transform;
		}
		GameObject model = Build.Object("Model", rider);
		Animation animation = model.AddComponent<Animation>();
		// Every name from riderClips is added, so a name added to that array reaches every rider.
		foreach (string clip in riderClips)
		{
			animation.AddClip(clip);
		}
		model.AddComponent<PlayerCharacterAnimation>();
		return rider;
	}
}
