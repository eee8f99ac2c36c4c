/*
 * Drives one enemy through chase, wander, attack and death states each frame. A NavMeshAgent moves
 * it, and a legacy Animation component plays clips picked by random rolls made once in Start.
 * Update branches on the distance to the Player-tagged object and on StopMoveing, which the
 * collision callbacks keep true while the enemy touches the player. OnTriggerEnter lowers Health
 * on weapon hits and sets EnemyDead, which switches Update into its death countdown. Kills and
 * money are added to PlayerPrefs, and contact drains the static PlayerHealth.Health.
 */
using UnityEngine;
using UnityEngine.AI;

public class NightmareFiveManager : MonoBehaviour
{
	public GameObject Player;
	
	/// <summary>
	/// Distance in world units to the player, recomputed at the start of every Update; 30 or less
	/// selects the chase branch.
	/// </summary>
	public float CloseEachOther;
	
	/// <summary>
	/// Set once Health reaches zero; after that Update only holds position and counts DeadTime, and
	/// every hit branch in OnTriggerEnter is skipped.
	/// </summary>
	public bool EnemyDead;
	
	public AudioSource EnemyFollowSound;
	
	public GameObject BloodParticleSystem;
	
	/// <summary>
	/// Holds the blood effect spawned on the killing hit so it can be parented to this enemy.
	/// </summary>
	private GameObject BloodParticleSystemFinder;
	
	/// <summary>
	/// Destroyed ten seconds after death; it is not assigned in this code and is referenced
	/// separately from this component's own object.
	/// </summary>
	public GameObject Enemy;
	
	public NavMeshAgent EnemyNavMeshAgent;
	
	public Animation EnemyAnimations;
	
	/// <summary>
	/// True while a collision with the player is in progress; it switches Update from moving to
	/// attacking in place.
	/// </summary>
	public bool StopMoveing;
	
	/// <summary>
	/// Each roll is set only in Start and fixed for the enemy's life: RandomeAnim1 picks run or
	/// walk style, RandomeAnim2 the idle clip, RandomeAnim3 the attack clip and RandomeAnim4 the
	/// death clip.
	/// </summary>
	public int RandomeAnim1;

	public int RandomeAnim2;

	public int RandomeAnim3;

	public int RandomeAnim4;

	/// <summary>
	/// 1 makes the enemy wander to random points while the player is out of range, 0 makes it stand
	/// idle; rerolled every 20 seconds.
	/// </summary>
	public int WalkOrIdleRandom;
	
	public float ChangeAction;
	
	/// <summary>
	/// Seconds since the last random destination; it only advances while wandering and keeps its
	/// value while idle.
	/// </summary>
	public float ChangeLocation;
	
	/// <summary>
	/// Damage per hit: hand 5, knife tag 10, axe 15, Colt1 20, Colt2 30, dynamite 100. Example:
	/// four Colt2 hits leave 10, and the fifth drops it to -20, which is clamped to 0.
	/// </summary>
	private float Health = 130f;
	
	/// <summary>
	/// Seconds since death; at 10 the Enemy object is destroyed.
	/// </summary>
	private float DeadTime;
	
