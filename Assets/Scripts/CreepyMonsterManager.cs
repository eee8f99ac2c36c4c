/*
 * Drives one enemy. Each frame it measures its distance to the object tagged "Player". While
 * alive, it chases within 30 units, wanders or idles farther out, or stands and attacks while the
 * collision callbacks keep StopMoveing set. OnTriggerEnter subtracts health according to the
 * hitting object's tag. The hit that reaches zero spawns a parented blood effect, adds to the
 * saved kill count and money, and sets EnemyDead. Update then takes the dead branch, which holds
 * the agent still and destroys Enemy after 10 seconds.
 */
using UnityEngine;

public class CreepyMonsterManager : MonoBehaviour
{
	public GameObject Player;
	public float CloseEachOther;
	public bool EnemyDead;

	public AudioSource EnemyFollowSound;

	public GameObject BloodParticleSystem;
	GameObject BloodParticleSystemFinder;
	public GameObject Enemy;

	public UnityEngine.AI.NavMeshAgent EnemyNavMeshAgent;
	public Animation EnemyAnimations;

	public bool StopMoveing;

	/// <summary>
	/// Set once in Start to 0 or 1, since the int Range excludes 2, and fixes which attack clip
	/// this enemy uses for its whole life.
	/// </summary>
	public int RandomeAnim;
	/// <summary>
	/// 1 wanders to random NavMesh points and 0 idles in place; it is re-rolled every 20 seconds
	/// while the player is beyond 30 units.
	/// </summary>
	public int WalkOrIdleRandom;

	public float ChangeAction;
	public float ChangeLocation;

	/// <summary>
	/// Ten ShootColt1 hits (20 each) kill from full health; seven ShootColt2 hits (30 each) end at
	/// -10, which is clamped to 0.
	/// </summary>
	float Health = 200;

	float DeadTime;
	
	void Start ()
	{
		Player = GameObject.FindGameObjectWithTag ("Player");
		RandomeAnim = Random.Range (0, 2);
		WalkOrIdleRandom = Random.Range (0, 2);
	}
	
	
	void Update ()
	{
		CloseEachOther = Vector3.Distance (this.gameObject.transform.position, Player.transform.position);

		if (EnemyDead == false) {

			if (StopMoveing == false) {
			
				if (CloseEachOther <= 30) {
					
					if (EnemyFollowSound.isPlaying == false)
						EnemyFollowSound.Play ();
				
					EnemyAnimations.Play ("sleeper_WALK");

					EnemyNavMeshAgent.destination = Player.transform.position;
				
				} else {
					
					if (EnemyFollowSound.isPlaying == true)
						EnemyFollowSound.Stop ();
				
					// This timer counts only in this far branch, so time spent chasing or
					// attacking does not bring the re-roll closer.
					ChangeAction += 1 * Time.deltaTime;
					
					if (ChangeAction >= 20) {
						WalkOrIdleRandom = Random.Range (0, 2);
						ChangeAction = 0;
					}
					
					if (WalkOrIdleRandom == 1) {
						ChangeLocation += 1 * Time.deltaTime;
						
						// Each random destination is kept for 5 seconds before a new one is drawn.
						if (ChangeLocation >= 5) {
													
							EnemyNavMeshAgent.destination = GetRandomLocation ();
							EnemyAnimations.Play ("sleeper_WALK");
					
							ChangeLocation = 0;
						}
					}
					
					if (WalkOrIdleRandom == 0) {
						EnemyAnimations.Play ("sleeper_IDLE");
						// Targeting its own position stops the agent without disabling it.
						EnemyNavMeshAgent.destination = this.gameObject.transform.position;
					}
					
				}
			
			} else {
			
				EnemyNavMeshAgent.destination = this.gameObject.transform.position;
				
				// With t = 5 * deltaTime it turns a fraction of the remaining angle each frame,
				// about 8% at 60 fps, easing toward the player.
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (Player.transform.position - transform.position), 5 * Time.deltaTime);
				
				if (RandomeAnim == 0)
					EnemyAnimations.Play ("sleeper_ATTACK1");
				
				if (RandomeAnim == 1)
					EnemyAnimations.Play ("sleeper_ATTACK2");
			
				// Because the drain is scaled by deltaTime, contact takes 10 player health per
				// second at any frame rate.
				PlayerHealth.Health -= 10 * Time.deltaTime;
				
			}
		
		} else {
			
			EnemyFollowSound.Stop ();
			EnemyNavMeshAgent.destination = this.gameObject.transform.position;
			
			DeadTime += 1 * Time.deltaTime;
			
			if (DeadTime >= 10)
				Destroy (Enemy);
			
		}
		
