/*
 * Keeps at most one footstep object active, chosen by the loaded scene's name and the shared
 * turnPlayer state. Each of the five scene names owns a walk and a run object. A walk object plays
 * while StartAction is set with a speed at or below 0.9, a run object at 4 or above, and between
 * those values neither plays. Activating one object deactivates the other nine, while a failed
 * check deactivates only that check's object. In a scene whose name matches none of the five,
 * Update changes nothing, so the objects stay as Start left them.
 */
using UnityEngine;

public class SoundCharacterManager : MonoBehaviour {

public GameObject WalkCity;
public GameObject RunCity;

public GameObject WalkHospital;
public GameObject RunHospital;

public GameObject WalkOntherTheWorld;
public GameObject RunOntherTheWorld;

public GameObject WalkPrison;
public GameObject RunPrison;

public GameObject WalkMetro;
public GameObject RunMetro;


	void Start () {

		// All ten start inactive, so nothing plays until the first matching Update turns one on.
		WalkCity.SetActive (false);
		RunCity.SetActive (false);

		WalkHospital.SetActive (false);
		RunHospital.SetActive (false);

		WalkOntherTheWorld.SetActive (false);
		RunOntherTheWorld.SetActive (false);

		WalkPrison.SetActive (false);
		RunPrison.SetActive (false);

		WalkMetro.SetActive (false);
		RunMetro.SetActive (false);



	}

