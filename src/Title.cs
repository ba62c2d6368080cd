using UnityEngine;

public class Title : MonoBehaviour {


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButtonDown("Jump")){
			// Stage01 must be in the build scene list to load by name.
			Application.LoadLevel("Stage01");
		}
	}

}
