/*
 * Adjusts turnPlayer.SpeedRunAndWalk from the player's trigger contacts with Wall-tagged
 * colliders. The speed is held at 0.1 while touching, then restored on exit to 0.9 when walking or
 * 6 when running.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {


	void Start () {

	}

	void Update () {
	
	}

	void OnTriggerStay(Collider collisionInfo){ 

		if (collisionInfo.gameObject.tag == "Wall") {

			turnPlayer.SpeedRunAndWalk = 0.1f;
			Debug.Log ("Stay. Dont Move!");
		}
	}

	void OnTriggerEnter(Collider collision){ 


		if (collision.gameObject.tag == "Wall") { 

			turnPlayer.SpeedRunAndWalk = 0.1f;

		}

	}

	void OnTriggerExit(Collider collisionInfo ){ 

		if (collisionInfo.gameObject.tag == "Wall") {

			if (turnPlayer.StartWalk == true) { 

				turnPlayer.SpeedRunAndWalk = 0.9f;
			}

			if (turnPlayer.StartRun == true) { 

				turnPlayer.SpeedRunAndWalk = 6;
			}
		}

	}
}