	void Update () {

		// Scene names are compared exactly, including spacing and case. The five checks are
		// independent ifs, but at most one name can match.
		if (Application.loadedLevelName == "City") {

			// PlayerManager's wall speed of 0.1 still passes this walk check, so walking sounds
			// continue while the player is pressed against a wall.
			if (turnPlayer.StartAction == true && turnPlayer.SpeedRunAndWalk <= 0.9f ) {  
			
				WalkCity.SetActive (true);
				RunCity.SetActive (false);

				WalkHospital.SetActive (false);
				RunHospital.SetActive (false);

				WalkOntherTheWorld.SetActive (false);
				RunOntherTheWorld.SetActive (false);

				WalkPrison.SetActive (false);
				RunPrison.SetActive (false);

				WalkMetro.SetActive (false);
				RunMetro.SetActive (false);
			
			}else {

				// Clearing only the walk object in the failing case matters when moving from walk
				// to run: at speed 6 this line turns WalkCity off and the run block below turns
				// RunCity on, all within the same frame.
				WalkCity.SetActive (false);
			}

			// The run threshold of 4 is lower than the animation threshold of 6 in
			// PlayerControllerManager, so a speed of 5 plays the run sound with the walk
			// animation. A speed of 2 fails both checks and silences both City objects.
			if (turnPlayer.StartAction == true && turnPlayer.SpeedRunAndWalk >= 4 ) { 

		
				WalkCity.SetActive (false);
				RunCity.SetActive (true);

				WalkHospital.SetActive (false);
				RunHospital.SetActive (false);

				WalkOntherTheWorld.SetActive (false);
				RunOntherTheWorld.SetActive (false);

				WalkPrison.SetActive (false);
				RunPrison.SetActive (false);

				WalkMetro.SetActive (false);
				RunMetro.SetActive (false);

			}else {

				RunCity.SetActive (false);
			}


		}

		// Same pair of checks as City, acting on the Hospital objects.
		if (Application.loadedLevelName == "Hospital") { 

			if (turnPlayer.StartAction == true && turnPlayer.SpeedRunAndWalk <= 0.9f ) { 

				WalkCity.SetActive (false);
				RunCity.SetActive (false);

				WalkHospital.SetActive (true);
				RunHospital.SetActive (false);

				WalkOntherTheWorld.SetActive (false);
				RunOntherTheWorld.SetActive (false);

				WalkPrison.SetActive (false);
				RunPrison.SetActive (false);

				WalkMetro.SetActive (false);
				RunMetro.SetActive (false);

			}else { 

				WalkHospital.SetActive (false);
			}


			if (turnPlayer.StartAction == true && turnPlayer.SpeedRunAndWalk >= 4 ) { 


				WalkCity.SetActive (false);
				RunCity.SetActive (false);

				WalkHospital.SetActive (false);
				RunHospital.SetActive (true);

				WalkOntherTheWorld.SetActive (false);
				RunOntherTheWorld.SetActive (false);

				WalkPrison.SetActive (false);
				RunPrison.SetActive (false);

				WalkMetro.SetActive (false);
				RunMetro.SetActive (false);

			}else { 

				RunHospital.SetActive (false);
			}
		
		}


		// Same checks for the scene named "Onther The World", which must match that spelling
		// exactly.
		if (Application.loadedLevelName == "Onther The World") {

			if (turnPlayer.StartAction == true && turnPlayer.SpeedRunAndWalk <= 0.9f ) { 
			
				WalkCity.SetActive (false);
				RunCity.SetActive (false);

				WalkHospital.SetActive (false);
				RunHospital.SetActive (false);

				WalkOntherTheWorld.SetActive (true);
				RunOntherTheWorld.SetActive (false);

				WalkPrison.SetActive (false);
				RunPrison.SetActive (false);

				WalkMetro.SetActive (false);
				RunMetro.SetActive (false);

			}else {

				WalkOntherTheWorld.SetActive (false);
			}

			if (turnPlayer.StartAction == true && turnPlayer.SpeedRunAndWalk >= 4 ) {  


				WalkCity.SetActive (false);
				RunCity.SetActive (false);

				WalkHospital.SetActive (false);
				RunHospital.SetActive (false);

				WalkOntherTheWorld.SetActive (false);
				RunOntherTheWorld.SetActive (true);

				WalkPrison.SetActive (false);
				RunPrison.SetActive (false);

				WalkMetro.SetActive (false);
				RunMetro.SetActive (false);

			}else { 

				RunOntherTheWorld.SetActive (false);
			}


		}


		// Same checks for Prison.
		if (Application.loadedLevelName == "Prison") { 

			if (turnPlayer.StartAction == true && turnPlayer.SpeedRunAndWalk <= 0.9f ) { 


				WalkCity.SetActive (false);
				RunCity.SetActive (false);

				WalkHospital.SetActive (false);
				RunHospital.SetActive (false);

				WalkOntherTheWorld.SetActive (false);
				RunOntherTheWorld.SetActive (false);

				WalkPrison.SetActive (true);
				RunPrison.SetActive (false);

				WalkMetro.SetActive (false);
				RunMetro.SetActive (false);

			}else {

				WalkPrison.SetActive (false);

			}

			if (turnPlayer.StartAction == true && turnPlayer.SpeedRunAndWalk >= 4 ) { 

				WalkCity.SetActive (false);
				RunCity.SetActive (false);

				WalkHospital.SetActive (false);
				RunHospital.SetActive (false);

				WalkOntherTheWorld.SetActive (false);
				RunOntherTheWorld.SetActive (false);

				WalkPrison.SetActive (false);
				RunPrison.SetActive (true);

				WalkMetro.SetActive (false);
				RunMetro.SetActive (false);

			}else { 

				RunPrison.SetActive (false);
			}
		
		}

		// Same checks for Metro.
		if (Application.loadedLevelName == "Metro") { 

			if (turnPlayer.StartAction == true && turnPlayer.SpeedRunAndWalk <= 0.9f ) { 

				WalkCity.SetActive (false);
				RunCity.SetActive (false);

				WalkHospital.SetActive (false);
				RunHospital.SetActive (false);

				WalkOntherTheWorld.SetActive (false);
				RunOntherTheWorld.SetActive (false);

				WalkPrison.SetActive (false);
				RunPrison.SetActive (false);

				WalkMetro.SetActive (true);
				RunMetro.SetActive (false);

			}else { 

				WalkMetro.SetActive (false);
			}


			if (turnPlayer.StartAction == true && turnPlayer.SpeedRunAndWalk >= 4 ) { 

				WalkCity.SetActive (false);
				RunCity.SetActive (false);

				WalkHospital.SetActive (false);
				RunHospital.SetActive (false);

				WalkOntherTheWorld.SetActive (false);
				RunOntherTheWorld.SetActive (false);

				WalkPrison.SetActive (false);
				RunPrison.SetActive (false);

				WalkMetro.SetActive (false);
				RunMetro.SetActive (true);

			}else { 

				RunMetro.SetActive (false);
			}
			
		}

	}
}
