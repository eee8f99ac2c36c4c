/*
 * Spins this object about its Y axis at 50 degrees per second.
 */
using UnityEngine;

public class RotationPlaceIcon : MonoBehaviour {

	void Update () {

		gameObject.transform.Rotate (0, 50 * Time.deltaTime, 0);
	}
}
