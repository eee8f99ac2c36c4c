/*
 * Drives one enemy each frame through three states: chasing the player within 30 units, wandering
 * or idling when farther away, and standing to attack while touching the player. After death it
 * freezes the enemy and removes it ten seconds later. Update reads the distance and the
 * StopMoveing flag, which the collision callbacks set while a Player-tagged body touches it.
 * OnTriggerEnter subtracts damage by the tag of the entering collider; at zero it spawns blood,
 * plays a death clip, adds to the saved kill count and money, and sets EnemyDead, which later
 * frames and hits check first. Random picks made in Start fix which attack, idle and death clips
 * this instance uses.
 */
using UnityEngine;
using UnityEngine.AI;

public class NightmareThreeManager : MonoBehaviour
{
    public GameObject Player;
    /// <summary>
    /// Distance to the player, refreshed at the top of every Update; 30 or less starts the chase.
    /// </summary>
    public float CloseEachOther;
    /// <summary>
    /// Once set, damage is ignored and Update only counts down to destruction.
    /// </summary>
    public bool EnemyDead;
    public AudioSource EnemyFollowSound;
    public GameObject BloodParticleSystem;
    /// <summary>
    /// Holds the spawned blood effect so it can be parented to this enemy.
    /// </summary>
    GameObject BloodParticleSystemFinder;
    public GameObject Enemy;
    public NavMeshAgent EnemyNavMeshAgent;
    public Animation EnemyAnimations;
    /// <summary>
    /// True while a Player-tagged collider is touching, set and cleared by the collision callbacks;
    /// it switches Update to the attack branch.
    /// </summary>
    public bool StopMoveing;
    /// <summary>
    /// Each of these is rolled once in Start and kept for the enemy's life: RandomeAnim1 picks
    /// attack 1, 2 or 3, RandomeAnim2 the idle clip, RandomeAnim3 the death clip.
    /// </summary>
    public int RandomeAnim1;
    public int RandomeAnim2;
    public int RandomeAnim3;
    /// <summary>
    /// 1 means wander to random NavMesh points and 0 means stand idle; it is re-rolled every 20
    /// seconds while the player is out of range.
    /// </summary>
    public int WalkOrIdleRandom;
    /// <summary>
    /// Seconds counters advanced by Time.deltaTime: ChangeAction counts toward the 20 second
    /// re-roll, ChangeLocation toward the 5 second new destination.
    /// </summary>
    public float ChangeAction;
    public float ChangeLocation;
    /// <summary>
    /// Seconds since death; the Enemy object is destroyed at 10.
    /// </summary>
    float DeadTime;
    /// <summary>
    /// Starting hit points; for example three ShootColt2 hits go 70, 40, 10, then below zero, which
    /// is clamped to 0 and kills.
    /// </summary>
    float Health = 70;
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        // Random.Range with int arguments excludes the upper bound, so these give 0 to 2 and 0 to
        // 1.
        RandomeAnim1 = Random.Range(0, 3);
        RandomeAnim2 = Random.Range(0, 2);
        RandomeAnim3 = Random.Range(0, 2);
        WalkOrIdleRandom = Random.Range(0, 2);
    }
    void Update()
    {
        CloseEachOther = Vector3.Distance(gameObject.transform.position, Player.transform.position);
        if (EnemyDead == false)
        {
            if (StopMoveing == false)
            {
                if (CloseEachOther <= 30)
                {
                    // Only starts the sound when it is silent, since calling Play every frame
                    // would restart it from the beginning.
                    if (EnemyFollowSound.isPlaying == false)
                    {
                        EnemyFollowSound.Play();
                    }
                    EnemyAnimations.Play("thc3_arma|run_forward");
                    // Re-targeted every frame so the agent follows the player as it moves.
                    EnemyNavMeshAgent.destination = Player.transform.position;
                }
                else
                {
                    if (EnemyFollowSound.isPlaying == true)
                    {
                        EnemyFollowSound.Stop();
                    }
                    // This timer runs only while the player is out of range, so time spent chasing
                    // or attacking does not count toward a re-roll.
                    ChangeAction += 1 * Time.deltaTime;
                    if (ChangeAction >= 20)
                    {
                        WalkOrIdleRandom = Random.Range(0, 2);
                        ChangeAction = 0;
                    }
                    if (WalkOrIdleRandom == 1)
                    {
                        // Picks a new wander target only every 5 seconds; while the roll is 0 this
                        // counter stays where it was.
                        ChangeLocation += 1 * Time.deltaTime;
                        if (ChangeLocation >= 5)
                        {
                            EnemyNavMeshAgent.destination = GetRandomLocation();
                            EnemyAnimations.Play("thc3_arma|run_forward");
                            ChangeLocation = 0;
                        }
                    }
                    if (WalkOrIdleRandom == 0)
                    {
                        if (RandomeAnim2 == 0)
                        {
                            EnemyAnimations.Play("thc3_arma|idle");
                        }
                        if (RandomeAnim2 == 1)
                        {
                            EnemyAnimations.Play("thc3_arma|battle_idle");
                        }
                        // Setting the destination to the current position stops the agent in
                        // place.
                        EnemyNavMeshAgent.destination = gameObject.transform.position;
                    }
                }
            }
            else
            {
                // The agent is held in place while the body turns toward the player; the Slerp
                // factor 5 * deltaTime closes about a twelfth of the remaining angle per frame at
                // 60 fps.
                EnemyNavMeshAgent.destination = gameObject.transform.position;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Player.transform.position - transform.position), 5 * Time.deltaTime);
                if (RandomeAnim1 == 0)
                {
                    EnemyAnimations.Play("thc3_arma|attack1");
                }
                if (RandomeAnim1 == 1)
                {
                    EnemyAnimations.Play("thc3_arma|attack2");
                }
                if (RandomeAnim1 == 2)
                {
                    EnemyAnimations.Play("thc3_arma|attack3");
                }
                // Drains the static player health at 50 points per second of contact, scaled by
                // frame time, so one second of touching costs 50.
                PlayerHealth.Health -= 50 * Time.deltaTime;
            }
        }
        else
        {
            // The dead branch runs every frame until destruction, so the sound and agent stay
            // stopped for the whole 10 seconds.
            EnemyFollowSound.Stop();
            EnemyNavMeshAgent.destination = gameObject.transform.position;
            DeadTime += 1 * Time.deltaTime;
            if (DeadTime >= 10)
            {
                // Destroys the object assigned to Enemy, which need not be this component's own
                // GameObject.
                Destroy(Enemy);
            }
        }
        // Checked after the state logic so that, when Mobile.MobileActive is set, the follow sound
        // is paused even if the chase branch just started it.
        if (Mobile.MobileActive == true)
        {
            EnemyFollowSound.Pause();
        }
    }

    /// <summary>
    /// Picks a random point on the baked NavMesh: it chooses one triangle from the triangulation's
    /// index list, blends its first two corners by a random fraction, then blends that point toward
    /// the third corner, so the result lies within that triangle.
    /// </summary>
    Vector3 GetRandomLocation()
    {
        NavMeshTriangulation navMeshTriangulation = NavMesh.CalculateTriangulation();
        int maxIndex = navMeshTriangulation.indices.Length - 3;
        // maxIndex / 3 + 1 equals the triangle count, and int Range excludes it; with 12 indices
        // maxIndex is 9, Range(0, 4) gives 0 to 3, and times 3 the start index is 0, 3, 6 or 9.
        int firstVertexSelected = UnityEngine.Random.Range(0, maxIndex / 3 + 1) * 3;
        Vector3 point = Vector3.Lerp(navMeshTriangulation.vertices[navMeshTriangulation.indices[firstVertexSelected]], navMeshTriangulation.vertices[navMeshTriangulation.indices[firstVertexSelected + 1]], UnityEngine.Random.value);
        point = Vector3.Lerp(point, navMeshTriangulation.vertices[navMeshTriangulation.indices[firstVertexSelected + 2]], UnityEngine.Random.value);
        return point;
    }
    /// <summary>
    /// While a Player-tagged body touches this collider, Update takes the attack branch; Stay
    /// re-asserts the flag each physics step and Exit clears it.
    /// </summary>
    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = true;
        }
    }
    private void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = true;
        }
    }
    private void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = false;
        }
    }
    /// <summary>
    /// Applies damage from a trigger by tag. Hand 5, Knif 10 and Axe 15 count only while
    /// turnPlayer.Attack is true, while Dynamite 100, ShootColt1 20 and ShootColt2 30 always count.
    /// Each hit pushes the enemy 1 unit back along its own local z axis.
    /// </summary>
    private void OnTriggerEnter(Collider collisionInfo)
    {
        if (turnPlayer.Attack == true)
        {
            if (collisionInfo.gameObject.tag == "Hand")
            {
                // The EnemyDead check makes the death rewards run once; later hits on the corpse
                // do nothing.
                if (EnemyDead == false)
                {
                    Health -= 5;
                    gameObject.transform.Translate(0, 0, -1);
                    print("Attack Zombie Hand");
                    if (Health <= 0)
                    {
                        // Clamped so Health does not stay negative after an overkill.
                        Health = 0;
                        BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                        // Parenting keeps the blood effect moving with the body.
                        BloodParticleSystemFinder.transform.parent = gameObject.transform;
                        if (RandomeAnim3 == 0)
                        {
                            EnemyAnimations.Play("thc3_arma|die1");
                        }
                        if (RandomeAnim3 == 1)
                        {
                            EnemyAnimations.Play("thc3_arma|die2");
                        }
                        // PlayerPrefs.GetInt returns 0 for a missing key, so the first kill stores
                        // 1.
                        PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                        // Int Range adds 4 to 9 money, stored as a float.
                        PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 10));
                        EnemyDead = true;
                    }
                }
            }
            if (collisionInfo.gameObject.tag == "Knif")
            {
                if (EnemyDead == false)
                {
                    Health -= 10;
                    gameObject.transform.Translate(0, 0, -1);
                    print("Attack Zombie Knif");
                    if (Health <= 0)
                    {
                        Health = 0;
                        BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                        BloodParticleSystemFinder.transform.parent = gameObject.transform;
                        if (RandomeAnim3 == 0)
                        {
                            EnemyAnimations.Play("thc3_arma|die1");
                        }
                        if (RandomeAnim3 == 1)
                        {
                            EnemyAnimations.Play("thc3_arma|die2");
                        }
                        PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                        PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 10));
                        EnemyDead = true;
                    }
                }
            }
            if (collisionInfo.gameObject.tag == "Axe")
            {
                if (EnemyDead == false)
                {
                    Health -= 15;
                    gameObject.transform.Translate(0, 0, -1);
                    print("Attack Zombie Axe");
                    if (Health <= 0)
                    {
                        Health = 0;
                        BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                        BloodParticleSystemFinder.transform.parent = gameObject.transform;
                        if (RandomeAnim3 == 0)
                        {
                            EnemyAnimations.Play("thc3_arma|die1");
                        }
                        if (RandomeAnim3 == 1)
                        {
                            EnemyAnimations.Play("thc3_arma|die2");
                        }
                        PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                        PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 10));
                        EnemyDead = true;
                    }
                }
            }
        }
        if (collisionInfo.gameObject.tag == "Dynamite")
        {
            if (EnemyDead == false)
            {
                // A single Dynamite hit takes the full 70 health below zero, so one blast kills.
                Health -= 100;
                gameObject.transform.Translate(0, 0, -1);
                print("Attack Zombie Dynamite");
                if (Health <= 0)
                {
                    Health = 0;
                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                    BloodParticleSystemFinder.transform.parent = gameObject.transform;
                    if (RandomeAnim3 == 0)
                    {
                        EnemyAnimations.Play("thc3_arma|die1");
                    }
                    if (RandomeAnim3 == 1)
                    {
                        EnemyAnimations.Play("thc3_arma|die2");
                    }
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 10));
                    EnemyDead = true;
                }
            }
        }
        if (collisionInfo.gameObject.tag == "ShootColt1")
        {
            if (EnemyDead == false)
            {
                Health -= 20;
                gameObject.transform.Translate(0, 0, -1);
                print("Attack Zombie Colt 1");
                if (Health <= 0)
                {
                    Health = 0;
                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                    BloodParticleSystemFinder.transform.parent = gameObject.transform;
                    if (RandomeAnim3 == 0)
                    {
                        EnemyAnimations.Play("thc3_arma|die1");
                    }
                    if (RandomeAnim3 == 1)
                    {
                        EnemyAnimations.Play("thc3_arma|die2");
                    }
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 10));
                    EnemyDead = true;
                }
            }
        }
        if (collisionInfo.gameObject.tag == "ShootColt2")
        {
            if (EnemyDead == false)
            {
                Health -= 30;
                gameObject.transform.Translate(0, 0, -1);
                print("Attack Zombie Colt 2");
                if (Health <= 0)
                {
                    Health = 0;
                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                    BloodParticleSystemFinder.transform.parent = gameObject.transform;
                    if (RandomeAnim3 == 0)
                    {
                        EnemyAnimations.Play("thc3_arma|die1");
                    }
                    if (RandomeAnim3 == 1)
                    {
                        EnemyAnimations.Play("thc3_arma|die2");
                    }
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 10));
                    EnemyDead = true;
                }
            }
        }
    }
}
