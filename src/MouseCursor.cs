/*
 * Shows a software cursor whose texture swaps while the left button is held, and uses Escape to
 * toggle between confining the pointer to the window and releasing it.
 */
using UnityEngine;

public class MouseCursor : MonoBehaviour {
	public Texture2D cursorNormal;
	public Texture2D cursorPressed;
	public Vector2 hotSpot;
	bool isLocked;

	void Start () {
		// Start overwrites any inspector value, so the hotspot is always 16 by 8 pixels from the
		// texture's top-left corner.
		hotSpot = new Vector2(16, 8);
		Cursor.lockState = CursorLockMode.Confined;
		isLocked = true;
	}
	
	void Update() {
		if (Input.GetMouseButton(0)) {
			Cursor.SetCursor(cursorPressed, hotSpot, CursorMode.ForceSoftware);
		}
		else {
			Cursor.SetCursor(cursorNormal, hotSpot, CursorMode.ForceSoftware);
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (isLocked) {
				Cursor.lockState = CursorLockMode.None;
				isLocked = false;
			}
			else {
				Cursor.lockState = CursorLockMode.Confined;
				isLocked = true;
			}
		}
	}
}
