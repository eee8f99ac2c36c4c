/*
 * Keeps the player's health in a shared static field and drives two blood camera filters from low
 * health and enemy contact. It handles death once per scene load by counting it, charging money
 * and reloading the current scene.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	private bool PlayerDeath;
	public static float Health = 1000;
	public GameObject PlayerCamera;
	public Component BloodFilterDead;
	public Component BloodFilterHit;

	private GameObject YouAreDeadPanel;

	void Awake () {

		// This runs in Awake and before hiding the panel, because a tag search only finds active
		// objects; once deactivated, the panel could not be found this way.
		YouAreDeadPanel = GameObject.FindGameObjectWithTag ("You Are Dead"); 
		YouAreDeadPanel.SetActive (false);
	}


	void Start () {
	
		PlayerDeath = false; 
		// Health is static and outlives a scene reload, so it is reset here on each start.
		Health = 1000;
		BloodFilterDead = PlayerCamera.GetComponent<CameraFilterPack_Vision_Blood> ();
		BloodFilterHit = PlayerCamera.GetComponent<CameraFilterPack_AAA_Blood> ();

		BloodFilterDead.GetComponent<CameraFilterPack_Vision_Blood> ().enabled = false;
		BloodFilterHit.GetComponent<CameraFilterPack_AAA_Blood> ().enabled = false;
	}

	void Update () {
		
		if (Health <= 20) {

			BloodFilterDead.GetComponent<CameraFilterPack_Vision_Blood>().enabled = true;
		} 

		if (PlayerDeath == false) { 

			if (Health <= 0) {

				Health = 0;

				PlayerPrefs.SetInt("DeathSave", PlayerPrefs.GetInt("DeathSave") + 1); 

				YouAreDeadPanel.SetActive (true);
				Application.LoadLevel (Application.loadedLevelName);

				// The int overload of Random.Range excludes its upper bound, so 1 to 4 is
				// deducted. MoneyManager resets a negative balance to zero.
				PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") - Random.Range (1, 5));

				PlayerDeath = true;
			}

		}

			if (gameObject.transform.position.y > 500 || 
			    gameObject.transform.position.y < -300 ||
			    gameObject.transform.rotation.y >= 180 ||
			    gameObject.transform.rotation.y <= -180 ||
			    gameObject.transform.rotation.z >= 180 ||
			    gameObject.transform.rotation.z <= -180) {

			// The death check above already ran this frame, so this zero is acted on in the next
			// Update.
			Health = 0;
		}

	}


	void OnCollisionEnter(Collision collisionInfo){ 

		if (collisionInfo.gameObject.tag == "Enemy") {

			BloodFilterHit.GetComponent<CameraFilterPack_AAA_Blood> ().enabled = true;
		}

	}

	void OnCollisionStay(Collision collisionInfo){ 

		if (collisionInfo.gameObject.tag == "Enemy") {

			BloodFilterHit.GetComponent<CameraFilterPack_AAA_Blood> ().enabled = true;
		}

	}

	void OnCollisionExit(Collision collisionInfo){ 

		if (collisionInfo.gameObject.tag == "Enemy") {

			BloodFilterHit.GetComponent<CameraFilterPack_AAA_Blood> ().enabled = false;
		}

	}
}
