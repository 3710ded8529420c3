// The loader's and the main menu's GUI prefabs, the purchase frames, and the plug-in prefabs the
// managers instantiate.
using UnityEngine;

internal static class MenuPrefabs
{
	/// <summary>
	/// Registers the loader, menu and purchase GUIs, then one object per plug-in path; most
	/// plug-ins need only one component and are built through Single.
	/// </summary>
	internal static void Register()
	{
		Engine.RegisterPrefab("sc_prefabs/GUI/LoaderGUI", LoaderGui);
		Engine.RegisterPrefab("sc_prefabs/GUI/MainMenuGUI", MainMenuGui);
		Engine.RegisterPrefab("sc_prefabs/GUI/PurchaseFrameWoRestore", PurchaseFrameWoRestore);
		Engine.RegisterPrefab("PluginHandlers/PurchaseManager", PurchaseManagerObject);
		Engine.RegisterPrefab("InAppPurchase/AmazonIAPManager", () => Single<AmazonIAPManager>("AmazonIAPManager"));
		Engine.RegisterPrefab("InAppPurchase/AmazonIAPEventListener", () => Single<AmazonIAPEventListener>("AmazonIAPEventListener"));
		Engine.RegisterPrefab("Flurry/FlurryAndroidManager", FlurryManager);
		Engine.RegisterPrefab("AdPrefabs/MobclixAndroidManager", () => Single<MobclixEventListener>("MobclixAndroidManager"));
		Engine.RegisterPrefab("AdPrefabs/AdMobAndroidEventListener", () => Single<AdEventListener>("AdMobAndroidEventListener"));
	}

	/// <summary>
	/// An object with the given name holding one new component of type T.
	/// </summary>
	static GameObject Single<T>(string name) where T : Component
	{
		GameObject go = Build.Object(name, null);
		go.AddComponent<T>();
		return go;
	}

	static GameObject FlurryManager()
	{
		// Starts from Single and adds the event listener beside the manager on the same object.
		GameObject go = Single<FlurryAndroidManager>("FlurryAndroidManager");
		go.AddComponent<FlurryEventListener>();
		return go;
	}

	/// <summary>
	/// The purchase manager with the data of the one product sold: the full game.
	/// </summary>
	static GameObject PurchaseManagerObject()
	{
		GameObject go = Build.Object("PurchaseManager", null);
		go.AddComponent<PurchaseManager>();
		// Appends one ID to purchaseIDs, which must already be a list on the new GamePurchaseData.
		go.AddComponent<GamePurchaseData>().purchaseIDs.Add("com.prirovik.TorrovikFullGame");
		return go;
	}

	internal static GameObject LoaderGui()
	{
		GameObject root = Build.Object("LoaderGUI", null);
		LoaderGUI loader = root.AddComponent<LoaderGUI>();
		// Two full-screen splashes of 1024 by 768, stacked at the centre; LoaderGUI holds both.
		loader.captiveSpr = Build.Sprite<PackedSprite>(root, "FirstSplash", 0f, 0f, 1024f, 768f);
		loader.ixtedexSpr = Build.Sprite<PackedSprite>(root, "SecondSplash", 0f, 0f, 1024f, 768f);
		return root;
	}