	// Use this for initialization
	void Start ()
	{
		// Looked up only once; Update reads its transform every frame with no null check, so a
		// scene without a Player-tagged object throws there.
		Player = GameObject.FindGameObjectWithTag ("Player");
		
		// The int overload of Random.Range excludes its upper bound, so each of these rolls is 0
		// or 1.
		RandomeAnim1 = Random.Range (0, 2);
		
		RandomeAnim2 = Random.Range (0, 2);
		
		RandomeAnim3 = Random.Range (0, 2);

		RandomeAnim4 = Random.Range (0, 2);

		WalkOrIdleRandom = Random.Range (0, 2);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		CloseEachOther = Vector3.Distance (this.gameObject.transform.position, Player.transform.position);
		
		if (EnemyDead == false) {
			
			if (StopMoveing == false) {
				
				// Chase: the destination is reset to the player's position every frame, so the
				// agent follows a moving target.
				if (CloseEachOther <= 30f) {
					
					// Starts the sound only when it is not already playing, so the clip is not
					// restarted every frame.
					if (EnemyFollowSound.isPlaying == false) {
						
						EnemyFollowSound.Play ();
					}
					
					// Run style moves at 4 and walk style at 2.5; the clip and speed are applied
					// again on every chasing frame.
					if (RandomeAnim1 == 0) {
						
						EnemyAnimations.Play ("thc5_armature_O|run");

						EnemyNavMeshAgent.speed = 4f;
					}
					
					if (RandomeAnim1 == 1) {
						
						EnemyAnimations.Play ("thc5_armature_O|walk");

						EnemyNavMeshAgent.speed = 2.5f;
					}
					

					EnemyNavMeshAgent.destination = Player.transform.position;
					
				} else {
					
					
					// Out of range: silence the chase sound and fall into the wander-or-idle
					// cycle.
					if (EnemyFollowSound.isPlaying == true) {
						
						EnemyFollowSound.Stop ();
					}
					
					
					// Adding Time.deltaTime counts real seconds regardless of frame rate; at 20
					// seconds the walk-or-idle choice is rerolled.
					ChangeAction += 1F * Time.deltaTime;
					
					if (ChangeAction >= 20f) {
						
						WalkOrIdleRandom = Random.Range (0, 2);
						
						ChangeAction = 0f;
					}
					
					if (WalkOrIdleRandom == 1) {
						
						ChangeLocation += 1F * Time.deltaTime;
						
						// Every 5 seconds of wandering, a new random point on the NavMesh becomes
						// the destination.
						if (ChangeLocation >= 5f) {
							
							EnemyNavMeshAgent.destination = GetRandomLocation ();
							
							if (RandomeAnim1 == 0) {
								
								EnemyAnimations.Play ("thc5_armature_O|run");

								EnemyNavMeshAgent.speed = 4f;
							}
							
							if (RandomeAnim1 == 1) {
								
								EnemyAnimations.Play ("thc5_armature_O|walk");

								EnemyNavMeshAgent.speed = 2.5f;
							}
							
							ChangeLocation = 0f;
						}
						
					}
					
					if (WalkOrIdleRandom == 0) {
						
						if (RandomeAnim2 == 0) {
							
							EnemyAnimations.Play ("thc5_armature_O|idle");
						}
						
						if (RandomeAnim2 == 1) {
							
							EnemyAnimations.Play ("thc5_armature_O|idle_battle");
						}
						
						// Targeting the current position halts the agent where it stands.
						EnemyNavMeshAgent.destination = this.gameObject.transform.position;
					}
				}
				
			} else {
				
				EnemyNavMeshAgent.destination = this.gameObject.transform.position;
				
				// Slerp by 5 * deltaTime closes a fraction of the remaining angle each frame, so
				// the turn eases out; at 60 fps about 8% of the gap closes per frame.
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (Player.transform.position - transform.position), 5f * Time.deltaTime);
				
if (RandomeAnim3 == 0) {
					
					EnemyAnimations.Play ("thc5_armature_O|attack1");
				}
				
				if (RandomeAnim3 == 1) {
					
					EnemyAnimations.Play ("thc5_armature_O|attack2");
				}
				
				if (RandomeAnim3 == 2) {
					
					EnemyAnimations.Play ("thc5_armature_O|attack3");
				}
				
				// Drains the shared player health at 30 per second during contact; at 60 fps that
				// is 0.5 per frame.
				PlayerHealth.Health -= 30F * Time.deltaTime;
			}
			
		} else {
			
			// Dead: the agent is held in place every frame until the body is removed.
			EnemyFollowSound.Stop ();
			
			EnemyNavMeshAgent.destination = this.gameObject.transform.position;
			
			DeadTime += 1f * Time.deltaTime;
			
			if (DeadTime >= 10f) {
				
				Destroy (Enemy);
			}
		}
		
