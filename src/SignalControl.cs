/*
 * Cycles a traffic signal through six phases. On each change it pushes the phase to every child
 * Animator and notifies both pedestrian trigger objects. Start fills in the phase durations and
 * the go tables, then makes phase 0 last delay seconds once. Holding the left button in the
 * bottom-left screen corner forces the vehicle signal, and holding it in the bottom-right corner
 * forces the pedestrian signal.
 */
using UnityEngine;

public class SignalControl : MonoBehaviour {
	private float timer;
	public int state;
	public int mode;
	private float[] waitingTime;
	private float replaced;
	public int delay;
	public bool[][] pedestrianGo;
	public bool[][] vehicleGo;
	bool first;

	Animator[] animators;
	Vector2 mousePosition;
	GameObject signalTrigger1, signalTrigger2;

	// Use this for initialization
	void Start () {
		state = 0;
		timer = 0;
		mode = 0;
		signalTrigger1 = GameObject.Find ("SignalForPedestrian1");
		signalTrigger2 = GameObject.Find ("SignalForPedestrian2");
		waitingTime = new float[6];
		waitingTime [0] = 10;
		waitingTime [1] = 3;
		waitingTime [2] = 2;
		waitingTime [3] = 10;
		waitingTime [4] = 3;
		waitingTime [5] = 2;

		pedestrianGo = new bool[3][];
		pedestrianGo [0] = new bool[] {true,  true,  false, false, false, false};
		pedestrianGo [1] = new bool[] {true,  true,  false, false, false, false};
		pedestrianGo [2] = new bool[] {false, false, true,  true,  true,  true};

		vehicleGo = new bool[3][];
		vehicleGo [0] = new bool[] {false, false, false, true,  false, false};
		vehicleGo [1] = new bool[] {true,  true,  true,  false, true,  true};
		vehicleGo [2] = new bool[] {false, false, false, true,  false, false};

		animators = GetComponentsInChildren<Animator>();
		ChangeSignal();

		// The normal phase 0 length is kept in replaced. For example, with a delay of 4, phase 1
		// starts after 4 s on the first cycle and after 10 s on later cycles.
		replaced = waitingTime [0];
		waitingTime [0] = delay;
		first = true;

	}
	
	// Update is called once per frame
	void Update () {
		mousePosition = Input.mousePosition;
		if(Input.GetMouseButton (0)) {
			// The integer division gives, at 1920x1080, x < 320 or x > 1600 with y < 270. Forcing
			// repeats on every frame while the button is held.
			if(mousePosition.x < Screen.width/6 && mousePosition.y < Screen.height/4) {
				mode = 1;
				ForceVehicleSignalOn ();
			}
			else if (mousePosition.x > Screen.width/6*5 && mousePosition.y < Screen.height/4) {
				mode = 2;
				ForcePedestrianSignalOn ();
			}
		}
		else if(Input.GetMouseButtonUp (0)) {
			mode = 0;
			ForceVehicleSignalOff ();
			ForcePedestrianSignalOff();
		}
		timer += Time.deltaTime;
		// The timer must exceed the duration, and resetting it to 0 drops any overshoot.
		if (timer > waitingTime [state]) {
			timer = 0;
			if(first){
				waitingTime [0] = replaced;
				first = false;
			}
			if(state!=5)
				state++;
			else
				state=0;

			ChangeSignal ();

			signalTrigger1.GetComponent<SignalTrigger1> ().MultipleControl();
			signalTrigger2.GetComponent<SignalTrigger2> ().MultipleControl();
		}
	}

	void ChangeSignal(){
		foreach (Animator a in animators) {
			a.SetInteger ("State", state);
		}
	}

	public void ForcePedestrianSignalOn(){
		foreach (Animator a in animators) {
			a.SetBool ("Pede", true);
		}
		signalTrigger1.GetComponent<SignalTrigger1> ().MultipleControl();
		signalTrigger2.GetComponent<SignalTrigger2> ().MultipleControl();
	}

	public void ForcePedestrianSignalOff(){
		foreach (Animator a in animators) {
			a.SetBool ("Pede", false);
		}
		signalTrigger1.GetComponent<SignalTrigger1> ().MultipleControl();
		signalTrigger2.GetComponent<SignalTrigger2> ().MultipleControl();
	}

	public void ForceVehicleSignalOn(){
		foreach (Animator a in animators) {
			a.SetBool ("Vehicle", true);
		}
	}

	public void ForceVehicleSignalOff(){
		foreach (Animator a in animators) {
			a.SetBool ("Vehicle", false);
		}
	}
}
