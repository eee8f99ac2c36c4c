/*
 * Runs one enemy through chase, wander, idle, attack and death states on a NavMeshAgent, driven by
 * its distance to the object tagged "Player" each Update. Contact with the player is tracked by
 * the collision callbacks through StopMoveing; while it is set, Update stops the agent, turns
 * toward the player and drains PlayerHealth.Health by 30 per second. OnTriggerEnter takes damage
 * by the hitting collider's tag, and at zero health sets EnemyDead, plays "hit_front", spawns
 * parented blood and adds to the kills and money kept in PlayerPrefs. After death the object is
 * destroyed once 10 seconds have passed. Random navmesh points from GetRandomLocation serve as
 * wander targets.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class NurseTwoManager : MonoBehaviour {
	public GameObject Player;
	/// <summary>
	/// Recomputed in Update; a value of 30 or less puts the enemy in chase mode.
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
	/// True while a collision with the player lasts; it switches Update into the attack branch.
	/// </summary>
	public bool StopMoveing;
	/// <summary>
	/// Drawn once from 0, 1 or 2, so the same syringe attack clip plays for this enemy's whole
	/// life.
	/// </summary>
	public int RandomeAnim1;
	
	/// <summary>
	/// Selects wandering (1) or idling (0) when the player is farther than 30; redrawn every 20
	/// seconds.
	/// </summary>
	public int WalkOrIdleRandom;
	public float ChangeAction;
	public float ChangeLocation;
	
	/// <summary>
	/// 150 health needs 30 hand, 15 knife, 10 axe, 8 Colt 1, 5 Colt 2 or 2 dynamite hits.
	/// </summary>
	private float Health = 150;
	/// <summary>
	/// Accumulates seconds after death and triggers Destroy at 10.
	/// </summary>
	private float DeadTime;
	// Use this for initialization
	void Start () {
		// The Player reference is used unchecked in every Update, so the scene needs an object
		// tagged "Player" at start.
		Player = GameObject.FindGameObjectWithTag ("Player");
		RandomeAnim1 = Random.Range (0, 3);
		WalkOrIdleRandom = Random.Range (0, 2);
	}
	
	// Update is called once per frame
	void Update () {
		CloseEachOther = Vector3.Distance (gameObject.transform.position, Player.transform.position);
		if (!EnemyDead) {
			if (!StopMoveing) {
				if (CloseEachOther <= 30) {
					if(!EnemyFollowSound.isPlaying)
					{
						EnemyFollowSound.Play();
					}
					EnemyAnimations.Play("run");
					EnemyNavMeshAgent.destination = Player.transform.position;
				} else {
					if(EnemyFollowSound.isPlaying)
					{
						EnemyFollowSound.Stop();
					}
					// Out-of-range timer; at 20 seconds it rerolls the wander or idle choice and
					// restarts from zero.
					ChangeAction += 1 * Time.deltaTime;
					if (ChangeAction >= 20) {
						WalkOrIdleRandom = Random.Range (0, 2);
						ChangeAction = 0;
					}
					if (WalkOrIdleRandom == 1) {
						// Picks a fresh navmesh destination every 5 seconds of wandering.
						ChangeLocation += 1 * Time.deltaTime;
						if (ChangeLocation >= 5) {
							EnemyNavMeshAgent.destination = GetRandomLocation ();
							EnemyAnimations.Play("run");
							ChangeLocation = 0;
						}
					}
					if (WalkOrIdleRandom == 0) {
						EnemyAnimations.Play("idle");
						// Making the destination the enemy's own position halts the agent.
						EnemyNavMeshAgent.destination = gameObject.transform.position;
					}
				}
			} else {
				
				EnemyNavMeshAgent.destination = gameObject.transform.position;
				// Slerps 5 × deltaTime of the way toward facing the player, so rotation speed
				// follows time rather than frame count.
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Player.transform.position - transform.position), 5*Time.deltaTime);
				if(RandomeAnim1 == 0)
				{
					EnemyAnimations.Play("attack_syringe_01");
				}
				if(RandomeAnim1 == 1)
				{
					EnemyAnimations.Play("attack_syringe_02");
				}
				if(RandomeAnim1 == 2)
				{
					EnemyAnimations.Play("attack_syringe_03");
				}
				// Contact costs the player 30 health per second, about 0.5 per frame at 60 fps.
				PlayerHealth.Health -= 30 * Time.deltaTime;
			}
		} else {
			EnemyFollowSound.Stop();
			EnemyNavMeshAgent.destination = gameObject.transform.position;
			// Keeps stopping the agent and counting while the death clip plays.
			DeadTime +=  1 * Time.deltaTime;
			if(DeadTime >= 10)
			{
				Destroy(Enemy);
			}
		}
		
		// Checked after the state branches so the pause wins over a Play started in the same
		// frame.
		if(Mobile.MobileActive)
		{
			EnemyFollowSound.Pause();
		}
	}
	
	Vector3 GetRandomLocation() {
		NavMeshTriangulation navMeshData = NavMesh.CalculateTriangulation();
		// Each triangle takes three indices; this is the index where the last triangle starts.
		int maxIndices = navMeshData.indices.Length - 3;
		
		// The int overload excludes its maximum: with 18 indices maxIndices is 15, the pick is 0
		// to 5, giving starts 0, 3 up to 15, and start + 2 stays inside the array.
		int firstVertexSelected = Random.Range(0, maxIndices / 3 + 1) * 3;
		
		// The first lerp picks a point on one edge, the second moves it toward the opposite
		// corner, keeping the result on the triangle.
		Vector3 point = Vector3.Lerp(navMeshData.vertices[navMeshData.indices[firstVertexSelected]], navMeshData.vertices[navMeshData.indices[firstVertexSelected + 1]], Random.value);
		
		point = Vector3.Lerp(point, navMeshData.vertices[navMeshData.indices[firstVertexSelected + 2]], Random.value);
		
		return point;
	}
	void OnCollisionEnter (Collision collisionInfo)
	{
		if(collisionInfo.gameObject.tag == "Player")
		{
			StopMoveing = true;
		}
	}
	void OnCollisionStay (Collision collisionInfo)
	{
		if(collisionInfo.gameObject.tag == "Player")
		{
			StopMoveing = true;
		}
	}
	/// <summary>
	/// Clearing the flag here returns the enemy to chasing or wandering once contact ends.
	/// </summary>
	void OnCollisionExit (Collision collisionInfo)
	{
		if(collisionInfo.gameObject.tag == "Player")
		{
			StopMoveing = false;
		}
	}
	
	void OnTriggerEnter(Collider collisionInfo)
	{
		// Melee tags count only while the player's attack flag is set; dynamite and gunshots are
		// checked outside this block.
		if(turnPlayer.Attack)
		{
			if(collisionInfo.gameObject.tag == "Hand" && !EnemyDead)
			{
				Health -= 5;
				// Each hit pushes the enemy one unit back along its local forward axis.
				gameObject.transform.Translate(0,0,-1);
				Debug.Log("Attack Zombie Hand");
				if(Health <= 0)
				{
					Health = 0;
					BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
					BloodParticleSystemFinder.transform.parent = gameObject.transform;
					// "hit_front" is the clip this enemy uses as its death animation.
					EnemyAnimations.Play("hit_front");
					PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
					// Random.Range(2,6) on ints grants between 2 and 5 money.
					PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2,6));
					// Once set, the !EnemyDead checks reject further hits, so the kill and reward
					// are recorded only once.
					EnemyDead = true;
				}
			}
			if(collisionInfo.gameObject.tag == "Knif" && !EnemyDead)
			{
				Health -= 10;
				gameObject.transform.Translate(0,0,-1);
				Debug.Log("Attack Zombie Knif");
				if(Health <= 0)
				{
					Health = 0;
					BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
					BloodParticleSystemFinder.transform.parent = gameObject.transform;
					EnemyAnimations.Play("hit_front");
					PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
					PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2,6));
					EnemyDead = true;
				}
			}
			if(collisionInfo.gameObject.tag == "Axe" && !EnemyDead)
			{
				Health -= 15;
				gameObject.transform.Translate(0,0,-1);
				Debug.Log("Attack Zombie Axe");
				if(Health <= 0)
				{
					Health = 0;
					BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
					BloodParticleSystemFinder.transform.parent = gameObject.transform;
					EnemyAnimations.Play("hit_front");
					PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
					PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2,6));
					EnemyDead = true;
				}
			}
		}
		if(collisionInfo.gameObject.tag == "Dynamite" && !EnemyDead)
		{
			Health -= 100;
			gameObject.transform.Translate(0,0,-1);
			Debug.Log("Attack Zombie Dynamite");
			if(Health <= 0)
			{
				Health = 0;
				BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
				BloodParticleSystemFinder.transform.parent = gameObject.transform;
				EnemyAnimations.Play("hit_front");
				PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
				PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2,6));
				EnemyDead = true;
			}
		}
		if(collisionInfo.gameObject.tag == "ShootColt1" && !EnemyDead)
		{
			Health -= 20;
			gameObject.transform.Translate(0,0,-1);
			Debug.Log("Attack Zombie Colt 1");
			if(Health <= 0)
			{
				Health = 0;
				BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
				BloodParticleSystemFinder.transform.parent = gameObject.transform;
				EnemyAnimations.Play("hit_front");
				PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
				PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2,6));
				EnemyDead = true;
			}
		}
		if(collisionInfo.gameObject.tag == "ShootColt2" && !EnemyDead)
		{
			Health -= 30;
			gameObject.transform.Translate(0,0,-1);
			Debug.Log("Attack Zombie Colt 2");
			if(Health <= 0)
			{
				Health = 0;
				BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
				BloodParticleSystemFinder.transform.parent = gameObject.transform;
				EnemyAnimations.Play("hit_front");
				PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
				PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2,6));
				EnemyDead = true;
			}
		}
	}
}