		// Checked after all state branches, so while the flag is set the follow sound is paused
		// every frame.
		if (Mobile.MobileActive == true) {
			
			EnemyFollowSound.Pause ();
		}
	}
	
	/// <summary>
	/// Picks a point in a random triangle of the baked NavMesh. indices holds three entries per
	/// triangle, so for T triangles maxIndices / 3 + 1 equals T; the roll runs 0..T-1, and
	/// multiplying by 3 gives that triangle's first index. Example: 12 indices give maxIndices 9, a
	/// roll of 0..3 and a start of 0, 3, 6 or 9, so the last index read is 11. With no triangles,
	/// index 0 is read from an empty array and throws.
	/// </summary>
	Vector3 GetRandomLocation ()
	{
		NavMeshTriangulation navMeshData =
			NavMesh.CalculateTriangulation ();
		
		int maxIndices = navMeshData.indices.Length - 3;
		
		int firstVertexSelected;
		
		Vector3 point;
		
		firstVertexSelected = Random.Range (0, maxIndices / 3 + 1) * 3;
		
		// Lerps along edge a-b, then from that point toward c, each by a random weight in [0,1].
		// Both steps are convex combinations, so the result lies inside the triangle.
		point = Vector3.Lerp (navMeshData.vertices [navMeshData.indices [firstVertexSelected]], navMeshData.vertices [navMeshData.indices [firstVertexSelected + 1]], Random.value);
		
		point = Vector3.Lerp (point, navMeshData.vertices [navMeshData.indices [firstVertexSelected + 2]], Random.value);

		return point;
	}
	
	/// <summary>
	/// Enter and Stay both set the flag, so it stays true for every physics step of contact; Exit
	/// clears it so Update returns to chasing or wandering.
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
	/// Weapon hits arrive as triggers. Hand, knife and axe count only while turnPlayer.Attack is
	/// set; dynamite and both shot tags always count. Each branch checks EnemyDead, so hits after
	/// death do nothing, and only one tag can match per call.
	/// </summary>
	void OnTriggerEnter (Collider collisionInfo)
	{
		
		if(turnPlayer.Attack == true){
			
			if (collisionInfo.gameObject.tag == "Hand" && EnemyDead == false) {
				
				Health -= 5f;

				// Translate defaults to local space, so this knocks the enemy 1 unit back along
				// its own forward axis.
				this.gameObject.transform.Translate (0f, 0f, -1f);

				Debug.Log ("Attack Zombie Hand");
				
				// On the killing hit Health is clamped to 0, and the blood effect is parented so
				// it follows the body. A death clip plays, and the save data is updated once.
				if (Health <= 0f) {
					
					Health = 0f;
					
					BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
					
					BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
					
if (RandomeAnim4 == 0) {
						
						EnemyAnimations.Play ("thc5_armature_O|death1");
					}
					
					if (RandomeAnim4 == 1) {
						
						EnemyAnimations.Play ("thc5_armature_O|death_fall");
					}
					
					// PlayerPrefs.GetInt returns 0 for a missing key, so the first kill stores 1.
					PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
					
					// The int overload of Random.Range excludes 8, so each kill adds 4 to 7 money.
					PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
					
					// Set after the rewards; Update sees it on its next run and starts the death
					// countdown.
					EnemyDead = true;
				}
			}
			
			
			if (collisionInfo.gameObject.tag == "Knif" && EnemyDead == false) {
				
				Health -= 10f;
				
				this.gameObject.transform.Translate (0f, 0f, -1f);
				
				Debug.Log ("Attack Zombie Knif");
				
				if (Health <= 0f) {
					
					Health = 0f;
					
					BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
					
					BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
					
if (RandomeAnim4 == 0) {
						
						EnemyAnimations.Play ("thc5_armature_O|death1");
					}
					
					if (RandomeAnim4 == 1) {
						
						EnemyAnimations.Play ("thc5_armature_O|death_fall");
					}
					
					PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
					
					PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
					
					EnemyDead = true;
				}
			}
			
			
			if (collisionInfo.gameObject.tag == "Axe" && EnemyDead == false) {
				
				Health -= 15f;
				
				this.gameObject.transform.Translate (0f, 0f, -1f);
				
				Debug.Log ("Attack Zombie Axe");
				
				if (Health <= 0f) {
					
					Health = 0f;
					
					BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
					
					BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
					
if (RandomeAnim4 == 0) {
						
						EnemyAnimations.Play ("thc5_armature_O|death1");
					}
					
					if (RandomeAnim4 == 1) {
						
						EnemyAnimations.Play ("thc5_armature_O|death_fall");
					}
					
					PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
					
					PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
					
					EnemyDead = true;
				}
			}
			
		}
		
		// Counted even when turnPlayer.Attack is false; 100 damage leaves 30 of the starting 130,
		// so a second blast kills.
		if (collisionInfo.gameObject.tag == "Dynamite" && EnemyDead == false) {
			
			Health -= 100f;
			
			this.gameObject.transform.Translate (0f, 0f, -1f);
			
			Debug.Log ("Attack Zombie Dynamite");
			
			if (Health <= 0f) {
				
				Health = 0f;
				
				BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
				
				BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
				
if (RandomeAnim4 == 0) {
					
					EnemyAnimations.Play ("thc5_armature_O|death1");
				}
				
				if (RandomeAnim4 == 1) {
					
					EnemyAnimations.Play ("thc5_armature_O|death_fall");
				}
				
				PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
				
				PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
				
				EnemyDead = true;
			}
		}
		
		
		// Shot tags also bypass the Attack check; at 20 per hit, seven Colt1 hits are needed from
		// 130.
		if (collisionInfo.gameObject.tag == "ShootColt1" && EnemyDead == false) {
			
			Health -= 20f;
			
			this.gameObject.transform.Translate (0f, 0f, -1f);
			
			Debug.Log ("Attack Zombie Colt 1");
			
			if (Health <= 0f) {
				
				Health = 0f;
				
				BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
				
				BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
				
				if (RandomeAnim4 == 0) {
					
					EnemyAnimations.Play ("thc5_armature_O|death1");
				}
				
				if (RandomeAnim4 == 1) {
					
					EnemyAnimations.Play ("thc5_armature_O|death_fall");
				}
				
				PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
				
				PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
				
				EnemyDead = true;
			}
		}
		
		if (collisionInfo.gameObject.tag == "ShootColt2" && EnemyDead == false) {
			
			Health -= 30f;
			
			this.gameObject.transform.Translate (0f, 0f, -1f);
			
			Debug.Log ("Attack Zombie Colt 2");
			
			if (Health <= 0f) {
				
				Health = 0f;
				
				BloodParticleSystemFinder = Instantiate (BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
				
				BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
				
if (RandomeAnim4 == 0) {
					
					EnemyAnimations.Play ("thc5_armature_O|death1");
				}
				
				if (RandomeAnim4 == 1) {
					
					EnemyAnimations.Play ("thc5_armature_O|death_fall");
				}
				
				PlayerPrefs.SetInt ("KillingZombiesSave", PlayerPrefs.GetInt ("KillingZombiesSave") + 1);
				
				PlayerPrefs.SetFloat ("MoneySave", PlayerPrefs.GetFloat ("MoneySave") + Random.Range (4, 8));
				
				EnemyDead = true;
			}
		}
	}
}
