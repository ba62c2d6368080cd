// The start: does Unity's part for these scripts. It registers and loads Stage01, runs its frames on the
// engine stand-in in stubs/UnityEngine, and turns typed commands, one a line, into input and events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityChan;

public static class Host {
	const float Step = 0.02f;

	public static void Main () {
		Console.Write(Start());
		Console.WriteLine("Stage01 loaded. Commands: send, mouse, press, release, wheel, key, enter, exit, signin, wait, show");
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.Write(Run(line));
		}
	}

	public static string Start () {
		Engine.Register("Stage01", Stage01.Build);
		Engine.Load("Stage01");
		return Run("wait 0");
	}

	// Runs one command and returns what it prints, then what the engine logged.
	public static string Run (string line) {
		// The culture is set on every call so that float.Parse reads "0.5" the same on any machine
		// and Show prints decimals with a point.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string output;
		try {
			// A blank line runs no frame and gives no output, but it still collects and clears the
			// engine log below.
			output = words.Length == 0 ? "" : Command(words);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			output = "bad command: " + line + "\n";
		}
		// The log is cleared after each run, so each command reports only the errors raised during
		// its own frames.
		output += string.Concat(Engine.log.Select(entry => entry + "\n"));
		Engine.log.Clear();
		return output;
	}

	static string Command (string[] words) {
		int frames = 1;
		string output = "";
		// Events are handed to the first frame only, after that frame's Start pass. An early
		// return below runs no frame at all.
		Action events = null;
		switch (words[0]) {
			case "send":
				GameObject target = GameObject.Find(words[1]);
				if (target == null) {
					return "no active object " + words[1] + "\n";
				}
				// Every word after the method name is joined into one argument. For example, "send
				// HUD Foo 3" passes the int 3, and "send X M a b" passes the string "a b".
				object argument = words.Length > 3 ? Argument(string.Join(" ", words.Skip(3))) : null;
				events = () => target.SendMessage(words[2], argument);
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
			case "press":
				// down and up are cleared by Input.EndFrame after the frame, so they read true for
				// exactly one frame. held stays true until release.
				Input.held = Input.down = true;
				break;
			case "release":
				Input.held = false;
				Input.up = true;
				break;
			case "wheel":
				Input.wheel = float.Parse(words[1]);
				break;
			case "key":
				// Enum.Parse is case-sensitive here, so "space" is rejected and "Space" is
				// accepted.
				Input.keys.Add(Enum.Parse<KeyCode>(words[1]));
				break;
			case "enter":
			case "exit":
				// No physics engine: the trigger events are typed.
				GameObject zone = GameObject.Find(words[1]), other = GameObject.Find(words[2]);
				// Both objects are found through GameObject.Find, so a hidden zone or collider is
				// reported by name and no frame runs.
				if (zone == null || other == null) {
					return "no active object " + (zone == null ? words[1] : words[2]) + "\n";
				}
				events = () => zone.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
				break;
			case "signin":
				// The lambda sets the captured output variable during the first frame, and the
				// return below reads it after the frames have run.
				events = () => {
					if (!GameJolt.UI.Manager.Instance.SignIn(Field(words[1]), Field(words[2]))) {
						output = "no sign-in dialog is open\n";
					}
				};
				break;
			case "wait":
				// Seconds become whole frames of Step. For example, "wait 1" gives 50 frames.
				// "wait 0.01" gives 0.5, which Math.Round takes to 0 (round half to even), and
				// Math.Max then raises it to 1 frame, as it does for 0 or a negative wait.
				frames = Math.Max(1, (int)Math.Round(float.Parse(words[1]) / Step));
				break;
			case "show":
				break;
			default:
				return "unknown command: " + words[0] + "\n";
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame(Step, i == 0 ? events : null);
		}
		return words[0] == "show" ? Show() : output;
	}

	/// <summary>
	/// int is tried before float, so "3" becomes an int and "2.5" a float. "True" or "false"
	/// becomes a bool, and anything else stays a string.
	/// </summary>
	static object Argument (string word) {
		int i;
		float f;
		bool b;
		if (int.TryParse(word, out i)) {
			return i;
		}
		if (float.TryParse(word, out f)) {
			return f;
		}
		return bool.TryParse(word, out b) ? b : word;
	}

	/// <summary>
	/// Split drops empty words, so an empty user name or token is typed as two quote marks.
	/// </summary>
	static string Field (string word) {
		return word == "\"\"" ? "" : word;
	}

	// Finds an object in the scene, shown or not.
	static GameObject Get (string name) {
		// Prefab kinds are removed from the scene list, so Get never returns them.
		return Engine.scene.Find(go => go.name == name);
	}

	static string OnOff (bool on) {
		return on ? "on" : "off";
	}

	static string Show () {
		List<string> lines = new List<string>();
		lines.Add(string.Format("state {0}, mode {1}, level {2}, shown level {3}, qualified {4}, loaded {5}", GameController.state, (GameController.Stance)GameController.gameMode, GameController.level, GameController.fakeLevel, GameController.qualified, Application.loadedLevelName));
		// Only texts that are enabled and on objects active in the hierarchy are listed, in scene
		// order.
		foreach (Text text in Engine.scene.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Text>()).Where(t => t != null && t.enabled)) {
			lines.Add("text " + text.gameObject.name + ": " + text.text);
		}
		string[] panels = {"PanelCredit", "ButtonSignIn", "PauseButton", "PlayButton", "PanelConfig", "PanelAbort", "SaveGUITotal", "QualifiedSave"};
		// activeInHierarchy is used, so a panel that is set active under a hidden parent still
		// shows as off.
		lines.Add("shown: " + string.Join(", ", panels.Select(name => name + " " + OnOff(Get(name).activeInHierarchy))));
		lines.Add(string.Format("console: normal image {0} mask {1}, large image {2}, text {3}", OnOff(Get("ConsoleNormal").GetComponent<Image>().enabled), OnOff(Get("ConsoleNormal").GetComponent<Mask>().enabled), OnOff(Get("ConsoleLarge").GetComponent<Image>().enabled), OnOff(Get("ConsoleText").GetComponent<Text>().enabled)));
		// eulerAngles are given in the range 0 to 360, so a pitch of -10 would print as 350.
		Vector3 rig = Get("CameraRig").transform.rotation.eulerAngles;
		lines.Add(string.Format("camera: pitch {0:0.00}, yaw {1:0.00}, field of view {2:0.00}, auto {3}", rig.x, rig.y, Get("MainCamera").GetComponent<Camera>().fieldOfView, GameController.autoCameraOn));
		lines.Add("cursor: " + (Cursor.texture == null ? "none" : Cursor.texture.name) + ", " + Cursor.lockState);
		SignalControl signal = Get("Signal").GetComponent<SignalControl>();
		// GetComponentsInChildren lists the Signal object's own animators first, then its
		// children's. A parameter that was never set prints as 0 or False.
		lines.Add("signal: state " + signal.state + ", mode " + signal.mode + string.Concat(signal.GetComponentsInChildren<Animator>().Select(a => string.Format(", {0} State {1} Pede {2} Vehicle {3}", a.gameObject.name, a.GetInteger("State"), a.GetBool("Pede"), a.GetBool("Vehicle")))));
		foreach (EnemyMove1 p in Engine.scene.Select(go => go.GetComponent<EnemyMove1>()).Where(p => p != null)) {
			lines.Add("pedestrian " + p.gameObject.name + " at " + p.transform.position + ", isBreaking " + p.isBreaking + ", isAction " + p.isAction);
		}
		// The car kinds are kept out of the scene, so only spawned clones are counted, including
		// ones waiting for their timed removal.
		lines.Add("cars: " + Engine.scene.Count(go => go.GetComponent<SelfDestroy>() != null));
		lines.Add(string.Format("title logo: {0:0.00} degrees", Get("TitleLogo").transform.rotation.eulerAngles.z));
		lines.Add(string.Format("wind: {0}, force {1:0.00000}", OnOff(Get("UnityChan").GetComponent<RandomWind>().isWindActive), Get("Hair").GetComponent<SpringBone>().springForce.x));
		return string.Concat(lines.Select(line => line + "\n"));
	}
}
