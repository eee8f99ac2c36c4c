/*
 * Controls one enemy that chases the player by NavMeshAgent within 30 units, wanders or idles when
 * farther, attacks while touching the player and loses health to tagged weapon triggers. Update
 * branches on EnemyDead, then on StopMoveing, which the collision callbacks keep true during
 * contact with the player. Contact drains the shared PlayerHealth.Health at 15 per second. A
 * killing hit spawns blood as a child, adds a kill and 5 to 8 money in PlayerPrefs, and marks the
 * enemy dead. Enemy is destroyed ten seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class ZourlasManager : MonoBehaviour {
    public  GameObject  Player;
    public  float       CloseEachOther;
    public  bool        EnemyDead;
    public AudioSource EnemyFollowSound;
    public GameObject BloodParticleSystem;
    private GameObject BloodParticleSystemFinder;
    public GameObject   Enemy;
    /// <summary>
    /// Starts at 250: axe hits of 15 need 17 hits, Colt 2 hits of 30 need nine (eight leave 10),
    /// and dynamite needs three.
    /// </summary>
    private float       Health =        250;			//250
    public NavMeshAgent EnemyNavMeshAgent;
    public Animation    EnemyAnimations;
    public bool         StopMoveing;
    /// <summary>
    /// Rolled once in Start as 0 or 1, fixing whether Attack or blindAttack plays.
    /// </summary>
    public int          RandomeAnim;
    /// <summary>
    /// 1 wanders and 0 idles; it is re-rolled after each 20 seconds spent out of range.
    /// </summary>
    public int          WalkOrIdleRandom;
    public float        ChangeAction;
    /// <summary>
    /// Seconds since the last wander destination; reset at 5.
    /// </summary>
    public float        ChangeLocation;
    /// <summary>
    /// Seconds since death; Enemy is destroyed once it reaches 10.
    /// </summary>
    private  float      DeadTime;
    private void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        RandomeAnim= Random.Range(0, 2);
        WalkOrIdleRandom = Random.Range(0, 2);
    }
    void Update() 
    {
        CloseEachOther = Vector3.Distance( gameObject.transform.position,Player.transform.position);
        if (EnemyDead == false)
        {
            if (StopMoveing == false)
            {
                // Within 30 units the player's current position becomes the destination every
                // frame.
                if (CloseEachOther <= 30)
                {
                    if (!EnemyFollowSound.isPlaying)
                    {
                        EnemyFollowSound.Play();
                    }
                    EnemyAnimations.Play("Walk");
                    EnemyNavMeshAgent.destination = Player.transform.position;
                }
                else
                {
                    if (EnemyFollowSound.isPlaying)
                    {
                        EnemyFollowSound.Stop();
                    }
                    // Only accumulates while the player is out of range, so chasing pauses the
                    // 20-second re-roll.
                    ChangeAction += 1 * Time.deltaTime;
                    if (ChangeAction >= 20)
                    {
                        WalkOrIdleRandom = Random.Range(0, 2);
                    
                    
                    
                        ChangeAction =      0;
                    }
                    // Wandering sets a fresh random destination every five seconds and keeps the
                    // previous one in between.
                    if (WalkOrIdleRandom == 1)
                    {
                        ChangeLocation += 1 * Time.deltaTime;
                        if (ChangeLocation >= 5)
                        {
                            EnemyNavMeshAgent.destination = GetRandomLocation();
                            EnemyAnimations.Play("Walk");
                   
                            ChangeLocation = 0;
                        }
                    }
                    if (WalkOrIdleRandom == 0)
                    {
                        // Idle pins the destination to the current position, halting the agent.
                        EnemyAnimations.Play("idleFacingTHewall");
                        EnemyNavMeshAgent.destination = gameObject.transform.position;
                    }
                }
            }
            else
            {
                EnemyNavMeshAgent.destination = gameObject.transform.position;
                // Slerp by 5*deltaTime closes part of the remaining turn each frame, about 8% at
                // 60 frames per second, while the agent holds still.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Player.transform.position - transform.position), 5* Time.deltaTime);
                if (RandomeAnim== 0)
                {
                    EnemyAnimations.Play("Attack");
                }
                if (RandomeAnim == 1)
                {
                    EnemyAnimations.Play("blindAttack");
                }
                // 15 health per second of contact; four seconds costs 60.
                PlayerHealth.Health -=  15 * Time.deltaTime;
            }
           
        }
        else
        {
			EnemyFollowSound.Stop();
			EnemyNavMeshAgent.destination = gameObject.transform.position;
			// Repeats each frame after death, keeping the agent still until Enemy is destroyed at
			// 10 seconds.
			DeadTime += 1 * Time.deltaTime;
			if (DeadTime >= 10)
			{
				Destroy(Enemy);
			}
        }
		// Runs after the branches above, so it pauses any sound started this frame.
		if (Mobile.MobileActive == true)
		{
            EnemyFollowSound.Pause();
		}
    }
    //Gets a random position on the map
    Vector3 GetRandomLocation()
    {
        // Chooses a random navmesh triangle. Indices come in threes, so triangle k starts at index
        // 3k; for example, k = 5 gives t = 15.
        NavMeshTriangulation navMeshData = NavMesh.CalculateTriangulation();
        int t = Random.Range(0, navMeshData.indices.Length / 3) * 3;
        // Lerping along one edge, then toward the third vertex, lands inside that triangle, though
        // not evenly spread over its area.
        Vector3 point = Vector3.Lerp(navMeshData.vertices[navMeshData.indices[t]], navMeshData.vertices[navMeshData.indices[t + 1]], Random.value);
        point = Vector3.Lerp(point, navMeshData.vertices[navMeshData.indices[t + 2]], Random.value);
        return point;
    }
    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = true;
        }
    }
    /// <summary>
    /// Stay re-asserts the flag each physics step and Exit clears it, so attacking lasts only while
    /// touching the player.
    /// </summary>
    void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = true;
        }
    }
    void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = false;
        }
    }

    //Trigger
    void OnTriggerEnter(Collider collisionInfo)
    {
        // Every weapon tag applies here with no turnPlayer.Attack check, and only while EnemyDead
        // is false.
        if (collisionInfo.gameObject.tag == "Hand" && EnemyDead == false)
        {
            Health -= 5;
            // Each hit pushes the enemy one unit back along its own forward axis.
            gameObject.transform.Translate(0,0,-1);

            Debug.Log("Attack Zombie Hand");
            if (Health <= 0)
            {
                // Clamped to zero; the EnemyDead tests stop later hits from counting the kill
                // twice.
                Health = 0;

                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                // Parenting the blood effect to this object makes it move with the body.
                BloodParticleSystemFinder.transform.parent = gameObject.transform;

                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                // Integer Random.Range(5, 9) excludes 9, adding 5 to 8 money to the float total.
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(5, 9));
                EnemyDead = true;

            }
        }
        if (collisionInfo.gameObject.tag == "Knif" && EnemyDead == false)
        {
            Health -= 10;
            gameObject.transform.Translate(0, 0, -1);

            Debug.Log("Attack Zombie Knif");
            if (Health <= 0)
            {
                Health = 0;

                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                BloodParticleSystemFinder.transform.parent = gameObject.transform;

                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(5, 9));
                EnemyDead = true;

            }
        }
        if (collisionInfo.gameObject.tag == "Axe" && EnemyDead == false)
        {
            Health -= 15;
            gameObject.transform.Translate(0, 0, -1);

            Debug.Log("Attack Zombie Axe");
            if (Health <= 0)
            {
                Health = 0;

                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                BloodParticleSystemFinder.transform.parent = gameObject.transform;

                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(5, 9));
                EnemyDead = true;

            }
        }
        if (collisionInfo.gameObject.tag == "Dynamite" && EnemyDead == false)
        {
            // Dynamite removes 100, so three hits kill from 250.
            Health -= 100;
            gameObject.transform.Translate(0, 0, -1);

            Debug.Log("Attack Zombie Dynamite");
            if (Health <= 0)
            {
                Health = 0;

                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                BloodParticleSystemFinder.transform.parent = gameObject.transform;

                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(5, 9));
                EnemyDead = true;

            }
        }
        if (collisionInfo.gameObject.tag == "ShootColt1" && EnemyDead == false)
        {
            Health -= 20;
            gameObject.transform.Translate(0, 0, -1);

            Debug.Log("Attack Zombie Colt 1");
            if (Health <= 0)
            {
                Health = 0;

                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                BloodParticleSystemFinder.transform.parent = gameObject.transform;

                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(5, 9));
                EnemyDead = true;

            }
        }
        if (collisionInfo.gameObject.tag == "ShootColt2" && EnemyDead == false)
        {
            Health -= 30;
            gameObject.transform.Translate(0, 0, -1);

            Debug.Log("Attack Zombie Colt 2");
            if (Health <= 0)
            {
                Health = 0;

                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                BloodParticleSystemFinder.transform.parent = gameObject.transform;

                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(5, 9));
                EnemyDead = true;

            }
        }
    }
}
