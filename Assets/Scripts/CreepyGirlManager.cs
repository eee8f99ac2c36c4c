/*
 * Runs one enemy each frame in Update: it wanders or idles beyond 30 units from the player, chases
 * within that range, bites while in contact, and after death is destroyed 10 seconds later. The
 * collision callbacks toggle StopMoveing to switch between moving and biting. OnTriggerEnter takes
 * Health away according to the tag of the object that entered, and once Health reaches zero it
 * sets EnemyDead, which stops all further behavior and damage. Random choices made in Start fix
 * which idle clip this enemy uses, and each kill adds to counters saved in PlayerPrefs.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.Purchasing;

public class CreepyGirlManager : MonoBehaviour 
{
    public GameObject Player;

    /// <summary>
    /// World distance to the player, refreshed every frame before any state is checked.
    /// </summary>
    public float CloseEachOther;

    /// <summary>
    /// Checked first in Update and in every damage branch; once set, nothing here clears it.
    /// </summary>
    public bool EnemyDead;

    public AudioSource EnemyFollowSound;

    public GameObject BloodParticleSystem;
    private GameObject BloodParticleSystemFinder;

    public GameObject Enemy;

    public NavMeshAgent EnemyNavMeshAgent;

    public Animation EnemyAnimations;

    /// <summary>
    /// Set by contact with a Player-tagged collider; while true Update bites instead of moving.
    /// </summary>
    public bool StopMoveing;

    /// <summary>
    /// Fixed in Start as 0 or 1; here it selects the idle clip, sad_idle or zombie_idle.
    /// </summary>
    public int RandomeAnim1;

    /// <summary>
    /// A value of 1 means roam and 0 means stand; it is rerolled after each 20 seconds spent out of
    /// chase range.
    /// </summary>
    public int WalkOrIdleRandom;

    /// <summary>
    /// Seconds counted only while the player is out of range; it keeps its value while the enemy
    /// chases.
    /// </summary>
    public float ChangeAction;

    /// <summary>
    /// Seconds since the last roam target, advanced only while roaming.
    /// </summary>
    public float ChangeLocation;

    /// <summary>
    /// At 60 a single Dynamite hit kills, and so do 2 ShootColt2, 3 ShootColt1, 4 Axe, 6 Knif or 12
    /// Hand hits.
    /// </summary>
    float Health = 60;

    /// <summary>
    /// Seconds since death, compared against 10 to remove Enemy.
    /// </summary>
    float DeadTime;

    // Use this for initialization
    void Start ()
    {
        // Player is read every frame without a check, so it must be found here.
        Player = GameObject.FindGameObjectWithTag("Player");

        RandomeAnim1 = UnityEngine.Random.Range(0, 2);

        // Random.Range with integer bounds excludes the upper one, giving 0 or 1.
        WalkOrIdleRandom = UnityEngine.Random.Range(0, 2);
    }
	
	// Update is called once per frame
	void Update ()
    {
        CloseEachOther = Vector3.Distance (this.gameObject.transform.position, Player.transform.position);

        if (!EnemyDead)
        {
            if (!StopMoveing)
            {
                // Inside 30 units the enemy chases; the roam timers are not advanced during that
                // time.
                if (CloseEachOther <= 30.0f)
                {
                    // Calling Play on a clip that is already playing would restart it, hence the
                    // isPlaying check.
                    if (!EnemyFollowSound.isPlaying)
                    {
                        EnemyFollowSound.Play();
                    }

                    EnemyAnimations.Play("running_inPlace");

                    // Refreshed every frame so the path tracks the player's current position.
                    EnemyNavMeshAgent.destination = Player.transform.position;
                }

                else
                {
                    if (EnemyFollowSound.isPlaying)
                    {
                        EnemyFollowSound.Stop();
                    }

                    ChangeAction += 1 * Time.deltaTime;

                    // For example, after 20 seconds out of range the choice is rerolled and the
                    // counter starts again from zero.
                    if (ChangeAction >= 20)
                    {
                        WalkOrIdleRandom = UnityEngine.Random.Range(0, 2);

                        ChangeAction = 0.0f;
                    }

                    if (WalkOrIdleRandom == 1)
                    {
                        ChangeLocation += 1 * Time.deltaTime;

                        if (ChangeLocation >= 5)
                        {
                            // Every 5 seconds of roaming a new point on the mesh becomes the
                            // destination.
                            EnemyNavMeshAgent.destination = GetRandomLocation();

                            EnemyAnimations.Play("running_inPlace");

                            ChangeLocation = 0.0f;
                        }
                    }

                    if (WalkOrIdleRandom == 0)
                    {
                        if (RandomeAnim1 == 0)
                        {
                            EnemyAnimations.Play("sad_idle");
                        }

                        if (RandomeAnim1 == 1)
                        {
                            EnemyAnimations.Play("zombie_idle");
                        }

                        // Targeting its own position keeps the agent still while idle.
                        EnemyNavMeshAgent.destination = this.gameObject.transform.position;
                    }
                }
            }
            else
            {
                // The agent is held in place during the bite so it stays at the contact point.
                EnemyNavMeshAgent.destination = this.gameObject.transform.position;

                // The factor 5 * deltaTime closes roughly 8% of the remaining angle each frame at
                // 60 frames per second, turning the enemy gradually to face the player.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Player.transform.position - transform.position), 5 * Time.deltaTime);

                EnemyAnimations.Play("zombie_neck_bite");

                // Damage is scaled by frame time: 40 points per second, about 0.67 per frame at 60
                // frames per second, while contact lasts.
                PlayerHealth.Health -= 40 * Time.deltaTime;
            }
        }

        else
        {
            EnemyFollowSound.Stop();

            // Stops the agent so the body stays where it fell.
            EnemyNavMeshAgent.destination = this.gameObject.transform.position;

            DeadTime += 1 * Time.deltaTime;

            if(DeadTime >= 10.0f)
            {
                Destroy(Enemy);
            }
        }

        // Evaluated after every branch, so when it is true it pauses any sound started earlier
        // this frame.
        if (Mobile.MobileActive)
        {
            EnemyFollowSound.Pause();
        }
    }

    /// <summary>
    /// Returns a random position inside one randomly chosen triangle of the current navigation
    /// mesh.
    /// </summary>
    Vector3 GetRandomLocation()
    {
        NavMeshTriangulation TriangulationLocation = NavMesh.CalculateTriangulation();

        // Index triples describe triangles; with 12 indices, Range(0, 4) gives 0 to 3, so the
        // first index is 0, 3, 6 or 9 and the last read is at most 11.
        int IndexNullber = UnityEngine.Random.Range(0, TriangulationLocation.indices.Length / 3) * 3;

        // Picks a point along the edge between the first two corners.
        Vector3 PositionZeroIndex = Vector3.Lerp(TriangulationLocation.vertices[TriangulationLocation.indices[IndexNullber]], TriangulationLocation.vertices[TriangulationLocation.indices[IndexNullber + 1]], UnityEngine.Random.value);

        // Blending that point toward the third corner with a 0 to 1 weight keeps it within the
        // triangle.
        PositionZeroIndex = Vector3.Lerp (PositionZeroIndex, TriangulationLocation.vertices[TriangulationLocation.indices[IndexNullber + 2]], UnityEngine.Random.value);

        return PositionZeroIndex;
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = true;
        }
    }

    /// <summary>
    /// Repeats the Enter assignment every physics step while the enemy and player touch.
    /// </summary>
    void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = true;
        }
    }

    /// <summary>
    /// Leaving contact clears the flag so chasing or roaming resumes next frame.
    /// </summary>
    void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = false;
        }
    }

    /// <summary>
    /// The Hand, Knif and Axe tags count only while turnPlayer.Attack is true, while Dynamite and
    /// the ShootColt tags count at any time. Each hit knocks the enemy back, and reaching zero
    /// Health runs the death steps once.
    /// </summary>
    void OnTriggerEnter(Collider collisionInfo)
    {
        if (turnPlayer.Attack)
        {
            if (collisionInfo.gameObject.tag == "Hand" && !EnemyDead)
            {
                Health -= 5;

                // Local-space Translate moves the enemy one unit along its own backward axis.
                gameObject.transform.Translate(0, 0, -1);

                Debug.Log("Attack Zombie Hand");

                if (Health <= 0)
                {
                    // Clamps overshoot; for example 5 health minus a 10-point Knif hit gives -5,
                    // which is stored as 0.
                    Health = 0.0f;

                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);

                    // Parented so the blood effect moves with the body.
                    BloodParticleSystemFinder.transform.parent = this.gameObject.transform;

                    EnemyAnimations.Play("kneeling_idle");

                    // A missing key reads as 0, so the first kill saves 1.
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);

                    // The integer bounds exclude the maximum, so each kill adds 3 to 7 money.
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + UnityEngine.Random.Range(3, 8));

                    EnemyDead = true;
                }
            }

            if (collisionInfo.gameObject.tag == "Knif" && !EnemyDead)
            {
                Health -= 10;

                gameObject.transform.Translate(0, 0, -1);

                Debug.Log("Attack Zombie Knif");

                if (Health <= 0)
                {
                    Health = 0.0f;

                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);

                    BloodParticleSystemFinder.transform.parent = this.gameObject.transform;

                    EnemyAnimations.Play("kneeling_idle");

                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);

                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + UnityEngine.Random.Range(3, 8));

                    EnemyDead = true;
                }
            }

            if (collisionInfo.gameObject.tag == "Axe" && !EnemyDead)
            {
                Health -= 15;

                gameObject.transform.Translate(0, 0, -1);

                Debug.Log("Attack Zombie Axe");

                if (Health <= 0)
                {
                    Health = 0.0f;

                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);

                    BloodParticleSystemFinder.transform.parent = this.gameObject.transform;

                    EnemyAnimations.Play("kneeling_idle");

                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);

                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + UnityEngine.Random.Range(3, 8));

                    EnemyDead = true;
                }
            }
        }

        // Outside the turnPlayer.Attack condition, so Dynamite damages on any trigger entry; at
        // full health 60 minus 100 kills at once.
        if (collisionInfo.gameObject.tag == "Dynamite" && !EnemyDead)
        {
            Health -= 100;

            gameObject.transform.Translate(0, 0, -1);

            Debug.Log("Attack Zombie Dynamite");

            if (Health <= 0)
            {
                Health = 0.0f;

                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);

                BloodParticleSystemFinder.transform.parent = this.gameObject.transform;

                EnemyAnimations.Play("kneeling_idle");

                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);

                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + UnityEngine.Random.Range(3, 8));

                EnemyDead = true;
            }
        }

        if (collisionInfo.gameObject.tag == "ShootColt1" && !EnemyDead)
        {
            Health -= 20;

            gameObject.transform.Translate(0, 0, -1);

            Debug.Log("Attack Zombie Colt 1");

            if (Health <= 0)
            {
                Health = 0.0f;

                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);

                BloodParticleSystemFinder.transform.parent = this.gameObject.transform;

                EnemyAnimations.Play("kneeling_idle");

                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);

                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + UnityEngine.Random.Range(3, 8));

                EnemyDead = true;
            }
        }

        if (collisionInfo.gameObject.tag == "ShootColt2" && !EnemyDead)
        {
            Health -= 30;

            gameObject.transform.Translate(0, 0, -1);

            Debug.Log("Attack Zombie Colt 2");

            if (Health <= 0)
            {
                Health = 0.0f;

                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);

                BloodParticleSystemFinder.transform.parent = this.gameObject.transform;

                EnemyAnimations.Play("kneeling_idle");

                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);

                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + UnityEngine.Random.Range(3, 8));

                EnemyDead = true;
            }
        }
    }
}
