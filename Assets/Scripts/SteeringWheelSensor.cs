/*
 * Turns this UI element to the slider value in degrees. While CarMotor.SpeedOtherScript exceeds
 * 0.5 in either direction, it yaws the Car-tagged object by CarMotor.TurnSpeedOtherScript once the
 * slider passes ±20; a positive slider gives a negative turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteeringWheelSensor : MonoBehaviour {

	public Slider SliderSensor;

	void Start () {
	
	}

	void Update () {

		gameObject.GetComponent<RectTransform> ().localRotation = Quaternion.Euler(0, 0, SliderSensor.value);

		if (CarMotor.SpeedOtherScript > 0.5f || CarMotor.SpeedOtherScript < -0.5f) { 

			if (SliderSensor.value > 20) {

				GameObject.FindGameObjectWithTag ("Car").GetComponent<Transform> ().Rotate (0, -CarMotor.TurnSpeedOtherScript, 0);
			} 

			if (SliderSensor.value < -20) {

				GameObject.FindGameObjectWithTag ("Car").GetComponent<Transform> ().Rotate (0, +CarMotor.TurnSpeedOtherScript, 0);
			} 
		}
		
	}
}
