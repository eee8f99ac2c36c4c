/*
 * Runs one enemy on the nav mesh that chases, wanders, idles or attacks the Player-tagged object,
 * and removes it some time after it dies from weapon hits. Update picks one branch per frame from
 * EnemyDead, then StopMoveing, then the distance to the player. Player collisions turn StopMoveing
 * on and off, and OnTriggerEnter applies damage by the hitting collider's tag, rewarding the kill
 * once when Health reaches zero. GetRandomLocation feeds random nav-mesh destinations to the
 * wander branch. Player is found once in Start and then used every frame without a null check, so
 * a Player-tagged object must exist at start.
 */
using UnityEngine;
using UnityEngine.AI;

public class MechanicManager : MonoBehaviour {

	public GameObject Player = null;
	/// <summary>
	/// Distance to the player in world units, refreshed every Update; at 30 or less the enemy
	/// chases.
	/// </summary>
	public float CloseEachOther;
	public bool EnemyDead;
	public AudioSource EnemyFollowSound;
	public GameObject BloodParticleSystem;
	private GameObject BloodParticleSystemFinder;
	public GameObject Enemy;
	public NavMeshAgent EnemyNavMeshAgent;
	public Animation EnemyAnimations;
	/// <summary>
	/// Starts at 150, so Hand needs 30 hits, and two Dynamite hits suffice because the second takes
	/// 50 down to -50, which is clamped to 0.
	/// </summary>
	private float Health = 150;
	/// <summary>
	/// Set while the player's collider is touching this one, which sends Update into the attack
	/// branch.
	/// </summary>
	public bool StopMoveing;
	/// <summary>
	/// Rolled once in Start from 0 to 2 and never changed, so the enemy repeats one attack clip for
	/// life.
	/// </summary>
	public int RandomeAnim1;
	/// <summary>
	/// 1 means wander and 0 means idle; it is rerolled every 20 seconds while out of chase range.
	/// </summary>
	public int WalkOrIdleRandom;
	/// <summary>
	/// Seconds out of chase range since the last walk/idle roll; it resets to 0 at 20.
	/// </summary>
	public float ChangeAction;
	public float ChangeLocation;
	/// <summary>
	/// Counts seconds after death; at 10 the Enemy object is destroyed.
	/// </summary>
	private float DeadTime;

	// Use this for initialization
	void Start () {

		Player = GameObject.FindGameObjectWithTag ("Player");
		// Integer Random.Range never returns its upper bound, so the results are 0 to 2 and 0 to
		// 1.
		RandomeAnim1 = Random.Range (0, 3);
		WalkOrIdleRandom = Random.Range (0, 2);

	}

	// Update is called once per frame
	void Update () {

		CloseEachOther = Vector3.Distance (this.gameObject.transform.position, Player.transform.position);

		if (EnemyDead == false) {

			if (StopMoveing == false) {

				// Exactly 30 counts as in range, because this branch is tested before the else-if.
				if (CloseEachOther <= 30) {
					if (EnemyFollowSound.isPlaying == false) {
						EnemyFollowSound.Play ();
					} 
					EnemyAnimations.Play ("Run");
					EnemyNavMeshAgent.destination = Player.transform.position;
				} else if (CloseEachOther >= 30) {
					if (EnemyFollowSound.isPlaying == true) {
						EnemyFollowSound.Stop ();
					}
					// Accumulates deltaTime, so the 20-second reroll interval is real time and
					// does not depend on the frame rate.
					ChangeAction = ChangeAction + 1 * Time.deltaTime;
					if (ChangeAction >= 20) {
						WalkOrIdleRandom = Random.Range (0, 2);
						ChangeAction = 0;
					}
					if (WalkOrIdleRandom == 1) {
						ChangeLocation = ChangeLocation + 1 * Time.deltaTime;
						// Every 5 seconds of wandering, the agent is sent to a new random point on
						// the nav mesh.
						if (ChangeLocation >= 5) {
							EnemyNavMeshAgent.destination = GetRandomLocation ();
							EnemyAnimations.Play ("Run");
							ChangeLocation = 0;
						}
					}
					if (WalkOrIdleRandom == 0) {
						// Re-targeting the agent to its own position each frame keeps it standing
						// still while idle.
						EnemyAnimations.Play ("Idle");
						EnemyNavMeshAgent.destination = this.gameObject.transform.position;
					}
				}

			} else {
				
				// The agent holds position while the slerp turns the body toward the player at a
				// rate of 5*deltaTime per frame.
				EnemyNavMeshAgent.destination = this.gameObject.transform.position;
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (Player.transform.position - transform.position), 5 * Time.deltaTime);

				if (RandomeAnim1 == 0) {
					EnemyAnimations.Play ("Attack(1)");
				}
				if (RandomeAnim1 == 1) {
					EnemyAnimations.Play ("Attack(2)");
				} 
				if (RandomeAnim1 == 2) {
					EnemyAnimations.Play ("Attack(3)");
				}
				// Drains the shared player health at 13 per second of contact; for example, 4
				// seconds of contact removes 52.
				PlayerHealth.Health = PlayerHealth.Health - 13 * Time.deltaTime;

			}

		} else {
			EnemyFollowSound.Stop ();
			EnemyNavMeshAgent.destination = this.gameObject.transform.position;
			// Once EnemyDead is set, nothing in this class clears it, so the timer runs until the
			// object is destroyed.
			DeadTime = DeadTime + 1 * Time.deltaTime;
			if (DeadTime >= 10) {
				Destroy (Enemy);
			}
		}

