// The game scene's GUI prefab, the 30 levels (one builder), the effect particles and the rider's
// collider.
using UnityEngine;

internal static class GamePrefabs
{
	/// <summary>
	/// Registers the game GUI, one level prefab per level index, each effect under two paths, and
	/// the rider's collider.
	/// </summary>
	internal static void Register()
	{
		Engine.RegisterPrefab("sc_prefabs/GUI/MainGameGUI", MainGameGui);
		for (int i = 0; i < LevelData.levelCount; i++)
		{
			// The copy gives each lambda its own index; capturing the loop variable i directly
			// would leave every builder seeing its final value, LevelData.levelCount.
			int level = i;
			// D2 pads to two digits: index 0 gives sc_prefabs/levels/level_00_00, index 12 gives
			// level_00_12.
			Engine.RegisterPrefab("sc_prefabs/levels/level_00_" + i.ToString("D2"), () => Level(level));
		}
		foreach (string effect in new string[] { "bomb_particle", "coin_particle", "trampoline_particle" })
		{
			string name = effect;
			// The same builder is registered under sc_prefabs/VFX and under VFX, so both paths
			// give the same effect; each call of the lambda builds a new object.
			Engine.RegisterPrefab("sc_prefabs/VFX/" + name, () => Particle(name));
			Engine.RegisterPrefab("VFX/" + name, () => Particle(name));
		}
		// The NOS effect is registered under both prefixes as well, with its own builder.
		Engine.RegisterPrefab("sc_prefabs/VFX/NOS_particle", NosParticle);
		Engine.RegisterPrefab("VFX/NOS_particle", NosParticle);
		Engine.RegisterPrefab("sc_prefabs/players/character/character_collider", CharacterCollider);
	}

