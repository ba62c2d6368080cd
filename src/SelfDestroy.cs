using UnityEngine;
using System.Collections;

public class SelfDestroy : MonoBehaviour {
	public float fallTime;
	public float destroyTime;
	// Use this for initialization
	void Start () {
		// Colliders become triggers after fallTime; the object is removed after destroyTime, so
		// fallTime should be the shorter.
		StartCoroutine("Erase");
		Destroy(gameObject, destroyTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator Erase(){
		yield return new WaitForSeconds(fallTime);
		Collider[] cols = GetComponentsInChildren<Collider>();
		foreach(Collider col in cols){
			// Trigger colliders no longer block, letting the object fall through.
			col.isTrigger = true;
		}
	}
}
