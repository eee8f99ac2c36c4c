/*
 * Treats this UI element's anchored position as a joystick and applies it each frame to the
 * Player-tagged object, which is looked up again every frame. Horizontal offset turns the player
 * unless Mobile.LeftAndRightMoveChange is set. With that flag set, upward offset moves the player
 * forward and sets the turnPlayer flags, and downward or zero offset clears them.
 */
using UnityEngine;

public class RotationJoystick : MonoBehaviour {

	public GameObject Player;
	public Camera PlayerCamera;

	void Start () {
	
	}

	void Update () {

		Player = GameObject.FindGameObjectWithTag ("Player");

		// The two x ranges overlap: at x = 0 both rotations run and cancel, so a net turn needs x
		// at or beyond ±30.
		if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 30) {
			
			if (Mobile.LeftAndRightMoveChange == false) {
			
				Player.transform.Rotate(0, -turnPlayer.SpeedTurnPlayer, 0);
			}
			turnPlayer.StartJumpWithMove = false;
		}

		if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x > -30) {

			if (Mobile.LeftAndRightMoveChange == false) {
		
				Player.transform.Rotate(0, turnPlayer.SpeedTurnPlayer, 0);
			}
			turnPlayer.StartJumpWithMove = false;
		}


		if (gameObject.GetComponent<RectTransform> ().anchoredPosition.y > 20 && Mobile.LeftAndRightMoveChange == true) {

			Player.transform.Translate (0, 0, turnPlayer.SpeedRunAndWalk * Time.deltaTime);
			PlayerCamera.nearClipPlane = 0.3f;

				turnPlayer.StartAction = true;
				turnPlayer.StartJumpWithMove = true;
		} 

		if (gameObject.GetComponent<RectTransform> ().anchoredPosition.y < -20 && Mobile.LeftAndRightMoveChange == true) {

			turnPlayer.StartAction = false;

			turnPlayer.StartJumpWithMove = false;
		}


		if (gameObject.GetComponent<RectTransform> ().anchoredPosition.y == 0 && Mobile.LeftAndRightMoveChange == true) {

			turnPlayer.StartAction = false;

			turnPlayer.StartJumpWithMove = false;
		}
	}
}
