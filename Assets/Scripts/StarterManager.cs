/*
 * Shows a logo, then a headphones notice after 3 seconds. From 5 seconds on it loads Story when
 * SavedFirstRun is 0 or below, or Menu otherwise.
 */
using UnityEngine;

public class StarterManager : MonoBehaviour {

	private int firstRun;
	public GameObject Logo;
	public GameObject Headphones;
	public GameObject Loading;

	private float Number;

	void Start () {

		// Number advances by scaled deltaTime, so a zero time scale left from another scene would
		// stall the timer.
		Time.timeScale = 1; 
	
		firstRun = PlayerPrefs.GetInt ("SavedFirstRun"); 

		Logo.SetActive (true);
		Headphones.SetActive (false);

	}

	void Update () {

		// A Reset value of Start zeroes the saved progress keys once, then becomes Stop.
		if (PlayerPrefs.GetString ("Reset") == "Start") {
		
			PlayerPrefs.SetInt ("LevelSave", 0);

			PlayerPrefs.SetFloat ("MoneySave", 0);

			PlayerPrefs.SetInt ("KillingZombiesSave", 0);

			PlayerPrefs.SetInt ("DeathSave", 0);

			PlayerPrefs.SetFloat ("TimePlaySave", 0);

			PlayerPrefs.SetString ("Reset", "Stop");
		}

		Number += 1 * Time.deltaTime; 

		if (Number >= 3) {

			Logo.SetActive (false);
			Headphones.SetActive (true);
		}


		if (Number >= 5) { 

			if (firstRun <= 0) {

				Loading.SetActive (true);

				Application.LoadLevel ("Story");
			}


			if (firstRun >= 1) {

				Loading.SetActive (true);

				Application.LoadLevel ("Menu");
			} 
		}
		
	}
}