	internal static GameObject MainMenuGui()
	{
		GameObject root = Build.Object("MainMenuGUI", null);

		// The Menu object carries both MainMenuGUI and the button controller, linked through
		// mainmenuButtonsController.
		GameObject menu = Build.Object("Menu", root);
		MainMenuGUI menuGui = menu.AddComponent<MainMenuGUI>();
		MainmenuButtonsController buttons = menu.AddComponent<MainmenuButtonsController>();
		menuGui.mainmenuButtonsController = buttons;
		// Four buttons in one column, 80 apart, from y 120 down to -120.
		buttons.playButton = Build.Button(menu, "Play", 0f, 120f, buttons, "OnPlayButton");
		buttons.optionsButton = Build.Button(menu, "Options", 0f, 40f, buttons, "OnOptionButton");
		buttons.purchaseButton = Build.Button(menu, "Purchase", 0f, -40f, buttons, "OnPurchaseButton");
		buttons.creditsButton = Build.Button(menu, "Credits", 0f, -120f, buttons, "OnCreditsButton");

		// BlinkingSpriteText goes on the title text's own object.
		Build.Text(root, "Title", 0f, 300f, "BIKE STUNTS").gameObject.AddComponent<BlinkingSpriteText>();

		OptionFrame(root);

		GameObject credits = Build.Frame(root, "CreditsFrame", 700f, 560f);
		CreditsController creditsController = credits.AddComponent<CreditsController>();
		Build.Text(credits, "CreditsText", 0f, 150f, "MUSIC BY THE MUSIC CREDITS");
		Build.Button(credits, "MusicCredits", 0f, 0f, creditsController, "OnDstButton");
		Build.Button(credits, "OK", 0f, -200f, creditsController, "OnOkButton");

		// The pad buttons are built here too, but the returned controller is not kept.
		GamePlayButtons(root);
		PurchaseWaitFrames(root);

		// The dim sprite is 1152 by 864, 1.125 times the 1024 by 768 splash size in each
		// direction.
		GameObject dim = Build.Object("TransparentBG", root);
		PackedSprite dimSprite = dim.AddComponent<PackedSprite>();
		dimSprite.width = 1152f;
		dimSprite.height = 864f;
		dim.AddComponent<TransparentBGHandler>();
		return root;
	}

	/// <summary>
	/// The options frame of the menu and of the pause screen.
	/// </summary>
	internal static void OptionFrame(GameObject parent)
	{
		// Sliders in one column, 80 apart: music at y 180, sfx at 100, button size at 20 and tilt
		// at -60; then mute at -140 and OK at -220.
		GameObject frame = Build.Frame(parent, "OptionFrame", 700f, 560f);
		OptionController option = frame.AddComponent<OptionController>();
		option.musicVolSlider = Build.Slider(frame, "MusicVolume", 180f);
		option.sfxVolSlider = Build.Slider(frame, "SfxVolume", 100f);
		option.buttonSizeSlider = Build.Slider(frame, "ButtonSize", 20f);
		option.tiltSensitivitySlider = Build.Slider(frame, "TiltSensitivity", -60f);
		option.muteButton = Build.Control<UIStateToggleBtn>(frame, "Mute", 0f, -140f, null, string.Empty);
		// The mute toggle's two states, Inactive first.
		option.muteButton.states = new string[] { "Inactive", "Active" };
		Build.Button(frame, "OK", 0f, -220f, option, "OnOkButton");
	}

	/// <summary>
	/// The tilt, move and pause buttons, each frame placed against a screen corner.
	/// </summary>
	internal static GamePlayButtonsController GamePlayButtons(GameObject parent)
	{
		GameObject group = Build.Object("GamePlayButtons", parent);
		GamePlayButtonsController controller = group.AddComponent<GamePlayButtonsController>();

		// Each offset takes the sign of its corner: x positive at the left corner and negative at
		// the right ones, y negative at the top.
		GameObject tilt = Corner(group, "TiltButtons", GuiScreenReposition.eRelativePoint.BOTTOM_LEFT, 60f, 100f);
		controller.tiltButtonFrame = tilt.AddComponent<TiltButtonController>();
		// Back on the left and front on the right, 70 either side of the frame's centre; at 120
		// wide, the two buttons leave a 20-unit gap.
		controller.tiltButtonFrame.tiltBackButton = PadButton(tilt, "TiltBack", -70f, controller.tiltButtonFrame, "OnButtonTiltBack");
		controller.tiltButtonFrame.tiltFrontButton = PadButton(tilt, "TiltFront", 70f, controller.tiltButtonFrame, "OnButtonTiltFront");

		GameObject move = Corner(group, "MoveButtons", GuiScreenReposition.eRelativePoint.BOTTOM_RIGHT, -60f, 100f);
		controller.moveButtonFrame = move.AddComponent<MoveButtonController>();
		controller.moveButtonFrame.moveReverseButton = PadButton(move, "Reverse", -70f, controller.moveButtonFrame, "OnButtonMoveReverse");
		controller.moveButtonFrame.moveForwardButton = PadButton(move, "Forward", 70f, controller.moveButtonFrame, "OnButtonMoveForward");

		GameObject pause = Corner(group, "PauseButton", GuiScreenReposition.eRelativePoint.TOP_RIGHT, -40f, -40f);
		controller.pauseButtonFrame = pause.AddComponent<PauseButtonController>();
		controller.pauseButtonFrame.pauseButton = PadButton(pause, "Pause", 0f, controller.pauseButtonFrame, "OnPauseButton");
		// Runs after PadButton's 120 by 120 sizing, so the pause button ends up 80 by 80.
		controller.pauseButtonFrame.pauseButton.SetSize(80f, 80f);
		return controller;
	}