	internal static GameObject MainGameGui()
	{
		// Every frame hangs under this root; the Screen's MainGameGUI reaches the sections through
		// its gamePlayGui, levelCompleteGui, levelCrashedGui, readyGoGui, levelPausedGui and
		// congratulationGui fields.
		GameObject root = Build.Object("MainGameGUI", null);
		MainGameGUI gui = Build.Object("Screen", root).AddComponent<MainGameGUI>();

		GameObject gameplay = Build.Object("Gameplay", root);
		gui.gamePlayGui = gameplay.AddComponent<GamePlayController>();
		// Uses the same tilt, move and pause button builder as the main menu, and keeps the
		// returned controller on the gameplay controller.
		gui.gamePlayGui.gamePlayButtons = MenuPrefabs.GamePlayButtons(gameplay);
		// The top row: timer at centre (0, 380), coins at the left (-450, 380), and the level
		// indicator further down at the right (450, 380).
		GameObject timer = Build.Object("Timer", gameplay, 0f, 380f);
		gui.gamePlayGui.timerFrame = timer.AddComponent<Timer>();
		// The SpriteText sits on the same object as Timer; CoinFrame below is built the same way.
		gui.gamePlayGui.timerFrame.timerText = timer.AddComponent<SpriteText>();
		GameObject coins = Build.Object("CoinFrame", gameplay, -450f, 380f);
		gui.gamePlayGui.coinFrame = coins.AddComponent<CoinFrame>();
		gui.gamePlayGui.coinFrame.coinText = coins.AddComponent<SpriteText>();

		gui.levelCompleteGui = LevelComplete(root);

		GameObject crashed = Build.Frame(root, "LevelCrashed", 700f, 560f);
		// Expects Build.Frame to have put a GuiHideController on the frame, since its fields are
		// set on the next lines.
		GuiHideController crashedHide = crashed.GetComponent<GuiHideController>();
		crashedHide.hideType = GuiHideController.eHideType.EASEINOUTEXPO;
		crashedHide.hideAtStart = true;
		gui.levelCrashedGui = crashed.AddComponent<LevelCrashedController>();
		Build.Text(crashed, "CrashedText", 0f, 150f, "CRASHED!");
		GameObject crashButtons = Build.Object("CrashButtons", crashed);
		LevelCrashedButtonController crashController = crashButtons.AddComponent<LevelCrashedButtonController>();
		gui.levelCrashedGui.levelCrashedButtonFrame = crashController;
		// The button controller shares the frame's hide controller rather than having one of its
		// own.
		crashController.hideCtrl = crashedHide;
		crashController.retryButton = Build.Button(crashButtons, "Retry", 120f, -150f, crashController, "OnRetryButton");
		crashController.quitButton = Build.Button(crashButtons, "Quit", -120f, -150f, crashController, "OnQuitButton");

		GameObject readyGo = Build.Object("ReadyGo", root);
		gui.readyGoGui = readyGo.AddComponent<ReadyGoController>();
		// Ready and Go overlap at the centre, both 400 by 200.
		gui.readyGoGui.readySprite = Build.Sprite<PackedSprite>(readyGo, "Ready", 0f, 0f, 400f, 200f);
		gui.readyGoGui.goSprite = Build.Sprite<PackedSprite>(readyGo, "Go", 0f, 0f, 400f, 200f);

		GameObject paused = Build.Frame(root, "LevelPaused", 700f, 560f);
		gui.levelPausedGui = paused.AddComponent<LevelPausedController>();
		gui.levelPausedGui.hideAtStart = true;
		GameObject pausedButtons = Build.Object("PausedButtons", paused);
		LevelPausedButtonController pauseController = pausedButtons.AddComponent<LevelPausedButtonController>();
		gui.levelPausedGui.levelPausedButtonFrame = pauseController;
		// As on the crash frame, the paused buttons share the frame's GuiHideController.
		pauseController.hideCtrl = paused.GetComponent<GuiHideController>();
		// Four buttons in one column, 100 apart, from y 150 down to -150.
		pauseController.optionButton = Build.Button(pausedButtons, "Option", 0f, 150f, pauseController, "OnOptionButton");
		pauseController.backButton = Build.Button(pausedButtons, "Back", 0f, 50f, pauseController, "OnBackButton");
		pauseController.retryButton = Build.Button(pausedButtons, "Retry", 0f, -50f, pauseController, "OnRetryButton");
		pauseController.quitButton = Build.Button(pausedButtons, "Quit", 0f, -150f, pauseController, "OnQuitButton");

		GameObject congratulation = Build.Frame(root, "Congratulation", 700f, 560f);
		gui.congratulationGui = congratulation.AddComponent<CongratulationController>();
		gui.congratulationGui.hideAtStart = true;
		gui.congratulationGui.winMusicClip = Build.Clip("win_music", 30f);
		Build.Text(congratulation, "CongratulationText", 0f, 150f, "ALL LEVELS DONE!");
		GameObject congratulationButtons = Build.Object("CongratulationButtons", congratulation);
		CongratulationButtonController congratulationController = congratulationButtons.AddComponent<CongratulationButtonController>();
		// Retry on the right and Quit on the left, at the same places as on the crash frame.
		congratulationController.retryButton = Build.Button(congratulationButtons, "Retry", 120f, -150f, congratulationController, "OnRetryButton");
		congratulationController.quitButton = Build.Button(congratulationButtons, "Quit", -120f, -150f, congratulationController, "OnQuitButton");

		GameObject indicator = Build.Object("LevelIndicator", root, 450f, 380f);
		// LevelIndicatorController is handed the SpriteText on its own object.
		indicator.AddComponent<LevelIndicatorController>().levelText = indicator.AddComponent<SpriteText>();

		GameObject quit = Build.Frame(root, "QuitConfirm", 600f, 400f);
		GameQuitConfirmController quitController = quit.AddComponent<GameQuitConfirmController>();
		Build.Text(quit, "QuitText", 0f, 100f, "QUIT TO THE MENU?");
		quitController.yesButton = Build.Button(quit, "Yes", 120f, -100f, quitController, "OnYesButton");
		quitController.noButton = Build.Button(quit, "No", -120f, -100f, quitController, "OnNoButton");

		GameObject comment = Build.Frame(root, "Comment", 600f, 400f);
		CommentController commentController = comment.AddComponent<CommentController>();
		Build.Text(comment, "CommentText", 0f, 100f, "ENJOYING THE GAME? PLEASE RATE IT");
		Build.Button(comment, "Comment", 120f, -100f, commentController, "OnCommentButton");
		Build.Button(comment, "OK", -120f, -100f, commentController, "OnOkButton");

		GameObject thanks = Build.Frame(root, "ThankYou", 600f, 400f);
		CommentThankYou thanksController = thanks.AddComponent<CommentThankYou>();
		Build.Text(thanks, "ThankYouText", 0f, 100f, "THANK YOU!");
		Build.Button(thanks, "OK", 0f, -100f, thanksController, "OnOkButton");

		// The options frame comes from the same builder as the main menu's.
		MenuPrefabs.OptionFrame(root);
		return root;
	}

