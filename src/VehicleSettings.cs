/*
 * Saves the player's control scheme. ControlSelection stores "tilt" when the value is "tilt" and
 * "buttons" for any other string, plays a click sound when a SoundController was found, then hides
 * this settings object.
 */
using UnityEngine;

public class VehicleSettings : MonoBehaviour {

	SoundController soundController;

	VehicleCamera vehicleCamera;
	// Use this for initialization
	void Start () {
		soundController = FindObjectOfType<SoundController>();
		vehicleCamera = FindObjectOfType<VehicleCamera> ();
			
	}

	public void ControlSelection(string val){
		if (soundController != null) {
			soundController.ButtonSoundPlay ();
		}
		if (val == "tilt") {
			Constants.SetVehicleControl ("tilt");
		} else {
			Constants.SetVehicleControl ("buttons");
		}
		vehicleCamera = FindObjectOfType<VehicleCamera> ();
		if (vehicleCamera != null) {
		}
		this.gameObject.SetActive (false);
	}


}
