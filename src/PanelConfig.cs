using UnityEngine;

public class PanelConfig : MonoBehaviour {
	public GameObject panelAbort;

	// Hides the quit confirmation when the game is quit.
	public void AbortPanelOff () {
		panelAbort.SetActive(false);
	}

	// The auto-camera toggle of the panel.
	public void AutoCameraToggled (bool isOn) {
		GameController.autoCameraOn = isOn;
	}
}
