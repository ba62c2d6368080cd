/*
 * Drives the game through Host with text commands and checks the result through objects found by
 * name in Engine.scene and through GameController's static fields. The constructor resets shared
 * static state and restarts the host before each test. Run then passes each command line to
 * Host.Run in order, so each line sees the state the earlier ones left. The helpers spawn walkers,
 * list spawned objects and end a level on demand. The assembly attribute disables parallel runs
 * because all tests share that static state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityChan;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads Stage01 anew through the host and types its commands, as the start does.
public class GameTests {
	/// <summary>
	/// Clears static values an earlier test may have changed before Host.Start reloads the stage: a
	/// paused time scale, a held input and the automatic camera switch.
	/// </summary>
	public GameTests () {
		Time.timeScale = 1f;
		Input.held = false;
		GameController.autoCameraOn = false;
		Host.Start();
	}

	/// <summary>
	/// Order matters: for example "mouse", "press", another "mouse", then "release" makes one drag.
	/// </summary>
	static void Run (params string[] lines) {
		foreach (string line in lines) {
			Host.Run(line);
		}
	}

	static GameObject Get (string name) {
		return Engine.scene.Find(go => go.name == name);
	}

	static string TextOf (string name) {
		return Get(name).GetComponent<Text>().text;
	}

	static Vector3 Angles (string name) {
		return Get(name).transform.rotation.eulerAngles;
	}

	static float Zoom () {
		return Get("MainCamera").GetComponent<Camera>().fieldOfView;
	}

	/// <summary>
	/// Instantiates the second enemy kind of the horizontal spawn point at (x, 0, z) and gives it a
	/// name, so "enter" and "exit" commands can refer to it.
	/// </summary>
	static EnemyMove1 Walker (string name, float x, float z) {
		GameObject kind = Get("SpawnPointHorizontal1").GetComponent<SpawnPointHorizontal>().enemyKind[1];
		GameObject walker = (GameObject)UnityEngine.Object.Instantiate(kind, new Vector3(x, 0, z), Quaternion.identity);
		walker.name = name;
		return walker.GetComponent<EnemyMove1>();
	}

	/// <summary>
	/// Names of every scene object with a SelfDestroy or EnemyMove1 component, which the spawner
	/// test treats as cars and pedestrians.
	/// </summary>
	static IEnumerable<string> Spawned () {
		return Engine.scene.Where(go => go.GetComponent<SelfDestroy>() != null || go.GetComponent<EnemyMove1>() != null).Select(go => go.name);
	}

	/// <summary>
	/// Leaves 0.01 seconds on the timer, so a single 0.02 wait runs it out and the level ends the
	/// same way the timer ends it.
	/// </summary>
	static void EndLevel (bool qualified) {
		GameController.qualified = qualified;
		GameController.gameTimer = 0.01f;
		Run("wait 0.02");
	}

	[Fact]
	public void TitleButtonsStartEachStanceAndContinueResumesTheReachedLevel () {
		Run("send TitleMenu GoodPressed");
		Assert.Equal(GameController.GameState.PLAYING, GameController.state);
		// Good mode is 0, and both the real and the shown level start at 1.
		Assert.Equal((0, 1, 1), (GameController.gameMode, GameController.level, GameController.fakeLevel));
		// Two qualified ends take the good run to level 3, and GoodContinue later resumes there.
		EndLevel(true);
		EndLevel(true);
		// Space returns to the title before each menu button, as JumpLoadsStage01Anew shows.
		Run("key Space", "send TitleMenu GoodContinuePressed");
		Assert.Equal((0, 3), (GameController.gameMode, GameController.level));
		Run("key Space", "send TitleMenu EvilPressed");
		Assert.Equal((1, 1), (GameController.gameMode, GameController.level));
		// In evil mode an unqualified end is the one that moves on, so EvilContinue resumes at
		// level 2.
		EndLevel(false);
		Run("key Space", "send TitleMenu EvilContinuePressed");
		Assert.Equal((1, 2, GameController.GameState.PLAYING), (GameController.gameMode, GameController.level, GameController.state));
		Run("key Space", "send TitleMenu EndlessPressed");
		Assert.Equal((2, GameController.GameState.PLAYING), (GameController.gameMode, GameController.state));
		// Starting good again begins at level 1, not at the level 3 reached earlier.
		Run("key Space", "send TitleMenu GoodPressed");
		Assert.Equal((0, 1), (GameController.gameMode, GameController.level));
	}

	[Fact]
	public void CreditsPanelOpensAndCloses () {
		Assert.False(Get("PanelCredit").activeSelf);
		Run("send TitleMenu CreditPressed");
		Assert.True(Get("PanelCredit").activeSelf);
		Run("send TitleMenu CreditPressed");
		Assert.False(Get("PanelCredit").activeSelf);
	}

	[Fact]
	public void SignInWelcomesTheUserAndAnEmptyFieldChangesNothing () {
		// An empty token leaves the sign-in button up and shows no welcome.
		Run("send TitleMenu SignInPressed", "signin Ann \"\"");
		Assert.True(Get("ButtonSignIn").activeSelf);
		Assert.False(Get("Welcome").activeSelf);
		Run("send TitleMenu SignInPressed", "signin Ann token");
		Assert.False(Get("ButtonSignIn").activeSelf);
		Assert.True(Get("Welcome").activeSelf);
		Assert.Equal("Welcome, Ann !", TextOf("Welcome"));
	}

	[Fact]
	public void JumpLoadsStage01Anew () {
		Run("send TitleMenu GoodPressed");
		GameObject before = Get("GameController");
		// The short wait lets the reload happen, and the lookups afterwards find a new
		// GameController, so a reference kept across a jump points to an object no longer in the
		// scene.
		Run("key Space", "wait 0.02");
		Assert.Equal(GameController.GameState.TITLE, GameController.state);
		Assert.Equal("Stage01", Application.loadedLevelName);
		Assert.NotSame(before, Get("GameController"));
		Assert.DoesNotContain(before, Engine.scene);
	}

	[Fact]
	public void TitleLogoSpinsTenDegreesASecond () {
		float before = Angles("TitleLogo").z;
		Run("wait 1");
		// Adding 360 before the modulo keeps the result positive when z wraps; for example, z
		// going from 5 to 355 gives (5 - 355 + 360) % 360 = 10, because the logo's z angle
		// decreases.
		Assert.Equal(10f, (before - Angles("TitleLogo").z + 360) % 360, 2);
	}

	[Fact]
	public void CameraOrbitsDragsAndZooms () {
		// At the title the rig's pitch swings on its own, and 2500 steps of 0.02 seconds (50
		// seconds) sample it to see it reach about 10 and about 90 degrees.
		float low = 360, high = 0;
		for (int i = 0; i < 2500; i++) {
			Run("wait 0.02");
			low = System.Math.Min(low, Angles("CameraRig").x);
			high = System.Math.Max(high, Angles("CameraRig").x);
		}
		Assert.InRange(low, 9.8f, 10.1f);
		Assert.InRange(high, 89.9f, 90.2f);

		Run("key Space", "send TitleMenu GoodPressed");
		Vector3 start = Angles("CameraRig");
		// Dragging 40 pixels right and 20 up (y 400 to 380) adds 20 degrees of yaw and 10 of
		// pitch, which is half a degree per pixel.
		Run("mouse 500 400", "press", "mouse 540 380", "release");
		Assert.Equal(start.x + 10, Angles("CameraRig").x, 2);
		Assert.Equal(start.y + 20, Angles("CameraRig").y, 2);
		// Below the bottom quarter, past 90 and under 3 degrees of pitch, the drag does not tilt.
		Run("mouse 500 100", "press", "mouse 540 60", "release", "mouse 500 400", "press", "mouse 500 200", "mouse 500 400", "mouse 500 500", "release");
		Assert.Equal(start.x + 10, Angles("CameraRig").x, 2);

		// With the automatic camera switched on from the config panel, the rig yaws about 10
		// degrees a second with no input.
		Run("send HUD ConfigBtnPressed", "send PanelConfig AutoCameraToggled true");
		start = Angles("CameraRig");
		Run("wait 1");
		Assert.True(GameController.autoCameraOn);
		Assert.Equal(start.y + 10, Angles("CameraRig").y, 1);

		// One wheel unit is 20 degrees of field of view. Wheel 2 from 50 would pass the floor of
		// 20 and stops there, so 0.1 more changes nothing. From 20, -0.1 gives 22, and -10 stops
		// at the ceiling of 90.
		Run("wheel 0.5");
		Assert.Equal(50f, Zoom(), 3);
		Run("wheel 2");
		Assert.Equal(20f, Zoom(), 3);
		Run("wheel 0.1");
		Assert.Equal(20f, Zoom(), 3);
		Run("wheel -0.1");
		Assert.Equal(22f, Zoom(), 3);
		Run("wheel -10");
		Assert.Equal(90f, Zoom(), 3);
	}

	[Fact]
	public void CursorShowsPressedAndEscapeFreesAndConfines () {
		Run("press");
		Assert.Equal("CursorPressed", Cursor.texture.name);
		Run("release");
		Assert.Equal("CursorNormal", Cursor.texture.name);
		// Escape switches the lock between None and Confined.
		Run("key Escape");
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Run("key Escape");
		Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
	}

	[Fact]
	public void ConsoleCyclesThroughThreeStates () {
		// From the normal console the button goes to large, then to hidden with the text off, then
		// back to normal with its mask on.
		Run("send HUD ConsoleBtnPressed");
		Assert.True(Get("ConsoleLarge").GetComponent<Image>().enabled);
		Assert.False(Get("ConsoleNormal").GetComponent<Mask>().enabled);
		Run("send HUD ConsoleBtnPressed");
		Assert.False(Get("ConsoleLarge").GetComponent<Image>().enabled);
		Assert.False(Get("ConsoleText").GetComponent<Text>().enabled);
		Run("send HUD ConsoleBtnPressed");
		Assert.True(Get("ConsoleNormal").GetComponent<Image>().enabled);
		Assert.True(Get("ConsoleNormal").GetComponent<Mask>().enabled);
		Assert.True(Get("ConsoleText").GetComponent<Text>().enabled);
	}

	[Fact]
	public void PauseOnlyWhilePlayingAndPlayResumes () {
		// Pausing at the title has no effect, and the time scale stays 1.
		Run("send HUD PauseBtnPressed");
		Assert.Equal(1f, Time.timeScale);
		Run("send TitleMenu GoodPressed", "send HUD PauseBtnPressed");
		// While paused, a second of waiting leaves the level timer where it was.
		float timer = GameController.gameTimer;
		Run("wait 1");
		Assert.Equal(timer, GameController.gameTimer);
		Assert.True(Get("PlayButton").activeSelf);
		Assert.False(Get("PauseButton").activeSelf);
		Run("send HUD PlayBtnPressed");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Get("PauseButton").activeSelf);
	}

	[Fact]
	public void ConfigPanelOpensAndCloses () {
		Run("send HUD ConfigBtnPressed");
		Assert.True(Get("PanelConfig").activeSelf);
		Run("send HUD ConfigBtnPressed");
		Assert.False(Get("PanelConfig").activeSelf);
	}

	[Fact]
	public void QuitResumesHidesThePanelsAndEndsTheGame () {
		// Abort is sent while paused and with the config panel open, and it must undo both before
		// the game ends.
		Run("send TitleMenu GoodPressed", "send HUD PauseBtnPressed", "send HUD ConfigBtnPressed", "send HUD Abort");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Get("PanelAbort").activeSelf);
		Assert.False(Get("PanelConfig").activeSelf);
		Assert.Equal(GameController.GameState.GAMEOVER, GameController.state);
		Assert.Equal("You have quit the game", TextOf("ConsoleText"));
	}

	[Fact]
	public void SaveCountersQualifyFailAndClearPerLevel () {
		// SC and NK feed both the total and the level counters. Three level saves are not yet
		// enough to qualify.
		Run("send TitleMenu GoodPressed", "send SaveGUI AddSC 2", "send SaveGUI AddNK 3", "send SaveGUI AddSP 3");
		Assert.Equal(("3", "2", "2", "3", "3"), (TextOf("SP"), TextOf("SaveCount"), TextOf("SaveCountLevel"), TextOf("NoKill"), TextOf("SPL")));
		Assert.False(GameController.qualified);
		// The fourth level save qualifies level 1.
		Run("send SaveGUI AddSP 1");
		Assert.True(GameController.qualified);
		Assert.True(Get("QualifiedSave").activeSelf);
		// A qualified end clears the three per-level counters, keeps the totals and shows level 2.
		EndLevel(true);
		Assert.Equal((4, 0, 2, 0, 3, 0), (GameController.SP, GameController.SPL, GameController.SC, GameController.SCL, GameController.NK, GameController.NKL));
		Assert.Equal(("2", "0"), (TextOf("SaveLevel"), TextOf("SPL")));
		Assert.False(Get("QualifiedSave").activeSelf);

		// The save button toggles the totals panel.
		Run("send SaveGUI SaveBtnPressed");
		Assert.False(Get("SaveGUITotal").activeSelf);
		Run("send SaveGUI SaveBtnPressed");
		Assert.True(Get("SaveGUITotal").activeSelf);

		// Evil mode allows ten level saves, and the eleventh ends the game.
		Run("key Space", "send TitleMenu EvilPressed", "send SaveGUI AddSP 10");
		Assert.Equal(GameController.GameState.PLAYING, GameController.state);
		Run("send SaveGUI AddSP 1");
		Assert.Equal(GameController.GameState.GAMEOVER, GameController.state);
		Assert.Equal("You have saved too much!", TextOf("ConsoleText"));
	}

	[Fact]
	public void LevelsEndByTheTimerAndGoOnOrFail () {
		Run("send TitleMenu GoodPressed", "wait 1");
		Assert.Equal(59f - 0.02f, GameController.gameTimer, 2);
		// Four saves qualify, and the next 59 seconds run the timer out, so level 1 ends by itself
		// and level 2 starts playing.
		Run("send SaveGUI AddSP 4", "wait 59");
		Assert.Equal((2, 2, GameController.GameState.PLAYING), (GameController.level, GameController.fakeLevel, GameController.state));
		EndLevel(false);
		Assert.Equal(GameController.GameState.GAMEOVER, GameController.state);
		Assert.Equal("You have not saved enough!", TextOf("ConsoleText"));

		Run("key Space", "send TitleMenu EvilPressed");
		// With level forced to 15, the next evil end is the last one and reports all levels
		// cleared.
		GameController.level = 15;
		EndLevel(false);
		Assert.Equal(GameController.GameState.GAMEOVER, GameController.state);
		Assert.Equal("You have cleared all levels!", TextOf("ConsoleText"));

		Run("key Space", "send TitleMenu EndlessPressed");
		// Endless mode keeps level at 15 while the shown level goes on to 16 and play continues.
		GameController.level = GameController.fakeLevel = 15;
		EndLevel(false);
		Assert.Equal((15, 16, GameController.GameState.PLAYING), (GameController.level, GameController.fakeLevel, GameController.state));
	}

	[Fact]
	public void SignalRunsSixPhasesAndTheCornersForceIt () {
		SignalControl signal = Get("Signal").GetComponent<SignalControl>();
		List<int> states = new List<int>();
		// Records the state every 0.02 seconds for 40 seconds. Each change must go to the next
		// state modulo 6, and a span's length is the steps since the previous change times 0.02.
		for (int i = 0; i < 2000; i++) {
			states.Add(signal.state);
			Run("wait 0.02");
		}
		List<float> lengths = new List<float>();
		for (int i = 1, start = 0; i < states.Count; i++) {
			if (states[i] != states[i - 1]) {
				Assert.Equal((states[i - 1] + 1) % 6, states[i]);
				lengths.Add((i - start) * 0.02f);
				start = i;
			}
		}
		// Rounding absorbs the 0.02-second sampling step. After a first span of 5 seconds, the
		// states last 3, 2 and 10 seconds, twice in turn.
		Assert.Equal(new float[] {5, 3, 2, 10, 3, 2, 10}, lengths.Take(7).Select(l => (float)System.Math.Round(l)));
		Assert.Equal(signal.state, Get("PedestrianLight").GetComponent<Animator>().GetInteger("State"));

		Animator light = Get("VehicleLight").GetComponent<Animator>();
		// Pressing the left corner at (50, 50) forces mode 1 and the Vehicle flag, and the right
		// corner at (900, 50) forces mode 2 and Pede. Each release returns to mode 0 and clears
		// the flag.
		Run("mouse 50 50", "press");
		Assert.Equal((1, true), (signal.mode, light.GetBool("Vehicle")));
		Run("release");
		Assert.Equal((0, false), (signal.mode, light.GetBool("Vehicle")));
		Run("mouse 900 50", "press");
		Assert.Equal((2, true), (signal.mode, light.GetBool("Pede")));
		Run("release");
		Assert.Equal((0, false), (signal.mode, light.GetBool("Pede")));
	}

	[Fact]
	public void TriggersBrakeReleaseHurryAndTakeOnlyTheirSide () {
		// First and Late stand on one side at z 5 and 6, and Other on the opposite x at z -5.
		// Their speed is zero, so only the triggers change their flags.
		EnemyMove1 first = Walker("First", -3, 5), late = Walker("Late", -3, 6), other = Walker("Other", 3, -5);
		first.speed = late.speed = other.speed = 0;
		Run("wait 0.02", "enter SignalForPedestrian2 First", "enter SignalForPedestrian1 Other");
		Assert.Equal((0, 0), (first.triggerIndex, other.triggerIndex));
		// First enters trigger 1 5.4 seconds into the cycle and is set to act, and three seconds
		// later it is braking.
		Run("wait 5.4", "enter SignalForPedestrian1 First");
		Assert.True(first.isAction);
		Run("wait 3");
		Assert.True(first.isBreaking);
		// Late's braking starts and stops with its own enter and exit, while First, which never
		// exits, keeps braking until 15 more seconds have passed.
		Run("enter SignalForPedestrian1 Late");
		Assert.True(late.isBreaking);
		Run("exit SignalForPedestrian1 Late");
		Assert.False(late.isBreaking);
		Run("wait 2");
		Assert.True(first.isBreaking);
		Assert.False(late.isBreaking);
		Run("wait 15");
		Assert.False(first.isBreaking);
	}

	[Fact]
	public void PedestriansCrossToTheOtherSideAndCountAsSaved () {
		Run("send TitleMenu GoodPressed");
		// The walker at z 0.5 heads for Destination1 and the runner at -0.5 for Destination2. The
		// runner, set to act, is gone within 4 seconds, while the walker takes up to 7.6, and both
		// count as level saves.
		EnemyMove1 walker = Walker("Walker", -3, 0.5f), runner = Walker("Runner", 3, -0.5f);
		runner.isAction = true;
		Run("wait 0.02");
		Assert.Equal(("Destination1", "Destination2"), (walker.destination.gameObject.name, runner.destination.gameObject.name));
		Run("wait 4");
		Assert.Contains(walker.gameObject, Engine.scene);
		Assert.DoesNotContain(runner.gameObject, Engine.scene);
		Run("wait 3.6");
		Assert.DoesNotContain(walker.gameObject, Engine.scene);
		Assert.Equal(2, GameController.SPL);
	}

	[Fact]
	public void SpawnersStartAfterTheirDelayAndStop () {
		// Nothing spawns in the first 1.9 seconds. Over the next 40 seconds every name collected
		// must be one of the eight car and pedestrian names, with at least one of each kind.
		Run("send TitleMenu GoodPressed", "wait 1.9");
		Assert.Empty(Spawned());
		HashSet<string> names = new HashSet<string>();
		for (int i = 0; i < 40; i++) {
			Run("wait 1");
			names.UnionWith(Spawned());
		}
		Assert.Subset(new HashSet<string> {"Car1", "Car2", "Car3", "Car4", "Pedestrian1", "Pedestrian2", "Pedestrian3", "Pedestrian4"}, names);
		Assert.Contains(names, name => name.StartsWith("Car"));
		Assert.Contains(names, name => name.StartsWith("Pedestrian"));

		// Ten seconds after an abort, no spawned object is left in the scene.
		Run("key Space", "send TitleMenu GoodPressed", "wait 1", "send HUD Abort", "wait 10");
		Assert.Empty(Spawned());
	}

	[Fact]
	public void SelfDestroyFallsThenGoes () {
		// A car from the second car kind keeps a solid collider for about 8 seconds, then becomes
		// a trigger, and is removed within 2 more seconds.
		GameObject kind = Get("SpawnPointCar1").GetComponent<SpawnPointCar>().carKind[1];
		GameObject car = (GameObject)UnityEngine.Object.Instantiate(kind, Vector3.zero, Quaternion.identity);
		Run("wait 7.9");
		Assert.False(car.GetComponent<Collider>().isTrigger);
		Run("wait 0.2");
		Assert.True(car.GetComponent<Collider>().isTrigger);
		Assert.Contains(car, Engine.scene);
		Run("wait 2");
		Assert.DoesNotContain(car, Engine.scene);
	}

	[Fact]
	public void TapPromptShowsAfterThreeSecondsUnlessCancelled () {
		Text prompt = Get("TapMessage").GetComponent<Text>();
		Run("send TapMessage MessageOn", "wait 2.9");
		Assert.False(prompt.enabled);
		Run("wait 0.2");
		Assert.True(prompt.enabled);
		Run("send TapMessage MessageOff");
		Assert.False(prompt.enabled);
		// Turning the message off before three seconds cancels the pending show.
		Run("send TapMessage MessageOn", "wait 1", "send TapMessage MessageOff", "wait 3");
		Assert.False(prompt.enabled);
	}

	[Fact]
	public void TimerShowsWholeSeconds () {
		// 12.9 less one 0.02 step still shows 12, because the text drops the fraction.
		GameController.gameTimer = 12.9f;
		Run("wait 0.02");
		Assert.Equal("12", TextOf("Timer"));
	}

	[Fact]
	public void WindPushesEveryBoneUntilItsToggleIsClickedOff () {
		Run("wait 1");
		// The expected force is recomputed from Perlin noise at the current time times 0.005, and
		// each spring bone's x force must equal it.
		float force = Mathf.PerlinNoise(Time.time, 0) * 0.005f;
		Assert.True(force > 0);
		Assert.All(Get("UnityChan").GetComponent<SpringManager>().springBones, bone => Assert.Equal(force, bone.springForce.x));
		// A click at (300, 25) hits the wind toggle, which stops the wind and sets every bone's
		// force to zero.
		Run("mouse 300 25", "press", "release");
		Assert.False(Get("UnityChan").GetComponent<RandomWind>().isWindActive);
		Assert.All(Get("UnityChan").GetComponent<SpringManager>().springBones, bone => Assert.Equal(0f, bone.springForce.x));
	}

	[Fact]
	public void SoundVolumeInitRestoresTheDefaults () {
		// Init sets mute off and all three volumes back to 1, whatever they held before.
		SoundVolume volume = new SoundVolume { Mute = true, BGM = 0.1f, Voice = 0.2f, SE = 0.3f };
		volume.Init();
		Assert.Equal((false, 1f, 1f, 1f), (volume.Mute, volume.BGM, volume.Voice, volume.SE));
	}
}