		// This runs after every branch, so sound started this frame is paused while
		// Mobile.MobileActive is true.
		if (Mobile.MobileActive == true)
			EnemyFollowSound.Pause ();
	}
	
	
	
	/// <summary>
	/// Picks a whole triangle from the NavMesh triangulation and returns a point inside it: a
	/// random lerp along one edge, then a random lerp from there toward the third vertex. With 12
	/// indices (4 triangles), maxIndices is 9, Range(0, 4) yields 0 to 3, and the start index is 0,
	/// 3, 6 or 9, so +2 never passes 11. With no triangles the index lookup is out of range.
	/// </summary>
	Vector3 GetRandomLocation ()
	{
		var navMeshData = UnityEngine.AI.NavMesh.CalculateTriangulation ();
		
		var maxIndices = navMeshData.indices.Length - 3;
		
		int firstVertexSelected = Random.Range (0, maxIndices / 3 + 1) * 3;
		
		Vector3 point = Vector3.Lerp (navMeshData.vertices [navMeshData.indices [firstVertexSelected]], navMeshData.vertices [navMeshData.indices [firstVertexSelected + 1]], Random.value);
		
		point = Vector3.Lerp (point, navMeshData.vertices [navMeshData.indices [firstVertexSelected + 2]], Random.value);
		
		return point;
	}

	/// <summary>
	/// Sets the flag that Update reads to switch to attacking; Stay keeps it set each physics step
	/// and Exit clears it.
	/// </summary>
	void OnCollisionEnter (Collision collisionInfo)
	{
		if (collisionInfo.gameObject.tag == "Player") {
			StopMoveing = true;
		}
	}
	
	void OnCollisionStay (Collision collisionInfo)
	{
		if (collisionInfo.gameObject.tag == "Player") {
			StopMoveing = true;
		}
	}
	
	void OnCollisionExit (Collision collisionInfo)
	{
		if (collisionInfo.gameObject.tag == "Player") {
			StopMoveing = false;
		}
	}
	
	/// <summary>
	/// Each branch checks EnemyDead, so rewards are granted once and later hits do nothing. Hand,
	/// Knif and Axe count only while turnPlayer.Attack is true; the other tags apply regardless.
	/// </summary>
	void OnTriggerEnter (Collider collisionInfo)
	{
		if (turnPlayer.Attack == true) {
			if (collisionInfo.gameObject.tag == "Hand" && EnemyDead == false) {
				Health -= 5;
				
				// Moves the enemy one unit back along its own forward axis.
				this.gameObject.transform.Translate (0, 0, -1);
				
				Debug.Log ("Attack Zombie Hand");
				
				if (Health <= 0) {
					Health = 0;
					
					BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
					
					BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
					
					PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
					
					// The int overload of Random.Range excludes 8, so 4 to 7 money is added.
					PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
					
					EnemyDead = true;
				
				}
			
			}
			
			if (collisionInfo.gameObject.tag == "Knif" && EnemyDead == false) {
				Health -= 10;
				
				this.gameObject.transform.Translate (0, 0, -1);
				
				Debug.Log ("Attack Zombie Knif");
				
				if (Health <= 0) {
					Health = 0;
					BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
					
					BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
					
					PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
					
					PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
					
					EnemyDead = true;
				
				}
			
			}
			
			// Axe deals 15 damage; the 14th hit takes health from 5 to -10 before the clamp.
			if (collisionInfo.gameObject.tag == "Axe" && EnemyDead == false) {
				Health -= 15;
				
				this.gameObject.transform.Translate (0, 0, -1);
				
				Debug.Log ("Attack Zombie Axe");
				
				if (Health <= 0) {
					Health = 0;
					BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
					
					BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
					
					PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
					
					PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
					
					EnemyDead = true;
				
				}
			
			}
		
		}
		
		if (collisionInfo.gameObject.tag == "Dynamite" && EnemyDead == false) {
			Health -= 100;
			
			this.gameObject.transform.Translate (0, 0, -1);
			
			Debug.Log ("Attack Zombie Dynamite");
			
			if (Health <= 0) {
				Health = 0;
				BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
				
				BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
				
				PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
				
				PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
				
				EnemyDead = true;
			
			}
		
		}
		
		if (collisionInfo.gameObject.tag == "ShootColt1" && EnemyDead == false) {
			Health -= 20;
			
			this.gameObject.transform.Translate (0, 0, -1);
			
			Debug.Log ("Attack Zombie Colt 1");
			
			if (Health <= 0) {
				Health = 0;
				BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
				
				BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
				
				PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
				
				PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
				
				EnemyDead = true;
			
			}
		
		}
		
		if (collisionInfo.gameObject.tag == "ShootColt2" && EnemyDead == false) {
			Health -= 30;
			
			this.gameObject.transform.Translate (0, 0, -1);
			
			Debug.Log ("Attack Zombie Colt 2");
			
			if (Health <= 0) {
				Health = 0;
				BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
				
				BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
				
				PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
				
				PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
				
				EnemyDead = true;
			
			}
		
		}
	}
}