	/// <summary>
	/// The level-complete frame: buttons, stars, the score rows and the new-record sprite.
	/// </summary>
	static LevelCompleteController LevelComplete(GameObject parent)
	{
		GameObject frame = Build.Frame(parent, "LevelComplete", 800f, 640f);
		LevelCompleteController complete = frame.AddComponent<LevelCompleteController>();
		complete.hideAtStart = true;

		GameObject buttons = Build.Object("CompleteButtons", frame);
		complete.levelCompleteButtonFrame = buttons.AddComponent<LevelCompleteButtonController>();
		// Next, Retry and Quit form one row at y -250, from x 220 on the right to -220 on the
		// left.
		complete.levelCompleteButtonFrame.nextButton = Build.Button(buttons, "Next", 220f, -250f, complete.levelCompleteButtonFrame, "OnNextButton");
		complete.levelCompleteButtonFrame.retryButton = Build.Button(buttons, "Retry", 0f, -250f, complete.levelCompleteButtonFrame, "OnRetryButton");
		complete.levelCompleteButtonFrame.quitButton = Build.Button(buttons, "Quit", -220f, -250f, complete.levelCompleteButtonFrame, "OnQuitButton");

		GameObject stars = Build.Object("Stars", frame);
		complete.levelCompleteStarFrame = stars.AddComponent<LevelCompleteStarController>();
		// Three stars in a row at y 200: finish at x -100, coin at 0, time at 100.
		complete.levelCompleteStarFrame.starFinishSprite = Build.Sprite<PackedSprite>(stars, "StarFinish", -100f, 200f, 60f, 60f);
		complete.levelCompleteStarFrame.starCoinSprite = Build.Sprite<PackedSprite>(stars, "StarCoin", 0f, 200f, 60f, 60f);
		complete.levelCompleteStarFrame.starTimeSprite = Build.Sprite<PackedSprite>(stars, "StarTime", 100f, 200f, 60f, 60f);

		GameObject scores = Build.Object("Scores", frame);
		LevelCompleteScoreController score = scores.AddComponent<LevelCompleteScoreController>();
		complete.levelCompleteScoreFrame = score;
		score.finishReachedScore = Build.Text(scores, "FinishScore", 150f, 110f, string.Empty);
		// CoinStats is the only row on the left (x -150), level with CoinScore; the other scores
		// are right-aligned at x 150.
		score.coinStats = Build.Text(scores, "CoinStats", -150f, 50f, string.Empty);
		score.coinScore = Build.Text(scores, "CoinScore", 150f, 50f, string.Empty);
		score.timeBonusScore = Build.Text(scores, "TimeScore", 150f, -10f, string.Empty);
		score.totalScore = Build.Text(scores, "TotalScore", 150f, -100f, string.Empty);
		complete.newRecordSprite = Build.Sprite<PackedSprite>(frame, "NewRecord", 280f, 200f, 120f, 60f);
		// One new-record sprite, referenced by both the complete and the score controllers.
		score.newRecordSprite = complete.newRecordSprite;
		return complete;
	}

