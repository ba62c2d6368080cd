/*
 * Connects the title screen buttons to the game controller. Each stance button starts a game with
 * a stance and a continue flag. Sign-in opens the Game Jolt dialog and, on success, tells the
 * controller and replaces the sign-in button with a welcome line. The credit button toggles its
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GameJolt.UI;
using GameJolt.API;
using GameJolt.API.Objects;
using GameJolt.API.Core;

public class ButtonsTitle : MonoBehaviour {
	GameObject gc;
	GameObject credit;
	GameObject buttonSignIn;
	GameObject welcome;
	private bool creditOn;

	// Use this for initialization
	void Start () {
		gc = GameObject.Find("GameController");
		credit = GameObject.Find("PanelCredit");
		credit.SetActive(false);
		creditOn = false;
		buttonSignIn = GameObject.Find("ButtonSignIn");
		welcome = GameObject.Find("Welcome");
		welcome.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GoodPressed(){
		gc.GetComponent<GameController>().StartGame(GameController.Stance.GOOD, false);
	}

	public void GoodContinuePressed(){
		gc.GetComponent<GameController>().StartGame(GameController.Stance.GOOD, true);
	}

	public void EvilPressed(){
		gc.GetComponent<GameController>().StartGame(GameController.Stance.EVIL, false);
	}

	public void EvilContinuePressed(){
		gc.GetComponent<GameController>().StartGame(GameController.Stance.EVIL, true);
	}

	/// <summary>
	/// Endless mode always passes true for the continue flag.
	/// </summary>
	public void EndlessPressed(){
		gc.GetComponent<GameController>().StartGame(GameController.Stance.ENDLESS, true);
	}

	public void SignInPressed(){
		GameJolt.UI.Manager.Instance.ShowSignIn(success => {
			// Nothing changes on a failed sign-in, so the button stays available for another try.
			if (success) {
				gc.GetComponent<GameController>().SignIn();	
				buttonSignIn.SetActive(false);
				welcome.SetActive(true);
				welcome.GetComponent<Text>().text = "Welcome, " + GameJolt.API.Manager.Instance.CurrentUser.Name + " !";
			}
		});
	}

	public void CreditPressed(){
		if (creditOn) {
			credit.SetActive(false);
			creditOn = false;
		}
		else {
			credit.SetActive(true);
			creditOn = true;
		}
	}
}
