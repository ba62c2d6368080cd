using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	public enum GameState { TITLE, PLAYING, GAMEOVER }
	public enum Stance { GOOD, EVIL, ENDLESS }

	public static GameState state;
	public static bool autoCameraOn;
	public static int SP, SPL, SC, SCL, NK, NKL;
	public static int level, fakeLevel, gameMode;
	public static bool qualified;
	public static float gameTimer;
	// The level each stance last reached, for continue; statics outlive a scene reload.
	static int[] reached = new int[] {1, 1, 1};
	static bool signedIn;

	public GameObject[] spawnPoints;
	public float levelTime = 60f;
	// [mode, 0, level]: Good must save more than this in a level, Evil may save no more than this.
	public int[,,] criteria = new int[,,] {
		{ {0, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17} },
		{ {0, 10, 10, 11, 11, 12, 12, 13, 13, 14, 14, 15, 16, 17, 18, 20} }
	};

	// Use this for initialization
	void Start () {
		state = GameState.TITLE;
	}
	
	// Update is called once per frame
	void Update () {
		if (state == GameState.PLAYING) {
			gameTimer -= Time.deltaTime;
			if (gameTimer <= 0) {
				EndLevel();
			}
		}
	}

	public void StartGame (Stance stance, bool cont) {
		gameMode = (int)stance;
		level = cont ? reached[gameMode] : 1;
		fakeLevel = level;
		SP = 0;
		SC = 0;
		NK = 0;
		state = GameState.PLAYING;
		StartLevel();
		foreach (GameObject spawnPoint in spawnPoints) {
			spawnPoint.SendMessage("StartSpawn");
		}
	}

	void StartLevel () {
		qualified = false;
		gameTimer = levelTime;
		GameObject.Find("SaveGUI").GetComponent<SaveGUI>().StartLevel();
		GameObject.Find("TapMessage").GetComponent<TapMessage>().MessageOff();
	}

	// Good fails a level without enough saves; after level 15 Good and Evil are cleared, and Endless
	// stays at level 15 while the shown level counts on.
	void EndLevel () {
		if (gameMode == 0 && !qualified) {
			Failed("You have not saved enough!");
		}
		else if (level < 15) {
			level++;
			fakeLevel++;
			reached[gameMode] = level;
			StartLevel();
		}
		else if (gameMode == 2) {
			fakeLevel++;
			StartLevel();
		}
		else {
			Failed("You have cleared all levels!");
		}
	}

	public void Failed (string message) {
		state = GameState.GAMEOVER;
		foreach (GameObject spawnPoint in spawnPoints) {
			spawnPoint.SendMessage("StopSpawn");
		}
		GameObject.Find("ConsoleText").GetComponent<Text>().text = message;
		GameObject.Find("TapMessage").GetComponent<TapMessage>().MessageOn();
	}

	public void SignIn () {
		signedIn = true;
	}
}
