/*
 * Handles the in-game UI buttons. The console button cycles through three display modes, pause and
 * play stop and restart game time, the config button toggles its panel, and abort resumes time,
 * closes the panel and reports a failure to the game controller. Start must run before any
 * handler, because it looks up every scene object by name and sets the initial visibility that the
 * handlers rely on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buttons : MonoBehaviour {
	private GameObject gameController;
	private GameObject consoleNormal;
	private GameObject consoleLarge;
	private GameObject consoleText;
	private GameObject pauseBtn;
	private GameObject playBtn;
	private GameObject configPnl;

	int consoleMode;
	bool pauseOn;
	bool configOn;

	// Use this for initialization
	void Start () {
		gameController = GameObject.Find("GameController");
		consoleNormal = GameObject.Find("ConsoleNormal");
		consoleLarge = GameObject.Find("ConsoleLarge");
		consoleText = GameObject.Find("ConsoleText");
		pauseBtn = GameObject.Find("PauseButton");
		playBtn = GameObject.Find("PlayButton");
		configPnl = GameObject.Find("PanelConfig");
		// Mode 0 is the small masked console; the large background, the play button and the config
		// panel start hidden.
		consoleMode = 0;
		consoleNormal.GetComponent<Mask>().enabled = true;
		consoleLarge.GetComponent<Image>().enabled = false;
		playBtn.SetActive(false);
		configPnl.SetActive(false);
		pauseOn = false;
		configOn = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ConsoleBtnPressed() {
		// Each press moves 0 to 1 (large background shown), 1 to 2 (console and its text hidden),
		// and 2 back to 0 (normal masked view with text).
		switch (consoleMode) {
			case 0:
				consoleNormal.GetComponent<Mask>().enabled = false;
				consoleNormal.GetComponent<Image>().enabled = false;
				consoleLarge.GetComponent<Image>().enabled = true;
				consoleMode++;
				break;
			case 1:
				consoleLarge.GetComponent<Image>().enabled = false;
				consoleText.GetComponent<Text>().enabled = false;
				consoleMode++;
				break;
			case 2:
				consoleNormal.GetComponent<Image>().enabled = true;
				consoleNormal.GetComponent<Mask>().enabled = true;
				consoleText.GetComponent<Text>().enabled = true;
				consoleMode = 0;
				break;
			default:
				break;
		}
	}

	public void PauseBtnPressed() {
		// Pausing is ignored outside PLAYING; a timeScale of 0 freezes everything driven by scaled
		// time.
		if (GameController.state == GameController.GameState.PLAYING) {
			Time.timeScale = 0f;
			pauseOn = true;
			pauseBtn.SetActive(false);
			playBtn.SetActive(true);
		}
	}
		
	public void PlayBtnPressed() {
		Time.timeScale = 1f;
		pauseOn = false;
		pauseBtn.SetActive(true);
		playBtn.SetActive(false);
	}

	public void ConfigBtnPressed() {
		if (configOn) {
			configOn = false;
			configPnl.SetActive(false);
		}
		else {
			configOn = true;
			configPnl.SetActive(true);
		}
	}

	public void Abort() {
		configOn = false;
		// Time is restored before the failure is reported, so a paused game does not stay frozen
		// after quitting.
		if (pauseOn) {
			PlayBtnPressed();
		}
		configPnl.SendMessage("AbortPanelOff");
		configPnl.SetActive(false);
		gameController.SendMessage("Failed", "You have quit the game");
	}
}
