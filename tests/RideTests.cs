/*
 * Each test starts the game with a command script, either through Start.Run in a fresh domain or
 * through Start.Here inside Start.Inside, and checks its printed output. Start.Inside lets a test
 * go on after the script, reading live objects and stepping frames with Engine.Frame. Start.Show
 * picks the n-th "show" snapshot from the output. Some checks search the whole output instead, so
 * a sound line only has to appear at some step. Scripts reach the first level through
 * Start.ToFirstLevel or by spelling out the same menu steps with other final waits.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Riding a level, crashing, pausing, the development scene, and the rules they rest on.
/// </summary>
public class RideTests
{
	[Fact]
	public void KeyboardRideWithCoinsBoostTrampolineAndMovingDecorations()
	{
		// Inside keeps the run in this test's domain, so the decorations and
		// NOSController.instance can still be read after the script ends.
		Start.Inside(() =>
		{
			// The final wait of ToFirstLevel is split here into 0.1 and 3.2 (together 3.3), so
			// snapshot 0 catches Ready and snapshot 1 catches Go; nine snapshots follow, numbered
			// 0 to 8.
			string output = Start.Here(Start.Prefs("ride"), "wait 8.5\nclick Play\nwait 0.8\nclick LevelListButton 0\nwait 0.1\nclick Play\nwait 0.7\nkey Space\nwait 0.1\nshow\nwait 3.2\nshow\n"
				+ "axis Vertical 1\nwait 1\nshow\naxis Vertical 0\ntouch Coin1\nwait 0.1\nshow\ntouch NOS\nwait 0.1\nshow\nwait 2\ntouch Trampoline\nwait 0.3\nshow\nwait 3\nshow\n"
				+ "axis Horizontal -1\nwait 0.1\nshow\naxis Horizontal 0\nwait 0.3\nshow\n");
			// During Ready the timer is still full and Forward is disabled.
			string ready = Start.Show(output, 0);
			Assert.Contains("ReadyGo/Ready sprite", ready);
			Assert.Contains("Gameplay/Timer \"01:00.00\"", ready);
			Assert.Contains("MoveButtons/Forward button NORMAL 105x105 disabled", ready);
			string go = Start.Show(output, 1);
			Assert.Contains("ReadyGo/Go sprite", go);
			Assert.Contains("MainGameGUI/LevelIndicator \"Level 01\"", go);
			Assert.Contains("Gameplay/CoinFrame \"0/3\"", go);
			Assert.Contains("Gameplay/Timer \"00:59.", go);
			// The trailing line break rules out " disabled" after the size, so Forward is enabled
			// once Go shows.
			Assert.Contains("MoveButtons/Forward button NORMAL 105x105\n", go);

			Assert.Contains("MoveButtons/Forward button ACTIVE", Start.Show(output, 2));
			Assert.Contains("anim foward", Start.Show(output, 2));
			// No "speed 0.0" means a second of forward input has set the bike moving.
			Assert.DoesNotContain("speed 0.0", Start.Show(output, 2));

			Assert.Contains("sound Coin_Sound: coin at 1.00", output);
			Assert.Contains("Gameplay/CoinFrame \"1/3\"", Start.Show(output, 3));
			Assert.Contains("particles coin_particle(Clone)", Start.Show(output, 3));
			Assert.Contains("sound Rocket_Sound: rocket at 1.00", output);
			Assert.Contains("particles NOS_particle(Clone)", Start.Show(output, 4));
			// Searched over the whole output: the boost's sound stops at some later step.
			Assert.Contains("sound Rocket_Sound stopped", output);

			Assert.Contains("sound Spring_Sound: spring at 1.00", output);
			Assert.Contains("anim jump", Start.Show(output, 5));
			Assert.Contains("particles trampoline_particle(Clone)", Start.Show(output, 5));
			// 0.3 s after the trampoline the bike's position no longer reads 0.0 for both x and y;
			// three seconds later it does again.
			Assert.DoesNotContain("bike bike_trail(Clone) at (0.0, 0.0, ", Start.Show(output, 5));
			Assert.Contains("bike bike_trail(Clone) at (0.0, 0.0, ", Start.Show(output, 6));
			Assert.Contains("anim idle", Start.Show(output, 6));

			Assert.Contains("TiltButtons/TiltBack button ACTIVE", Start.Show(output, 7));
			Assert.Contains("anim tilt_back", Start.Show(output, 7));
			Assert.Contains("anim idle", Start.Show(output, 8));

			// These objects are checked through their live transforms, each expected to differ
			// from the given rest value.
			Assert.NotEqual(new Vector3(5f, 2f, 30f), GameObject.Find("Platform").transform.position);
			Assert.NotEqual(0f, GameObject.Find("Windmill").transform.eulerAngles.y);
			Assert.NotEqual(0f, GameObject.Find("StuntWheel").transform.eulerAngles.x);
			Assert.NotEqual(0f, GameObject.Find("Pendulum").transform.localRotation.x);

			// A second boost during a boost pushes with one force, gone when the boost ends.
			NOSController.instance.Activate();
			NOSController.instance.Activate();
			Assert.Single(Player.instance.gameObject.GetComponents<ConstantForce>());
			// 150 frames are taken as long enough for the boost to end and drop its force.
			for (int i = 0; i < 150; i++)
			{
				Engine.Frame();
			}
			Assert.Empty(Player.instance.gameObject.GetComponents<ConstantForce>());
		});
	}

	[Fact]
	public void TouchButtonsDriveAndTiltTheBike()
	{
		// With "--touch", holding the Vertical axis leaves the bike at the origin with speed 0.0
		// (snapshot 0); the held tilt and reverse buttons are what move it.
		string output = Start.Run(Start.Prefs("touch"), Start.ToFirstLevel + "axis Vertical 1\nwait 0.5\nshow\nhold TiltFront\nwait 0.1\nshow\nrelease TiltFront\nhold Reverse\nwait 0.5\nshow\n", "--touch");
		Assert.Contains("bike bike_trail(Clone) at (0.0, 0.0, 0.0) speed 0.0", Start.Show(output, 0));
		Assert.Contains("anim tilt_front", Start.Show(output, 1));
		Assert.Contains("TiltButtons/TiltFront button ACTIVE", Start.Show(output, 1));
		Assert.Contains("anim reverse", Start.Show(output, 2));
		Assert.DoesNotContain("speed 0.0", Start.Show(output, 2));
	}

	[Fact]
	public void CoinsInQuickSuccessionAllCountAndEarnTheCoinStar()
	{
		// The coins are 0.2 s apart; the 14 s after the finish line reach the score screen.
		string output = Start.Run(Start.Prefs("coins"), Start.ToFirstLevel + "touch Coin1\nwait 0.2\ntouch Coin2\nwait 0.2\ntouch Coin3\nwait 0.2\nshow\ntouch FinishLine\nwait 14\nshow\n");
		Assert.Contains("Gameplay/CoinFrame \"3/3\"", Start.Show(output, 0));
		Assert.Contains("Scores/CoinStats \"3 < of 3 >\"", Start.Show(output, 1));
		Assert.Contains("Stars/StarCoin sprite anim 1", Start.Show(output, 1));
	}

	[Fact]
	public void ATiltTapOnTheGroundLeavesTheBikeOnItsWheelsToRideForward()
	{
		string output = Start.Run(Start.Prefs("tap"), Start.ToFirstLevel + "axis Horizontal 1\nwait 0.2\naxis Horizontal 0\naxis Vertical 1\nwait 3\nshow\n");
		// The z value must have two digits starting 1 to 9, so the bike has gone 10 to 99 units
		// forward in the 3 s.
		Assert.Matches("bike bike_trail\\(Clone\\) at \\(0\\.0, 0\\.0, [1-9][0-9]\\.", Start.Show(output, 0));
	}

	[Fact]
	public void EnemyCrashShowsTheCrashScreenThenRetries()
	{
		Start.Inside(() =>
		{
			// Snapshots: 0 at 0.1 s after the crash, 1 at 2.6 s, 2 at 4.1 s, 3 with the quit
			// prompt open, 4 after No, then 5 and 6 at 0.5 s and 0.7 s after Retry.
			string output = Start.Here(Start.Prefs("enemy"), Start.ToFirstLevel + "touch Enemy\nwait 0.1\nshow\nwait 2.5\nshow\nwait 1.5\nshow\nclick Quit\nwait 0.1\nshow\nclick No\nwait 0.1\nshow\nclick Retry\nwait 0.5\nshow\nwait 0.2\nshow\n");
			Assert.Contains("sound DeadExplosion_Sound", output);
			string exploded = Start.Show(output, 0);
			Assert.Contains("MoveButtons/Forward button NORMAL 105x105 disabled", exploded);
			Assert.Contains("ragdoll bike_trail_ragdoll(Clone) at", exploded);
			// With the two leading spaces this matches a bike line, not the ragdoll line that
			// holds "bike_trail_ragdoll".
			Assert.DoesNotContain("  bike ", exploded);
			Assert.Contains("camera follows Head", exploded);
			Assert.Contains("particles bomb_particle(Clone)", exploded);
			// At 2.6 s the crash buttons have not appeared yet; by 4.1 s they have.
			Assert.DoesNotContain("CrashButtons/Retry", Start.Show(output, 1));
			Assert.Contains("CrashButtons/Retry button NORMAL 160x60\n", Start.Show(output, 2));
			Assert.Contains("sound Laughters_Sound", output);
			Assert.Contains("sound Music stopped", output);
			Assert.Contains("QuitConfirm/No button", Start.Show(output, 3));
			// While the quit prompt is open Retry is disabled, and No enables it again.
			Assert.Contains("CrashButtons/Retry button NORMAL 160x60 disabled", Start.Show(output, 3));
			Assert.DoesNotContain("QuitConfirm", Start.Show(output, 4));
			Assert.Contains("CrashButtons/Retry button NORMAL 160x60\n", Start.Show(output, 4));
			// 0.5 s after Retry the crash screen is still up; by 0.7 s the level has restarted at
			// Ready.
			Assert.Contains("CrashButtons/Retry", Start.Show(output, 5));
			Assert.Contains("ReadyGo/Ready sprite", Start.Show(output, 6));
			Assert.Contains("bike bike_trail(Clone) at (0.0, 0.0, 0.0)", Start.Show(output, 6));
			// The retried run starts with no finished dead sequence.
			Assert.False(GameManager.instance.GetGamePlayerManager().IsDeadSequenceDone);
		});
	}

	[Fact]
	public void WaterAndTheRidersColliderCrashToo()
	{
		// Each crash source gets its own start; Prefs rewrites the same file each time, so both
		// begin alike.
		foreach (string touch in new string[] { "touch Water", "touch Rock character_collider(Clone)" })
		{
			string output = Start.Run(Start.Prefs("water"), Start.ToFirstLevel + touch + "\nwait 0.1\nshow\nwait 5\nshow\n");
			Assert.Contains("ragdoll bike_trail_ragdoll(Clone)", Start.Show(output, 0));
			Assert.Contains("CrashButtons/Retry button", Start.Show(output, 1));
		}
	}

	[Fact]
	public void PauseFreezesAndResumesTheGame()
	{
		// Snapshots: 0 and 1 paused a second apart, 2 after Back, 3 after Escape, 4 in options, 5
		// after OK and Escape, 6 at the quit prompt, 7 after No and Retry.
		string output = Start.Run(Start.Prefs("pause"), Start.ToFirstLevel + "axis Vertical 1\nclick Pause\nwait 0.1\nshow\nwait 1\nshow\nclick Back\nwait 0.1\nwait 0.5\nshow\n"
			+ "key Escape\nwait 0.3\nshow\nclick Option\nwait 0.1\nshow\nclick OK\nwait 0.1\nkey Escape\nwait 0.1\nshow\n"
			+ "click Pause\nwait 0.1\nclick Quit\nwait 0.1\nshow\nclick No\nwait 0.1\nclick Retry\nwait 0.1\nshow\n", "--full");
		string paused = Start.Show(output, 0);
		Assert.Contains("PausedButtons/Back button NORMAL 160x60\n", paused);
		Assert.Contains("PauseButton/Pause button NORMAL 70x70 disabled", paused);
		string later = Start.Show(output, 1);
		// Identical timer and bike lines a second apart show that pause freezes both.
		Assert.Equal(Line(paused, "Timer"), Line(later, "Timer"));
		Assert.Equal(Line(paused, "bike "), Line(later, "bike "));
		Assert.DoesNotContain("LevelPaused", Start.Show(output, 2));
		// After Back the timer has moved on from the paused value.
		Assert.NotEqual(Line(later, "Timer"), Line(Start.Show(output, 2), "Timer"));
		Assert.Contains("PausedButtons/Back button", Start.Show(output, 3));
		Assert.Contains("OptionFrame/OK button", Start.Show(output, 4));
		Assert.Contains("PausedButtons/Back button NORMAL 160x60 disabled", Start.Show(output, 4));
		// Escape after closing the options leaves the pause menu.
		Assert.DoesNotContain("LevelPaused", Start.Show(output, 5));
		Assert.Contains("QuitConfirm/Yes button", Start.Show(output, 6));
		Assert.Contains("ReadyGo/Ready sprite", Start.Show(output, 7));
		Assert.DoesNotContain("ad flurry shows", output);
	}

	/// <summary>
	/// Returns the first line of a snapshot that contains part, or null if none does.
	/// </summary>
	static string Line(string shown, string part)
	{
		foreach (string line in shown.Split('\n'))
		{
			if (line.Contains(part))
			{
				return line;
			}
		}
		return null;
	}

	[Fact]
	public void DevelopmentSceneRidesWithoutALevel()
	{
		// The development scene starts straight into Ready-Go with no menu, and it has no coins,
		// hence "0/0".
		string output = Start.Run(Start.Prefs("dev"), "wait 3.5\nshow\naxis Vertical 1\nwait 1\nshow\n", "--scene", "mainGameOri");
		Assert.Contains("ReadyGo/Go sprite", Start.Show(output, 0));
		Assert.Contains("bike bike_trail(Clone) at (0.0, 0.0, 0.0)", Start.Show(output, 0));
		Assert.Contains("rider rider_scout(Clone) on bike_trail(Clone)", Start.Show(output, 0));
		Assert.Contains("Gameplay/CoinFrame \"0/0\"", Start.Show(output, 0));
		Assert.Contains("anim foward", Start.Show(output, 1));
		Assert.DoesNotContain("speed 0.0", Start.Show(output, 1));
	}

	[Fact]
	public void LifeStatesFollowTheKillOnlyWhenTheRiderCanDie()
	{
		Start.Inside(() =>
		{
			Start.Here(Start.Prefs("life"), "wait 3.5\n", "--scene", "mainGameOri");
			GamePlayerManager life = GameManager.instance.GetGamePlayerManager();
			life.canDie = false;
			// While canDie is false, KillPlayer leaves the rider ALIVE and input active.
			life.KillPlayer();
			Assert.Equal(GamePlayerManager.eLifeStatus.ALIVE, life.LifeStatus());
			Assert.True(GameInput.instance.isInputActive);

			life.canDie = true;
			life.KillPlayer();
			Assert.Equal(GamePlayerManager.eLifeStatus.KILLED, life.LifeStatus());
			Assert.False(GameInput.instance.isInputActive);
			// Two frames after the kill, both dead sequences have started and the status reads
			// DYING.
			Engine.Frame();
			Engine.Frame();
			Assert.True(life.playerDeadSequenceStarted && life.playerCharDeadSequenceStarted);
			Assert.Equal(GamePlayerManager.eLifeStatus.DYING, life.LifeStatus());
			// LifeStatus reads canDie on each call, so a dying rider reports ALIVE while it is
			// false.
			life.canDie = false;
			Assert.Equal(GamePlayerManager.eLifeStatus.ALIVE, life.LifeStatus());
			life.canDie = true;
			// The kill is now 121 frames back and the rider is still DYING; by 123 frames the
			// sequence is done and the status reads DEAD.
			for (int i = 0; i < 119; i++)
			{
				Engine.Frame();
			}
			Assert.Equal(GamePlayerManager.eLifeStatus.DYING, life.LifeStatus());
			Engine.Frame();
			Engine.Frame();
			Assert.Equal(GamePlayerManager.eLifeStatus.DEAD, life.LifeStatus());
			Assert.True(life.IsDeadSequenceDone);
			// Reset brings the status back to ALIVE.
			life.Reset();
			Assert.Equal(GamePlayerManager.eLifeStatus.ALIVE, life.LifeStatus());
		});
	}

	[Fact]
	public void TimerCountsDownToZeroAndPrintsMinutesAndSeconds()
	{
		Start.Inside(() =>
		{
			Start.Here(Start.Prefs("timer"), "wait 3.5\n", "--scene", "mainGameOri");
			Timer timer = GameManager.instance.timer;
			// 125.4 s is 2 minutes and 5.40 s, printed "02:05.40"; the stopped timer only redraws
			// during the frame.
			timer.CurrentTime = 125.4f;
			timer.StopTimer();
			Engine.Frame();
			Assert.Equal("02:05.40", timer.timerText.Text);
			// With 0.05 s left, the third frame is the one that reaches zero; the timeout text is
			// then red.
			timer.StartTimer(0.05f);
			Engine.Frame();
			Engine.Frame();
			Assert.False(timer.IsTimeout());
			Engine.Frame();
			Assert.True(timer.IsTimeout());
			Assert.Equal("00:00.00", timer.timerText.Text);
			Assert.Equal(1f, timer.timerText.Color.r);
			Assert.Equal(0f, timer.timerText.Color.g);
		});
	}

	[Fact]
	public void ItemsCountOnlyInPlayAndTheTrampolineWaitsBeforeReuse()
	{
		// Coin1 is touched 0.5 s after Space, before Go, and is not counted; once taken, later
		// touches print "cannot touch Coin1".
		string output = Start.Run(Start.Prefs("items"), "wait 8.5\nclick Play\nwait 0.8\nclick LevelListButton 0\nwait 0.1\nclick Play\nwait 0.7\nkey Space\nwait 0.5\ntouch Coin1\nwait 0.1\nshow\nwait 3\ntouch Coin1\nwait 0.1\nshow\ntouch Coin1\nwait 0.1\n"
			+ "touch Trampoline\nwait 0.45\ntouch Trampoline\nwait 0.1\ntouch Trampoline\nwait 0.1\n");
		Assert.Contains("Gameplay/CoinFrame \"0/3\"", Start.Show(output, 0));
		Assert.Contains("Gameplay/CoinFrame \"1/3\"", Start.Show(output, 1));
		Assert.Contains("cannot touch Coin1", output);
		// From the end, the steps are touch, wait 0.45, touch, wait 0.1, touch, wait 0.1. The
		// second bounce, 0.45 s after the first, plays no spring; the third, 0.55 s after the
		// first, does.
		string[] steps = Start.Steps(output);
		Assert.Contains("sound Spring_Sound", steps[steps.Length - 6]);
		Assert.DoesNotContain("sound Spring_Sound", steps[steps.Length - 4]);
		Assert.Contains("sound Spring_Sound", steps[steps.Length - 2]);
	}
}
