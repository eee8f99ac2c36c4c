using UnityEngine;

/// <summary>
/// Static, so every zombie manager reads the same MobileActive flag.
/// </summary>
public class Mobile : MonoBehaviour {

	public static bool MobileActive;
	public static bool LeftAndRightMoveChange;
	public static float SaveDrivingControls;
}
