using UnityEngine;

public class CarMotor : MonoBehaviour {

	/// <summary>
	/// These static values are shared by every instance and readable from other scripts without a
	/// reference. Nothing here sets them.
	/// </summary>
	public static float SpeedOtherScript;
	public static float TurnSpeedOtherScript;
}
