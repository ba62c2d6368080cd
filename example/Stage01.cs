// The scene Stage01 that Title loads, built in code as Unity's scene file would hold it: every object
// that the scripts find by name, with their inspector values. Art is left blank.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityChan;

public static class Stage01 {
	public static void Build () {
		// Objects join the scene list in the order they are made. The stub engine runs Start,
		// Update and OnGUI in that list order, so GameController goes first.
		GameController gc = Make("GameController").AddComponent<GameController>();

		GameObject title = Make("TitleMenu");
		title.AddComponent<ButtonsTitle>();
		Make("PanelCredit", title);
		Make("ButtonSignIn", title);
		Label("Welcome", title);

		GameObject hud = Make("HUD");
		hud.AddComponent<Buttons>();
		GameObject console = Make("ConsoleNormal", hud);
		console.AddComponent<Image>();
		// ConsoleNormal gets both an Image and a Mask because Show reports the enabled flag of
		// each separately.
		console.AddComponent<Mask>();
		Make("ConsoleLarge", hud).AddComponent<Image>();
		Label("ConsoleText", hud);
		Make("PauseButton", hud);
		Make("PlayButton", hud);
		GameObject config = Make("PanelConfig", hud);
		// PanelAbort is a child of PanelConfig, and the reference lets PanelConfig hide it.
		config.AddComponent<PanelConfig>().panelAbort = Make("PanelAbort", config);

		GameObject save = Make("SaveGUI");
		save.AddComponent<SaveGUI>();
		GameObject total = Make("SaveGUITotal", save);
		foreach (string name in new string[] {"SP", "SaveCount", "NoKill"}) {
			Label(name, total);
		}
		foreach (string name in new string[] {"SaveLevel", "SPL", "SaveCountLevel", "NoKillLevel"}) {
			Label(name, save);
		}
		Make("QualifiedSave", save);

		GameObject rig = Make("CameraRig");
		// A pitch of 30 degrees, which Show prints as "pitch 30.00" until the camera script
		// changes it.
		rig.transform.rotation = Quaternion.Euler(30, 0, 0);
		rig.AddComponent<CameraController>();
		Make("MainCamera", rig).AddComponent<Camera>();

		MouseCursor cursor = Make("Cursor").AddComponent<MouseCursor>();
		// The textures are named so that Show can tell which cursor was set.
		cursor.cursorNormal = new Texture2D(32, 32) { name = "CursorNormal" };
		cursor.cursorPressed = new Texture2D(32, 32) { name = "CursorPressed" };

		GameObject signal = Make("Signal");
		signal.AddComponent<SignalControl>().delay = 5;
		// The trigger zones sit on opposite sides of the road. Only the enter and exit commands
		// fire them.
		GameObject zone1 = Make("SignalForPedestrian1", signal, -3, 0, 3);
		zone1.AddComponent<SignalTrigger1>();
		zone1.AddComponent<Collider>().isTrigger = true;
		GameObject zone2 = Make("SignalForPedestrian2", signal, 3, 0, -3);
		zone2.AddComponent<SignalTrigger2>();
		zone2.AddComponent<Collider>().isTrigger = true;
		Make("VehicleLight", signal).AddComponent<Animator>();
		Make("PedestrianLight", signal).AddComponent<Animator>();

		// EnemyMove1 sends a pedestrian that starts at z greater than 0 to Destination1. So
		// walkers from SpawnPointHorizontal1 at z 6 head for z -7, and those from point 2 head for
		// z 7.
		Make("Destination1", null, -3, 0, -7);
		Make("Destination2", null, 3, 0, 7);
		GameObject[] cars = Prefabs("Car", car => {
			SelfDestroy selfDestroy = car.AddComponent<SelfDestroy>();
			selfDestroy.fallTime = 8;
			selfDestroy.destroyTime = 10;
			car.AddComponent<Collider>();
		});
		GameObject[] pedestrians = Prefabs("Pedestrian", pedestrian => {
			pedestrian.tag = "Enemy";
			pedestrian.AddComponent<Collider>();
			pedestrian.AddComponent<EnemyMove1>();
		});
		SpawnPointCar car1 = Make("SpawnPointCar1", null, -12, 0, -1).AddComponent<SpawnPointCar>();
		SpawnPointCar car2 = Make("SpawnPointCar2", null, 12, 0, 1).AddComponent<SpawnPointCar>();
		SpawnPointHorizontal walk1 = Make("SpawnPointHorizontal1", null, -3, 0, 6).AddComponent<SpawnPointHorizontal>();
		SpawnPointHorizontal walk2 = Make("SpawnPointHorizontal2", null, 3, 0, -6).AddComponent<SpawnPointHorizontal>();
		// Both car points share one array, and both walk points share another.
		car1.carKind = car2.carKind = cars;
		walk1.enemyKind = walk2.enemyKind = pedestrians;
		car1.delay = walk1.delay = 2;
		car2.delay = walk2.delay = 4;
		// GameController sends StartSpawn and StopSpawn to these four objects, in this order.
		gc.spawnPoints = new GameObject[] {car1.gameObject, car2.gameObject, walk1.gameObject, walk2.gameObject};

		Label("Timer", null).gameObject.AddComponent<Timer>();
		Text tap = Label("TapMessage", null);
		tap.text = "Press Space to play again";
		// The tap message starts disabled, so Show leaves it out until it is enabled.
		tap.enabled = false;
		tap.gameObject.AddComponent<TapMessage>();
		Make("TitleLogo").AddComponent<RotateTitle>();
		Make("Title").AddComponent<Title>();

		GameObject chan = Make("UnityChan");
		// Show reads the force of the first bone, Hair.
		chan.AddComponent<SpringManager>().springBones = new SpringBone[] {
			Make("Hair", chan).AddComponent<SpringBone>(),
			Make("Ribbon", chan).AddComponent<SpringBone>(),
			Make("Skirt", chan).AddComponent<SpringBone>()
		};
		chan.AddComponent<RandomWind>();
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		// The constructor adds the object to the scene list. Position is set after the parent
		// because the stub keeps no local offset.
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static Text Label (string name, GameObject parent) {
		return Make(name, parent).AddComponent<Text>();
	}

	// 19 kinds kept out of the scene; index 0 is never spawned.
	static GameObject[] Prefabs (string name, Action<GameObject> build) {
		// Each kind is built while in the scene, then removed by Engine.Prefab. It can then only
		// be copied, and a copy of "Car3" is named "Car3(Clone)".
		GameObject[] kinds = new GameObject[19];
		for (int i = 1; i < kinds.Length; i++) {
			kinds[i] = Make(name + i);
			build(kinds[i]);
			Engine.Prefab(kinds[i]);
		}
		return kinds;
	}
}
