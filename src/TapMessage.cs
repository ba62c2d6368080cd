/*
 * Shows the attached Text three seconds after MessageOn; MessageOff hides it at once and stops any
 * pending show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TapMessage : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}

	public void MessageOn(){
			StartCoroutine("Message");
	}

	public void MessageOff(){
		//文字が完全一致
		this.GetComponent<Text>().enabled=false;
		StopCoroutine("Message");
	}
	
	IEnumerator Message(){
		yield return new WaitForSeconds(3f);
		GetComponent<Text>().enabled=true;
	}
	

}