	/// <summary>
	/// A level: its settings, the ground, three coins and their count, a boost, a trampoline, an
	/// enemy, a rock, water, the finish, and moving decorations.
	/// </summary>
	static GameObject Level(int index)
	{
		// Objects are laid out along z: coins 10 to 30, NOS 40, trampoline 50, enemy 60, rock 70,
		// water 80 and finish 100, with moving decorations beside the track.
		GameObject level = Build.Object("level_00_" + index.ToString("D2"), null);
		LevelSettings settings = level.AddComponent<LevelSettings>();
		// Each level asks for its own sky material: sky_00 for index 0, sky_07 for index 7.
		settings.skyboxMaterial = new Material("sky_" + index.ToString("D2"));
		settings.timerStartingTime = 60f;
		// The ground's centre is at z 50, halfway to the finish at 100, and half a unit down.
		Build.Object("Ground", level, 0f, -0.5f, 50f).AddComponent<BoxCollider>();
		for (int i = 1; i <= 3; i++)
		{
			// Coin i is placed at z 10·i, giving 10, 20 and 30.
			Trigger(level, "Coin" + i, 10f * i).AddComponent<Coin>();
		}
		// The coin count shows collected over total, so it starts after the level's coins.
		GameObject coinState = Build.Object("CoinState", level, 0f, 250f);
		coinState.AddComponent<SpriteText>();
		coinState.AddComponent<CoinState>();
		Trigger(level, "NOS", 40f).AddComponent<NOSItem>();

		// The trampoline itself is a trigger; its top and bottom colliders are on children.
		GameObject trampoline = Trigger(level, "Trampoline", 50f);
		SpringTrampoline spring = trampoline.AddComponent<SpringTrampoline>();
		spring.springForce = 2000f;
		GameObject top = Build.Object("TrampolineTop", trampoline, 0f, 0.5f, 0f);
		// The top collider is 0.5 up and gets a kinematic rigidbody; the bottom collider sits at
		// the trampoline's own position.
		spring.topCollider = top.AddComponent<BoxCollider>();
		top.AddComponent<Rigidbody>().isKinematic = true;
		spring.bottomCollider = Build.Object("TrampolineBottom", trampoline).AddComponent<BoxCollider>();

		GameObject enemy = Build.Object("Enemy", level, 0f, 0f, 60f);
		// The enemy's collider is on its child EnemyBody, together with PlayerDetectCollider.
		enemy.AddComponent<Enemy>().isDestroyOnPlayerCollide = true;
		GameObject enemyBody = Build.Object("EnemyBody", enemy);
		enemyBody.AddComponent<BoxCollider>();
		enemyBody.AddComponent<PlayerDetectCollider>();

		Build.Object("Rock", level, 0f, 0.5f, 70f).AddComponent<BoxCollider>();
		GameObject water = Build.Object("Water", level, 0f, -1f, 80f);
		// Tagged WaterCollider and not a trigger, so the player's touch command sends collision
		// messages to it.
		water.tag = "WaterCollider";
		water.AddComponent<BoxCollider>();

		GameObject finish = Build.Object("Finish", level, 0f, 0f, 100f);
		finish.AddComponent<Finish>();
		// FinishLine is a trigger child at the Finish object's position, half a unit up, and
		// carries PlayerDetectCollider.
		GameObject line = Trigger(finish, "FinishLine", 0f);
		line.AddComponent<PlayerDetectCollider>();

		GameObject platform = Build.Object("Platform", level, 5f, 2f, 30f);
		platform.AddComponent<BoxCollider>();
		platform.AddComponent<PlatformMove>();
		Build.Object("Pendulum", level, -5f, 6f, 45f).AddComponent<Pendulum>();
		// Rotation speeds: 30 for the windmill, 45 for the stunt wheel.
		Build.Object("Windmill", level, 8f, 4f, 65f).AddComponent<ObjectRotator>().rotateSpeed = 30f;
		Build.Object("StuntWheel", level, -8f, 4f, 90f).AddComponent<ObjectRotatorstunt>().rotateSpeed = 45f;
		return level;
	}

	static GameObject Trigger(GameObject parent, string name, float z)
	{
		// Every trigger sits half a unit up at its z. Because isTrigger is set, the touch command
		// in Program sends OnTriggerEnter to these instead of collision messages.
		GameObject go = Build.Object(name, parent, 0f, 0.5f, z);
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	/// <summary>
	/// A one-shot effect that removes itself when its particles end.
	/// </summary>
	static GameObject Particle(string name)
	{
		GameObject go = Build.Object(name, null);
		ParticleSystem particles = go.AddComponent<ParticleSystem>();
		// With looping off and a 0.5-second duration, the system plays a single short burst.
		particles.loop = false;
		particles.duration = 0.5f;
		go.AddComponent<DeleteOnEndParticle>();
		return go;
	}

	static GameObject NosParticle()
	{
		GameObject go = Build.Object("NOS_particle", null);
		// NOSParticle is given the ParticleSystem on its own object; unlike Particle, nothing here
		// turns looping off or removes the object.
		go.AddComponent<NOSParticle>().nosParticle = go.AddComponent<ParticleSystem>();
		return go;
	}

	static GameObject CharacterCollider()
	{
		GameObject go = Build.Object("character_collider", null);
		// The tag is set on the root, together with the box collider and PlayerCharacterCollider.
		go.tag = "CharacterCollider";
		go.AddComponent<BoxCollider>();
		go.AddComponent<PlayerCharacterCollider>();
		return go;
	}
}
