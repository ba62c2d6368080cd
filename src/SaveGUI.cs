/*
 * Keeps run and level tallies in GameController's static fields and copies them into UI Text
 * objects it finds by name. Start caches those objects and calls StartLevel, which zeroes only the
 * level tallies and leaves the run totals as they are. AddSP also checks the level threshold. In
 * mode 0, going over it marks the level qualified. In mode 1, going over it fails the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveGUI : MonoBehaviour {
	GameObject gc, lv, sp, spl, sc, scl, nk, nkl, total, qs;
	bool totalisOn;
	// Use this for initialization
	void Start () {
		gc = GameObject.Find ("GameController");
		lv = GameObject.Find ("SaveLevel");
		sp = GameObject.Find ("SP");
		spl = GameObject.Find ("SPL");
		sc = GameObject.Find ("SaveCount");
		scl = GameObject.Find ("SaveCountLevel");
		nk = GameObject.Find ("NoKill");
		nkl = GameObject.Find ("NoKillLevel");
		total = GameObject.Find ("SaveGUITotal");
		// GameObject.Find returns only active objects, so each of these must be active when Start
		// runs.
		qs = GameObject.Find ("QualifiedSave");
		totalisOn = true;
		StartLevel();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void AddSP(int add){
		GameController.SP += add;
		GameController.SPL += add;
		sp.GetComponent<Text>().text = "" + GameController.SP;
		spl.GetComponent<Text>().text = "" + GameController.SPL;
		// The comparison is strict: with a criterion of 5, reaching 5 does not qualify but 6 does.
		// The criteria array is indexed by mode, then 0, then level.
		if(GameController.gameMode == 0 && GameController.SPL > gc.GetComponent<GameController>().criteria[0,0,GameController.level]){
			GameController.qualified = true;
			qs.SetActive(true);
		}
		if(GameController.gameMode == 1 && GameController.SPL > gc.GetComponent<GameController>().criteria[1,0,GameController.level]){
			gc.GetComponent<GameController>().Failed("You have saved too much!");
		}
		
	}

	public void AddSC(int add){
		GameController.SC += add;
		GameController.SCL += add;
		sc.GetComponent<Text>().text = "" + GameController.SC;
		scl.GetComponent<Text>().text = "" + GameController.SCL;
	}

	public void AddNK(int add){
		GameController.NK += add;
		GameController.NKL += add;
		nk.GetComponent<Text>().text = "" + GameController.NK;
		nkl.GetComponent<Text>().text = "" + GameController.NKL;
	}

	/// <summary>
	/// totalisOn mirrors the totals panel's active state, which starts as shown, so each press
	/// flips it.
	/// </summary>
	public void SaveBtnPressed(){
		if(totalisOn==true){
			total.SetActive(false);
			totalisOn = false;
		}
		else{
			total.SetActive(true);
			totalisOn = true;
		}
	}

	public void StartLevel(){
		GameController.SPL = 0;
		GameController.SCL = 0;
		GameController.NKL = 0;

		lv.GetComponent<Text>().text = "" + GameController.fakeLevel;
		sp.GetComponent<Text>().text = "" + GameController.SP;
		spl.GetComponent<Text>().text = "" + GameController.SPL;
		sc.GetComponent<Text>().text = "" + GameController.SC;
		scl.GetComponent<Text>().text = "" + GameController.SCL;
		nk.GetComponent<Text>().text = "" + GameController.NK;
		nkl.GetComponent<Text>().text = "" + GameController.NKL;
		// Only the indicator is hidden here, and GameController.qualified is not reset by this
		// method.
		qs.SetActive(false);
	}
}
