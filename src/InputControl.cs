/*
 * Shows or hides the on-screen joystick's object.
 */
using UnityEngine;

public class InputControl : MonoBehaviour {
	public GameObject joystick;

	public void enableJoystick (bool enable) {
		joystick.SetActive (enable);
	}
}
