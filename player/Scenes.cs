// The scenes the start builds, in build order (loader 0, mainMenu 1, mainMenuFullVersion 2,
// customization 3, tutorial 4, mainGame 5, mainGameOri 6), with only the objects and fields the
// game looks up or binds, and the pieces they share.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

internal static class Scenes
{
	static Program.StartOptions options;

	internal static void Register(Program.StartOptions startOptions)
	{
		options = startOptions;
		Engine.RegisterScene("loader", Loader);
		Engine.RegisterScene("mainMenu", MainMenu);
		Engine.RegisterScene("mainMenuFullVersion", MainMenu);
		Engine.RegisterScene("customization", Customization);
		Engine.RegisterScene("tutorial", Tutorial);
		Engine.RegisterScene("mainGame", MainGame);
		Engine.RegisterScene("mainGameOri", MainGameOri);
		MenuPrefabs.Register();
		CustomizationPrefabs.Register();
		GamePrefabs.Register();
	}

	static void Loader()
	{
		Managers();
		Gui();
		MenuPrefabs.LoaderGui();
	}

	static void MainMenu()
	{
		Gui();
		Sounds("menu_music");
		MenuPrefabs.MainMenuGui();
	}

	static void Customization()
	{
		Gui();
		Sounds("menu_music");
		GameCreator creator = GameManagerObject();
		CustomizationPrefabs.CustomizationGui(creator);
	}

	static void Tutorial()
	{
		Gui();
		Build.Object("Tutorial", null).AddComponent<TutorialController>();
		GameObject skip = Build.Object("SkipFrame", null);
		CancelOkController skipper = skip.AddComponent<CancelOkController>();
		Build.Text(skip, "Hint", 0f, 200f, "TILT LEFT AND RIGHT, DRIVE WITH FORWARD AND BACK");
		Build.Button(skip, "OK", 100f, -300f, skipper, "OnOkButton");
		Build.Button(skip, "Cancel", -100f, -300f, skipper, "OnCancelButton");
		Build.Object("SampleInfo", null).AddComponent<SampleInfo>();
		Build.Object("MoveSample", null, -2f, 0f, 10f).AddComponent<MoveSample>();
		Build.Object("RotateSample", null, 2f, 0f, 10f).AddComponent<RotateSample>();
	}

	static void MainGame()
	{
		Gui();
		Sounds("game_music");
		GameInput input = Build.Object("GameInput", null).AddComponent<GameInput>();
		input.useGUIasInput = options.touch;
		Build.Object("GameStatistics", null).AddComponent<GameStatistics>().coinTotal = 0;
		GameObject marker = Build.Object("CamMarker", null, 0f, 5f, -10f);
		CamMarker camMarker = marker.AddComponent<CamMarker>();
		marker.AddComponent<SmoothFollow>();
		GameObject mainCamera = Build.Object("MainCamera", marker);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<Skybox>();
		camMarker.mainCamera = mainCamera.GetComponent<Camera>();
		GamePrefabs.MainGameGui();
	}

	/// <summary>
	/// The development scene: the game scene with the loader's managers and the game manager, and
	/// no level.
	/// </summary>
	static void MainGameOri()
	{
		Managers();
		GameManagerObject();
		MainGame();
	}

	#region shared pieces
	/// <summary>
	/// The application and plug-in managers: the free variant sells the full game, the full
	/// variant owns it.
	/// </summary>
	static void Managers()
	{
		PluginManager plugins = Build.Object("PluginManager", null).AddComponent<PluginManager>();
		plugins.isPurchaseActive = !options.full;
		GameObject app = Build.Object("ApplicationManager", null);
		app.AddComponent<ApplicationManager>().isFullGameBought = options.full;
		app.AddComponent<LevelData>();
		app.AddComponent<Options>();
		app.AddComponent<CommentSystem>();
	}

	/// <summary>
	/// The GUI camera (orthographic, 4:3, at z -10, with the scene's AudioListener) and the GUI
	/// kit's manager.
	/// </summary>
	static void Gui()
	{
		GameObject cameraObject = Build.Object("GuiCamera", null, 0f, 0f, -10f);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 384f;
		camera.aspect = 4f / 3f;
		cameraObject.AddComponent<GuiCamera>();
		cameraObject.AddComponent<GuiCameraRescale>();
		cameraObject.AddComponent<AudioListener>();
		UIManager ui = Build.Object("UIManager", null).AddComponent<UIManager>();
		ui.rayCamera = camera;
		EZCameraSettings settings = new EZCameraSettings();
		settings.camera = camera;
		ui.uiCameras = new EZCameraSettings[] { settings };
	}

	// A coin plays on a source that is not playing, so there is one per coin of a level.
	static readonly string[] soundNames = new string[] {
		"Coin", "Coin", "Coin", "DeadExplosion", "Applause", "Score", "ScoreBig", "Laughters", "ReadyGo",
		"Rocket", "Spring", "Rigidbody", "ButtonSFX", "ButtonQuitSFX", "ButtonLvlSFX"
	};

	static readonly float[] soundLengths = new float[] {
		0.5f, 0.5f, 0.5f, 1.5f, 2f, 0.2f, 0.5f, 2f, 1.5f, 2f, 0.5f, 0.3f, 0.2f, 0.2f, 0.2f
	};

	/// <summary>
	/// A music source that plays when the scene starts, and one source per sound the game asks
	/// for by name.
	/// </summary>
	static void Sounds(string musicName)
	{
		GameObject go = Build.Object("SoundManager", null);
		SoundManager sounds = go.AddComponent<SoundManager>();
		sounds.music = Build.Object("Music", go).AddComponent<AudioSource>();
		sounds.music.clip = Build.Clip(musicName, 90f);
		sounds.music.loop = true;
		sounds.music.playOnAwake = true;
		sounds.sfxList = new List<AudioSource>();
		for (int i = 0; i < soundNames.Length; i++)
		{
			AudioSource source = Build.Object(soundNames[i] + "_Sound", go).AddComponent<AudioSource>();
			source.clip = Build.Clip(soundNames[i].ToLowerInvariant(), soundLengths[i]);
			source.loop = soundNames[i] == "Rocket";
			sounds.sfxList.Add(source);
		}
	}

	/// <summary>
	/// The game manager with the rider and bike lists read from the XML files beside the program.
	/// </summary>
	static GameCreator GameManagerObject()
	{
		GameObject go = Build.Object("GameManager", null);
		go.AddComponent<GameManager>();
		go.AddComponent<GamePlayerManager>();
		GameCreator creator = go.AddComponent<GameCreator>();
		creator.characterXmlFile = new TextAsset(ReadResource("characters.xml"));
		creator.vehicleXmlFile = new TextAsset(ReadResource("vehicles.xml"));
		return creator;
	}

	internal static string ReadResource(string file)
	{
		return File.ReadAllText(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"), file));
	}
	#endregion
}
