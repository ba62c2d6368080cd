using UnityEngine;

public class EnemyMove1 : MonoBehaviour {
	public Transform destination;
	public int triggerIndex;
	public bool isBreaking;
	public bool isAction;
	public float speed = 1f;

	// Use this for initialization
	void Start () {
		// A pedestrian crosses to the other side of the road unless the prefab names a destination.
		if (destination == null) {
			if (transform.position.z > 0) {
				destination = GameObject.Find("Destination1").transform;
			}
			else {
				destination = GameObject.Find("Destination2").transform;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isBreaking) {
			return;
		}
		// isAction is set when it enters while the pedestrian light blinks, so it hurries.
		float step = (isAction ? speed * 2 : speed) * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, destination.position, step);
		if (Vector3.Distance(transform.position, destination.position) < 0.01f) {
			if (GameController.state == GameController.GameState.PLAYING) {
				GameObject.Find("SaveGUI").GetComponent<SaveGUI>().AddSP(1);
			}
			Destroy(gameObject);
		}
	}
}