	static GameObject Corner(GameObject parent, string name, GuiScreenReposition.eRelativePoint corner, float x, float y)
	{
		GameObject frame = Build.Object(name, parent);
		GuiScreenReposition place = frame.AddComponent<GuiScreenReposition>();
		// Stores the corner and the offset; the frame's own position is not changed here.
		place.relativePoint = corner;
		place.screenRelativePosition = new Vector3(x, y, 0f);
		return frame;
	}

	static UIButton PadButton(GameObject parent, string name, float x, MonoBehaviour target, string method)
	{
		// Every pad button sits on its frame's centre line, y 0, and is then made 120 square.
		UIButton button = Build.Button(parent, name, x, 0f, target, method);
		button.SetSize(120f, 120f);
		return button;
	}

	/// <summary>
	/// The please-wait and purchase-status frames shown while a purchase runs.
	/// </summary>
	internal static void PurchaseWaitFrames(GameObject parent)
	{
		// The please-wait frame holds one empty text that PleaseWaitPurchase keeps.
		GameObject wait = Build.Frame(parent, "PleaseWaitFrame", 600f, 300f);
		wait.AddComponent<PleaseWaitPurchase>().pleaseWaitText = Build.Text(wait, "PleaseWaitText", 0f, 0f, string.Empty);

		GameObject status = Build.Frame(parent, "PurchaseStatusFrame", 600f, 400f);
		PurchaseStatusDialog dialog = status.AddComponent<PurchaseStatusDialog>();
		dialog.purchaseStatusText = Build.Text(status, "StatusText", 0f, 80f, string.Empty);
		// Two status lines, 60 apart, above the OK button.
		dialog.purchaseStatusText2 = Build.Text(status, "StatusText2", 0f, 20f, string.Empty);
		Build.Button(status, "OK", 0f, -120f, dialog, "OnOkButton");
	}

	internal static GameObject PurchaseFrameWoRestore()
	{
		GameObject root = Build.Object("PurchaseFrameWoRestore", null);

		// Two frames under one root: the purchase offer and the buy-full confirmation, each with
		// its own controller.
		GameObject purchase = Build.Frame(root, "PurchaseFrame", 700f, 560f);
		PurchaseFrameController purchaseController = purchase.AddComponent<PurchaseFrameController>();
		purchaseController.buyFullButton = Build.Button(purchase, "BuyFull", 0f, 60f, purchaseController, "OnBuyFullButton");
		purchaseController.okButton = Build.Button(purchase, "OK", 0f, -200f, purchaseController, "OnOkButton");

		GameObject buyFull = Build.Frame(root, "BuyFullFrame", 700f, 560f);
		BuyFullFrameController buyController = buyFull.AddComponent<BuyFullFrameController>();
		buyController.buyButton = Build.Button(buyFull, "Buy", 0f, 0f, buyController, "OnBuyButton");
		buyController.cancelButton = Build.Button(buyFull, "Cancel", 0f, -200f, buyController, "OnCancelButton");
		// Each caption array holds a single text, and both texts are placed at the same spot, y
		// 150.
		buyController.buyCaptions = new SpriteText[] { Build.Text(buyFull, "BuyCaption", 0f, 150f, "ALL RIDERS, BIKES AND LEVELS") };
		buyController.boughtCaptions = new SpriteText[] { Build.Text(buyFull, "BoughtCaption", 0f, 150f, "YOU OWN THE FULL GAME") };
		return root;
	}
}
