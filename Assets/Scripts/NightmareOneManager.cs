/*
 * Runs one creature enemy each frame as a state machine with four states: dead, touching the
 * player, within 30 units, or farther away. When dead it holds still and destroys Enemy after 10
 * seconds. When touching the player it faces them, attacks and drains PlayerHealth.Health at 25
 * per second. Within 30 units it chases, and farther away it wanders to random NavMesh points or
 * idles. Start rolls indexes that fix its look for its lifetime: RandomeAnim2 makes it a runner at
 * agent speed 5 or a slower crawler, and the rest pick its attack, idle and death clips. Weapon
 * triggers reduce Health from 250, and at zero it records a kill and 4 to 7 money in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.AI;

public class NightmareOneManager : MonoBehaviour
{
    /// <summary>
    /// Looked up by tag in Start and read at the top of every Update, so a Player-tagged object has
    /// to exist when Start runs.
    /// </summary>
    public GameObject Player;
    public float CloseEachOther;
    /// <summary>
    /// Nothing here resets it; it gates every damage branch and holds Update in the dead branch.
    /// </summary>
    public bool EnemyDead;
    public AudioSource EnemyFollowSound;
    public GameObject BloodParticleSystem;
    GameObject BloodParticleSystemFinder;
    public GameObject Enemy;
    public NavMeshAgent EnemyNavMeshAgent;
    public Animation EnemyAnimations;

    /// <summary>
    /// True while physically touching the player; selects the attack branch over pathing.
    /// </summary>
    public bool StopMoveing;

    /// <summary>
    /// Attack clip 0 to 2, mapping to attack_1 to attack_3.
    /// </summary>
    public int RandomeAnim1;
    /// <summary>
    /// 0 is a runner, 1 a crawler; picks the movement clip, agent speed and idle style, and is
    /// never re-rolled.
    /// </summary>
    public int RandomeAnim2;
    /// <summary>
    /// Read only for idling crawlers: 0 plays idle, 1 plays crawl_idol.
    /// </summary>
    public int RandomeAnim3;
    /// <summary>
    /// Death clip 0 or 1, read when health reaches zero.
    /// </summary>
    public int RandomeAnim4;
    /// <summary>
    /// 1 wanders, 0 idles; re-rolled every 20 seconds out of chase range, independent of
    /// RandomeAnim2.
    /// </summary>
    public int WalkOrIdleRandom;
    /// <summary>
    /// Out-of-range seconds toward the next walk/idle re-roll; chase frames leave it untouched.
    /// </summary>
    public float ChangeAction;
    public float ChangeLocation;

    /// <summary>
    /// Seconds since death; at 10 the Enemy object is destroyed.
    /// </summary>
    private float DeadTime;

    /// <summary>
    /// For example 25 knife hits, 3 dynamite hits (250, 150, 50, 0 after clamping) or 9 Colt 2
    /// hits.
    /// </summary>
    private float Health = 250;
    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        // Integer Random.Range excludes its maximum: 0-2 here and 0-1 for the others.
        RandomeAnim1 = Random.Range(0, 3);
        RandomeAnim2 = Random.Range(0, 2);
        RandomeAnim3 = Random.Range(0, 2);
        RandomeAnim4 = Random.Range(0, 2);
        WalkOrIdleRandom = Random.Range(0, 2);
    }

    // Update is called once per frame
    void Update()
    {
        // Computed before the dead check, so Player must exist even after death.
        CloseEachOther = Vector3.Distance(this.gameObject.transform.position, Player.transform.position);
        if (EnemyDead == false)
        {
            if (StopMoveing == false)
            {
                if (CloseEachOther <= 30)
                {
                    // The isPlaying check keeps the loop from restarting on each chase frame.
                    if (EnemyFollowSound.isPlaying == false)
                    {
                        EnemyFollowSound.Play();
                    }

                    // Speed is written every chase frame, overriding whatever wandering left
                    // behind.
                    if (RandomeAnim2 == 0)
                    {
                        EnemyAnimations.Play("Creature_armature|Run");
                        EnemyNavMeshAgent.speed = 5;
                    }
                    if(RandomeAnim2 == 1)
                    {
                        EnemyAnimations.Play("Creature_armature|crawl");
                        // A crawler chases at 2, below its wandering speed of 2.5.
                        EnemyNavMeshAgent.speed = 2;
                    }
                    // Updated each frame so the agent tracks the moving player.
                    EnemyNavMeshAgent.destination = Player.transform.position;
                }
                else
                {
                    if (EnemyFollowSound.isPlaying == true)
                    {
                        EnemyFollowSound.Stop();
                    }
                    // Counts only while out of range; at 60 fps about 1200 frames reach 20.
                    ChangeAction = ChangeAction + 1 * Time.deltaTime;
                    if (ChangeAction >= 20)
                    {
                        WalkOrIdleRandom = Random.Range(0, 2);
                        ChangeAction = 0;
                    }
                    if (WalkOrIdleRandom == 1)
                    {
                        // A new wander point comes at most every 5 seconds, and the clip and speed
                        // are set only at that moment.
                        ChangeLocation = ChangeLocation + 1 * Time.deltaTime;
                        if (ChangeLocation >= 5)
                        {
                            EnemyNavMeshAgent.destination = GetRandomLocation();
                            if (RandomeAnim2 == 0)
                            {
                                EnemyAnimations.Play("Creature_armature|Run");
                                EnemyNavMeshAgent.speed = 5;
                            }
                            if(RandomeAnim2 == 1)
                            {
                                EnemyAnimations.Play("Creature_armature|crawl");
                                EnemyNavMeshAgent.speed = 2.5f;
                            }
                            ChangeLocation = 0;
                        }
                    }
                    if (WalkOrIdleRandom == 0)
                    {
                        // Runners idle with battle_idle; crawlers pick their idle clip by
                        // RandomeAnim3.
                        if (RandomeAnim2 == 0)
                        {
                            EnemyAnimations.Play("Creature_armature|battle_idle");
                        }
                        if(RandomeAnim2 == 1)
                        {
                            if(RandomeAnim3 == 0)
                            {
                                EnemyAnimations.Play("Creature_armature|idle");
                            }
                            if(RandomeAnim3 == 1)
                            {
                                EnemyAnimations.Play("Creature_armature|crawl_idol");
                            }
                        }
                        // Targeting its own position parks the agent; its speed keeps the last
                        // value set.
                        EnemyNavMeshAgent.destination = gameObject.transform.position;
                    }
                }

            }
            else
            {
                // Parks the agent and eases its facing toward the player by 5 * deltaTime, about
                // 8% of the remaining angle per frame at 60 fps.
                EnemyNavMeshAgent.destination = gameObject.transform.position;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Player.transform.position - transform.position), 5 * Time.deltaTime);
                if (RandomeAnim1 == 0)
                {
                    EnemyAnimations.Play("Creature_armature|attack_1");
                }
                if (RandomeAnim1 == 1)
                {
                    EnemyAnimations.Play("Creature_armature|attack_2");
                }
                if (RandomeAnim1 == 2)
                {
                    EnemyAnimations.Play("Creature_armature|attack_3");
                }
                // 25 health per second of contact, roughly 0.42 per frame at 60 fps.
                PlayerHealth.Health = PlayerHealth.Health - 25 * Time.deltaTime;
            }
        }
        else 
        {
            // While dead, the sound is stopped and the agent parked each frame until the 10-second
            // timer destroys Enemy.
            EnemyFollowSound.Stop();
            EnemyNavMeshAgent.destination = gameObject.transform.position;
            DeadTime = DeadTime + 1 * Time.deltaTime;
            if (DeadTime >= 10)
            {
                Destroy(Enemy);
            }
        }

        // Runs after the state logic, so while Mobile.MobileActive is true the follow sound ends
        // each frame paused, even if the chase branch just started it.
        if (Mobile.MobileActive == true)
        {
            EnemyFollowSound.Pause();
        }


    }

    /// <summary>
    /// Picks a NavMesh triangle by index, each with equal odds and not weighted by area, then a
    /// point inside it.
    /// </summary>
    private Vector3 GetRandomLocation()
    {

        NavMeshTriangulation navMeshData = NavMesh.CalculateTriangulation();


        // Three indices per triangle: 30 indices give t in 0, 3, ... 27, so t + 2 is at most 29.
        // An empty triangulation gives t = 0, and the index read throws.
        int t = Random.Range(0, navMeshData.indices.Length / 3) * 3;

        // The first Lerp lands on the edge between corners one and two; the second pulls toward
        // corner three, giving a point inside the triangle, though not evenly spread.
        Vector3 point = Vector3.Lerp(navMeshData.vertices[navMeshData.indices[t]], navMeshData.vertices[navMeshData.indices[t + 1]], Random.value);
        point = Vector3.Lerp(point, navMeshData.vertices[navMeshData.indices[t + 2]], Random.value);

        return point;


    }

    /// <summary>
    /// Enter and Stay both set the flag so it holds for the whole contact; only Exit clears it.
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


    /// <summary>
    /// Clearing on exit lets Update resume chasing from the next frame.
    /// </summary>
    void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = false;
        }
    }

    /// <summary>
    /// Hand, Knif and Axe need turnPlayer.Attack true; Dynamite, ShootColt1 and ShootColt2 apply
    /// whenever they enter. Every test also needs EnemyDead false, so a dead creature takes no
    /// damage and gives no further reward.
    /// </summary>
    void OnTriggerEnter(Collider collisionInfo)
    {

        if (turnPlayer.Attack == true)
        {
            if (collisionInfo.gameObject.tag == "Hand" && EnemyDead == false)
            {
                // Hand hits take 5, so 50 hits from full health.
                Health = Health - 5;
                // Local-space Translate knocks the creature back one unit along its own forward
                // axis.
                gameObject.transform.Translate(0, 0, -1);
                Debug.Log("Attack Zombie Hand");
                if (Health <= 0)
                {
                    // Clamps overkill, e.g. 5 left minus a 15-point axe hit would be -10.
                    Health = 0;
                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                    // Parented so the blood effect follows the creature.
                    BloodParticleSystemFinder.transform.parent = gameObject.transform;
                    // The death clip is the one fixed by RandomeAnim4 in Start.
                    if (RandomeAnim4 == 0)
                    {
                        EnemyAnimations.Play("Creature_armature|death_1");
                    }
                    if (RandomeAnim4 == 1)
                    {
                        EnemyAnimations.Play("Creature_armature|death_2");
                    }
                    // A missing PlayerPrefs key reads as 0, so the first kill stores 1.
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    // Integer Random.Range(4, 8) adds 4, 5, 6 or 7 money, stored as a float.
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 8));
                    // Switches Update to the dead branch and fails the EnemyDead test of any later
                    // weapon branch, even within this same call.
                    EnemyDead = true;
                }


            }

            if (collisionInfo.gameObject.tag == "Knif" && EnemyDead == false)
            {
                // Knife hits take 10: 25 hits from full health.
                Health = Health - 10;
                gameObject.transform.Translate(0, 0, -1);
                Debug.Log("Attack Zombie Knif");
                if (Health <= 0)
                {
                    Health = 0;
                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                    BloodParticleSystemFinder.transform.parent = gameObject.transform;
                    if (RandomeAnim4 == 0)
                    {
                        EnemyAnimations.Play("Creature_armature|death_1");
                    }
                    if (RandomeAnim4 == 1)
                    {
                        EnemyAnimations.Play("Creature_armature|death_2");
                    }
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 8));
                    EnemyDead = true;
                }


            }
            if (collisionInfo.gameObject.tag == "Axe" && EnemyDead == false)
            {
                // 250 / 15 is about 16.7, so the 17th axe hit kills.
                Health = Health - 15;
                gameObject.transform.Translate(0, 0, -1);
                Debug.Log("Attack Zombie Axe");
                if (Health <= 0)
                {
                    Health = 0;
                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                    BloodParticleSystemFinder.transform.parent = gameObject.transform;
                    if (RandomeAnim4 == 0)
                    {
                        EnemyAnimations.Play("Creature_armature|death_1");
                    }
                    if (RandomeAnim4 == 1)
                    {
                        EnemyAnimations.Play("Creature_armature|death_2");
                    }
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 8));
                    EnemyDead = true;
                }


            }
        }

        if (collisionInfo.gameObject.tag == "Dynamite" && EnemyDead == false)
        {
            // Dynamite takes 100 per hit; the third hit kills.
            Health = Health - 100;
            gameObject.transform.Translate(0, 0, -1);
            Debug.Log("Attack Zombie Dynamite");
            if (Health <= 0)
            {
                Health = 0;
                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                BloodParticleSystemFinder.transform.parent = gameObject.transform;
                if (RandomeAnim4 == 0)
                {
                    EnemyAnimations.Play("Creature_armature|death_1");
                }
                if (RandomeAnim4 == 1)
                {
                    EnemyAnimations.Play("Creature_armature|death_2");
                }
                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 8));
                EnemyDead = true;
            }


        }

        if (collisionInfo.gameObject.tag == "ShootColt1" && EnemyDead == false)
        {
            // 250 / 20 = 12.5, so the 13th Colt 1 hit kills.
            Health = Health - 20;
            gameObject.transform.Translate(0, 0, -1);
            Debug.Log("Attack Zombie Colt 1");
            if (Health <= 0)
            {
                Health = 0;
                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                BloodParticleSystemFinder.transform.parent = gameObject.transform;
                if (RandomeAnim4 == 0)
                {
                    EnemyAnimations.Play("Creature_armature|death_1");
                }
                if (RandomeAnim4 == 1)
                {
                    EnemyAnimations.Play("Creature_armature|death_2");
                }
                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 8));
                EnemyDead = true;
            }


        }

        if (collisionInfo.gameObject.tag == "ShootColt2" && EnemyDead == false)
        {
            // 250 / 30 is about 8.3, so the ninth Colt 2 hit kills.
            Health = Health - 30;
            gameObject.transform.Translate(0, 0, -1);
            Debug.Log("Attack Zombie Colt 2");
            if (Health <= 0)
            {
                Health = 0;
                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                BloodParticleSystemFinder.transform.parent = gameObject.transform;
                if (RandomeAnim4 == 0)
                {
                    EnemyAnimations.Play("Creature_armature|death_1");
                }
                if (RandomeAnim4 == 1)
                {
                    EnemyAnimations.Play("Creature_armature|death_2");
                }
                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(4, 8));
                EnemyDead = true;
            }


        }


    }
}