		// Runs after the behaviour branches, so any sound started this frame is paused.
		if (Mobile.MobileActive == true) {
			EnemyFollowSound.Pause();
		}

	}

	/// <summary>
	/// Picks a random triangle from the nav mesh triangulation and returns a point blended from its
	/// three corners. At least one triangle must exist, because index 0 is read even when the index
	/// list is empty.
	/// </summary>
	Vector3 GetRandomLocation() {
		NavMeshTriangulation navMeshData = NavMesh.CalculateTriangulation();

		// Start index of the last triangle; for example, 6 indices give 3, Random.Range(0, 2)
		// yields 0 or 1, and multiplying by 3 gives 0 or 3.
		int maxIndices = navMeshData.indices.Length - 3;
		// pick the first indice of a random triangle in the nav mesh
		int firstVertexSelected = Random.Range(0, maxIndices / 3 + 1) * 3;
		// pick a random position inside that triangle
		Vector3 point = Vector3.Lerp(navMeshData.vertices[navMeshData.indices[firstVertexSelected]], navMeshData.vertices[navMeshData.indices[firstVertexSelected + 1]], Random.value);
		// The second blend toward the third corner keeps the point within the triangle, because
		// each Lerp with a value from 0 to 1 stays between its two inputs.
		point = Vector3.Lerp(point, navMeshData.vertices[navMeshData.indices[firstVertexSelected + 2]], Random.value);
		return point;
	}

	/// <summary>
	/// Both Enter and Stay raise the flag so it stays on for as long as contact lasts, and Exit
	/// lowers it.
	/// </summary>
	void OnCollisionEnter (Collision collisionInfo) {

		if (collisionInfo.gameObject.tag == "Player") {
			StopMoveing = true;
		}

	}

	void OnCollisionStay (Collision collisionInfo) {

		if (collisionInfo.gameObject.tag == "Player") {
			StopMoveing = true;
		}

	}

	void OnCollisionExit (Collision collisionInfo) {

		if (collisionInfo.gameObject.tag == "Player") {
			StopMoveing = false;
		}

	}

	/// <summary>
	/// Melee tags Hand (5), Knif (10) and Axe (15) deal damage only while turnPlayer.Attack is
	/// true, whereas Dynamite (100), ShootColt1 (20) and ShootColt2 (30) always do. Every branch
	/// also requires EnemyDead to be false, so the death block and its reward run at most once.
	/// </summary>
	void OnTriggerEnter ( Collider collisionInfo){

		if (turnPlayer.Attack == true) {
			
			if (collisionInfo.gameObject.tag == "Hand" && EnemyDead == false) {
				Health = Health - 5;
				// Pushes the enemy one unit backward along its own local z axis, because Translate
				// uses local space by default.
				this.gameObject.transform.Translate (0, 0, -1);
				Debug.Log ("Attack Zombie Hand");
				if (Health <= 0) {
					Health = 0;
					// The blood effect is spawned at the body's pose and parented to it, so it
					// moves with the body.
					BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
					BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
					EnemyAnimations.Play ("Dead");
					// Persisted counter; GetInt returns 0 for a missing key, so the first kill
					// saves 1.
					PlayerPrefs.SetInt ("KillingZombiesSave", (PlayerPrefs.GetInt ("KillingZombiesSave")) + 1);
					// Integer Random.Range(3, 5) adds 3 or 4 money.
					PlayerPrefs.SetFloat ("MoneySave", (PlayerPrefs.GetFloat ("MoneySave") + Random.Range (3, 5)));
					EnemyDead = true;
				}
			}
			if (collisionInfo.gameObject.tag == "Knif" && EnemyDead == false) {
				Health = Health - 10;
				this.gameObject.transform.Translate (0, 0, -1);
				Debug.Log ("Attack Zombie Knif");
				if (Health <= 0) {
					Health = 0;
					BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
					BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
					EnemyAnimations.Play ("Dead");
					PlayerPrefs.SetInt ("KillingZombiesSave", (PlayerPrefs.GetInt ("KillingZombiesSave")) + 1);
					PlayerPrefs.SetFloat ("MoneySave", (PlayerPrefs.GetFloat ("MoneySave") + Random.Range (3, 5)));
					EnemyDead = true;
				}
			}
			if (collisionInfo.gameObject.tag == "Axe" && EnemyDead == false) {
				Health = Health - 15;
				this.gameObject.transform.Translate (0, 0, -1);
				Debug.Log ("Attack Zombie Axe");
				if (Health <= 0) {
					Health = 0;
					BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
					BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
					EnemyAnimations.Play ("Dead");
					PlayerPrefs.SetInt ("KillingZombiesSave", (PlayerPrefs.GetInt ("KillingZombiesSave")) + 1);
					PlayerPrefs.SetFloat ("MoneySave", (PlayerPrefs.GetFloat ("MoneySave") + Random.Range (3, 5)));
					EnemyDead = true;
				}
			}
		} 

		// Outside the turnPlayer.Attack block, so explosives and gunshots hurt at any time.
		if (collisionInfo.gameObject.tag == "Dynamite" && EnemyDead == false) {
			Health = Health - 100;
			this.gameObject.transform.Translate (0, 0, -1);
			Debug.Log ("Attack Zombie Dynamite");
			if (Health <= 0) {
				Health = 0;
				BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
				BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
				EnemyAnimations.Play ("Dead");
				PlayerPrefs.SetInt ("KillingZombiesSave", (PlayerPrefs.GetInt ("KillingZombiesSave")) + 1);
				PlayerPrefs.SetFloat ("MoneySave", (PlayerPrefs.GetFloat ("MoneySave") + Random.Range (3, 5)));
				EnemyDead = true;
			}
		}

		if (collisionInfo.gameObject.tag == "ShootColt1" && EnemyDead == false) {
			Health = Health - 20;
			this.gameObject.transform.Translate (0, 0, -1);
			Debug.Log ("Attack Zombie Colt 1");
			if (Health <= 0) {
				Health = 0;
				BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
				BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
				EnemyAnimations.Play ("Dead");
				PlayerPrefs.SetInt ("KillingZombiesSave", (PlayerPrefs.GetInt ("KillingZombiesSave")) + 1);
				PlayerPrefs.SetFloat ("MoneySave", (PlayerPrefs.GetFloat ("MoneySave") + Random.Range (3, 5)));
				EnemyDead = true;
			}
		}

		if (collisionInfo.gameObject.tag == "ShootColt2" && EnemyDead == false) {
			Health = Health - 30;
			this.gameObject.transform.Translate (0, 0, -1);
			Debug.Log ("Attack Zombie Colt 2");
			if (Health <= 0) {
				Health = 0;
				BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
				BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
				EnemyAnimations.Play ("Dead");
				PlayerPrefs.SetInt ("KillingZombiesSave", (PlayerPrefs.GetInt ("KillingZombiesSave")) + 1);
				PlayerPrefs.SetFloat ("MoneySave", (PlayerPrefs.GetFloat ("MoneySave") + Random.Range (3, 5)));
				EnemyDead = true;
			}
		}
	}

}
