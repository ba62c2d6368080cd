using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The cast drops the fraction, so 12.9 seconds shows as 12.
		GetComponent<Text>().text = "" + (int)GameController.gameTimer;//スコア表記
	}

}
