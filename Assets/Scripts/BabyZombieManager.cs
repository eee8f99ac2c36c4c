/*
 * Drives one zombie enemy through a per-frame state choice in Update. If the player is within 30
 * units it chases; farther away it roams or idles; while touching the player it attacks; once dead
 * it waits out a corpse timer and then destroys Enemy. The collision callbacks raise and clear
 * StopMoveing, which switches Update into the attack branch. OnTriggerEnter subtracts weapon
 * damage from Health and, at zero, sets EnemyDead, which Update reads to stop every other
 * behaviour. Roaming targets come from GetRandomLocation, and kills and money are written straight
 * to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class BabyZombieManager : MonoBehaviour
{
    public GameObject Player;
    /// <summary>
    /// Distance to the player in world units, refreshed every frame; 30 is the chase threshold.
    /// </summary>
    public float CloseEachOther;

    /// <summary>
    /// Nothing here ever clears this flag. Once it is true, Update only runs the corpse timer and
    /// OnTriggerEnter ignores every hit.
    /// </summary>
    public bool EnemyDead;

    public AudioSource EnemyFollowSound;

    public GameObject BloodParticleSystem;
    private GameObject BloodParticleSystemFinder;

    public GameObject Enemy;
    public NavMeshAgent EnemyNavMeshAgent;
    public Animation EnemyAnimations;

    /// <summary>
    /// True while a Player-tagged collider touches this body; the collision callbacks set it, and
    /// it selects the attack branch in Update.
    /// </summary>
    public bool StopMoveing;

    /// <summary>
    /// Set once in Start to 0 or 1, since the int Random.Range excludes its upper bound. It is kept
    /// for life, so each zombie keeps the same walk cycle.
    /// </summary>
    public int RandomeAnim;
    /// <summary>
    /// 1 means roam and 0 means idle while the player is beyond 30 units; it is re-rolled every 20
    /// seconds.
    /// </summary>
    public int WalkOrIdleRandom;

    /// <summary>
    /// Second counters for the 20-second re-roll and the 5-second roam retarget.
    /// </summary>
    public float ChangeAction;
    public float ChangeLocation;

    /// <summary>
    /// Seconds since death; Enemy is destroyed once this reaches 10.
    /// </summary>
    private float DeadTime;

    /// <summary>
    /// Starting hit points. For example, four ShootColt2 hits take it 100, 70, 40, 10, -20, and the
    /// last one triggers death.
    /// </summary>
    private float Health = 100;

    void Start()
    {
        // Update dereferences Player every frame, so a Player-tagged object must exist when Start
        // runs.
        Player = GameObject.FindGameObjectWithTag("Player");
        RandomeAnim = Random.Range(0,2);
        WalkOrIdleRandom = Random.Range(0,2);
    }

    void Update()
    {
        CloseEachOther = Vector3.Distance(this.gameObject.transform.position, Player.transform.position);

        if (EnemyDead == false)
        {
            if (StopMoveing == false)
            {
                if (CloseEachOther <= 30)
                {
                    if(EnemyFollowSound.isPlaying == false)
                    {
                        EnemyFollowSound.Play();
                    }

                    if(RandomeAnim == 0)
                    {
                        //Walk
                        EnemyAnimations.Play("InjuredStance-WalkCycle-L");
                    }

                    if(RandomeAnim == 1)
                    {
                        //Walk 2
                        EnemyAnimations.Play("NeutralStance-WalkCycle-L");
                    }

                    // Re-targeting every frame keeps the agent tracking the moving player.
                    EnemyNavMeshAgent.destination = Player.transform.position;
                }
                else
                {
                    if(EnemyFollowSound.isPlaying == true)
                    {
                        EnemyFollowSound.Stop();
                    }

                    // Adding deltaTime counts real seconds regardless of frame rate. At 50 fps
                    // each frame adds 0.02, so the re-roll fires after about 1000 frames.
                    ChangeAction += 1 * Time.deltaTime;
                    if(ChangeAction >= 20)
                    {
                        WalkOrIdleRandom = Random.Range(0, 2);
                        ChangeAction = 0;
                    }

                    if(WalkOrIdleRandom == 1)
                    {
                        // ChangeLocation is not reset when the state flips, so leftover time can
                        // make the first roam point arrive sooner than 5 seconds.
                        ChangeLocation += 1 * Time.deltaTime;
                        if(ChangeLocation >= 5)
                        {
                            // The walk clip starts only when a new point is chosen, so after
                            // idling the idle clip can keep playing until the next pick.
                            EnemyNavMeshAgent.destination = GetRandomLocation();
                            if(RandomeAnim == 0)
                            {
                                EnemyAnimations.Play("InjuredStance-WalkCycle-L");
                            }

                            if (RandomeAnim == 1)
                            {
                                EnemyAnimations.Play("NeutralStance-WalkCycle-L");
                            }
                            ChangeLocation = 0;
                        }
                    }

                    if(WalkOrIdleRandom == 0)
                    {
                        //Idle
                        EnemyAnimations.Play("IDLE-WatchSeek");
                        // A destination equal to the current position halts the agent in place.
                        EnemyNavMeshAgent.destination = this.gameObject.transform.position;
                    }
                }
            }
            else
            {
                // Holding the agent at its own position keeps it from moving while it attacks.
                EnemyNavMeshAgent.destination = this.gameObject.transform.position;

                // Each frame it turns a fraction of 5*deltaTime of the way toward the player, so
                // it eases into facing rather than snapping. The look direction keeps its vertical
                // component.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Player.transform.position - transform.position), 5 * Time.deltaTime);

                //Attack
                EnemyAnimations.Play("CombatStance-BasePosition-Attack-L");
                // Scaling by deltaTime makes this drain 5 player health per second of contact.
                PlayerHealth.Health -= 5 * Time.deltaTime;
            }
        }
        else
        {
            EnemyFollowSound.Stop();
            EnemyNavMeshAgent.destination = this.gameObject.transform.position;
            DeadTime += 1 * Time.deltaTime;
            if(DeadTime >= 10)
            {
                Destroy(Enemy);
            }
        }

        // This runs last in Update, so while MobileActive is true the follow sound is paused again
        // every frame, even after the chase branch calls Play.
        if (Mobile.MobileActive == true)
        {
            EnemyFollowSound.Pause();
        }
    }

    /// <summary>
    /// Picks a triangle by index t, which is a multiple of 3 pointing at its first vertex index. It
    /// lerps between the first two corners, then lerps that result toward the third. Both weights
    /// lie in 0..1, so the point stays inside the triangle. Example: 40 triangles give t in 0..117.
    /// With no baked triangles, indices is empty and indexing it throws.
    /// </summary>
    Vector3 GetRandomLocation()
    {
        UnityEngine.AI.NavMeshTriangulation navMeshData = UnityEngine.AI.NavMesh.CalculateTriangulation();

        // Pick a random indice in the nav mesh
        int t = Random.Range(0, navMeshData.indices.Length / 3) * 3;

        // Select a random point on it
        Vector3 point = Vector3.Lerp(navMeshData.vertices[navMeshData.indices[t]], navMeshData.vertices[navMeshData.indices[t + 1]], Random.value);
        point = Vector3.Lerp(point, navMeshData.vertices[navMeshData.indices[t + 2]], Random.value);

        return point;
    }

    /// <summary>
    /// Enter and Stay both set the flag, so it is reasserted while contact lasts; Exit clears it.
    /// </summary>
    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = true;
        }
    }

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

    /// <summary>
    /// Hand, Knif and Axe hits count only while turnPlayer.Attack is true. Dynamite, ShootColt1 and
    /// ShootColt2 are checked outside that gate and count at any time.
    /// </summary>
    void OnTriggerEnter(Collider collisionInfo)
    {
        if (turnPlayer.Attack == true)
        {
            if (collisionInfo.gameObject.tag == "Hand")
            {
                if (EnemyDead == false)
                {
                    Health -= 5;
                    // Knocks the zombie one unit back along its own forward axis, since Translate
                    // defaults to local space.
                    this.gameObject.transform.Translate(0, 0, -1);
                    Debug.Log("Attack Zombie Hand");

                    if (Health <= 0)
                    {
                        // Clamped so Health never reads negative after an overkill hit.
                        Health = 0;
                        BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
                        // Parenting makes the blood effect follow the zombie's transform.
                        BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
                        EnemyAnimations.Play("CombatStance-BasePosition-Dead-L");
                        // Kill count and money persist through PlayerPrefs. Random.Range(1, 5)
                        // with ints adds a whole 1 to 4 money. The EnemyDead check above keeps a
                        // corpse from being counted twice.
                        PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                        PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(1, 5));
                        EnemyDead = true;
                    }
                }
            }

            if (collisionInfo.gameObject.tag == "Knif")
            {
                if (EnemyDead == false)
                {
                    Health -= 10;
                    this.gameObject.transform.Translate(0, 0, -1);
                    Debug.Log("Attack Zombie Knif");

                    if (Health <= 0)
                    {
                        Health = 0;
                        BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
                        BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
                        EnemyAnimations.Play("CombatStance-BasePosition-Dead-L");
                        PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                        PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(1, 5));
                        EnemyDead = true;
                    }
                }
            }

            if (collisionInfo.gameObject.tag == "Axe")
            {
                if (EnemyDead == false)
                {
                    Health -= 15;
                    this.gameObject.transform.Translate(0, 0, -1);
                    Debug.Log("Attack Zombie Axe");

                    if (Health <= 0)
                    {
                        Health = 0;
                        BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
                        BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
                        EnemyAnimations.Play("CombatStance-BasePosition-Dead-L");
                        PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                        PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(1, 5));
                        EnemyDead = true;
                    }
                }
            }
        }

        if (collisionInfo.gameObject.tag == "Dynamite")
        {
            if (EnemyDead == false)
            {
                // 100 damage kills this 100-health zombie in a single hit.
                Health -= 100;
                this.gameObject.transform.Translate(0, 0, -1);
                Debug.Log("Attack Zombie Dynamite");

                if (Health <= 0)
                {
                    Health = 0;
                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
                    BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
                    EnemyAnimations.Play("CombatStance-BasePosition-Dead-L");
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(1, 5));
                    EnemyDead = true;
                }
            }
        }

        if (collisionInfo.gameObject.tag == "ShootColt1")
        {
            if (EnemyDead == false)
            {
                Health -= 20;
                this.gameObject.transform.Translate(0, 0, -1);
                Debug.Log("Attack Zombie Colt 1");

                if (Health <= 0)
                {
                    Health = 0;
                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
                    BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
                    EnemyAnimations.Play("CombatStance-BasePosition-Dead-L");
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(1, 5));
                    EnemyDead = true;
                }
            }
        }

        if (collisionInfo.gameObject.tag == "ShootColt2")
        {
            if (EnemyDead == false)
            {
                Health -= 30;
                this.gameObject.transform.Translate(0, 0, -1);
                Debug.Log("Attack Zombie Colt 2");

                if (Health <= 0)
                {
                    Health = 0;
                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, this.gameObject.transform.position, this.gameObject.transform.rotation);
                    BloodParticleSystemFinder.transform.parent = this.gameObject.transform;
                    EnemyAnimations.Play("CombatStance-BasePosition-Dead-L");
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(1, 5));
                    EnemyDead = true;
                }
            }
        }
    }
}
