/*
 * Runs one melee zombie's behaviour: it follows the player when near, idles or roams when far,
 * hits the player during contact, and is destroyed some time after dying. Update reads the
 * distance to the player and the StopMoveing and EnemyDead flags each frame. The OnCollision
 * callbacks maintain StopMoveing, and OnTriggerEnter lowers Health and sets EnemyDead. The random
 * roaming target comes from GetRandomLocation, which samples the baked NavMesh.
 */
using UnityEngine;
using UnityEngine.AI;

public class MeleeZombieTwoManager : MonoBehaviour
{
    public GameObject Player;
    /// <summary>
    /// Recomputed every frame from this object's position to the player's position.
    /// </summary>
    public float CloseEachOther;
    public bool EnemyDead;

    public AudioSource EnemyFollowSound;

    public GameObject BloodParticleSystem;
    /// <summary>
    /// Reference to the spawned blood instance, used only to attach it to this zombie.
    /// </summary>
    GameObject BloodParticleSystemFinder;

    public GameObject Enemy;
    public NavMeshAgent EnemyNavMeshAgent;
    public Animation EnemyAnimations;
    /// <summary>
    /// Set while a collision with the Player-tagged object is ongoing, and cleared on exit.
    /// </summary>
    public bool StopMoveing;

    /// <summary>
    /// Randomly chosen as 0 (idle) or 1 (roam) in Start, and again every 20 seconds spent out of
    /// range.
    /// </summary>
    public int WalkOrIdleRandom;
    public float ChangeAction;
    /// <summary>
    /// Seconds since the last roam destination; it resets to 0 each time a new point is picked.
    /// </summary>
    public float ChangeLocation;

    float DeadTime;

    /// <summary>
    /// A Colt 1 hit deals 20, so it takes 7 hits (140) to drop this to zero.
    /// </summary>
    float Health = 130;
     
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        WalkOrIdleRandom = Random.Range(0, 2);
    }

    void Update()
    {
        // Update depends on Player being found in Start; the distance drives the choice between
        // chasing and roaming.
        CloseEachOther = Vector3.Distance(gameObject.transform.position, Player.transform.position);

        if(EnemyDead == false)
        {
            if(StopMoveing == false)
            {
                // 30 units is the chase radius: inside it, the follow sound starts if it is
                // silent, and the agent heads for the player.
                if (CloseEachOther <= 30)
                {
                    if (EnemyFollowSound.isPlaying == false)
                    {
                        EnemyFollowSound.Play();
                    }
                    EnemyAnimations.Play("WalkForward");
                    EnemyNavMeshAgent.destination = Player.transform.position;
                }
                else
                {
                    // Leaving the chase radius silences the follow sound.
                    if(EnemyFollowSound.isPlaying == true)
                    {
                        EnemyFollowSound.Stop();
                    }
                    ChangeAction += 1 * Time.deltaTime;
                    if( ChangeAction >= 20)
                    {
                        WalkOrIdleRandom = Random.Range(0, 2);
                        ChangeAction = 0;
                    }
                    if(WalkOrIdleRandom == 1)
                    {
                        ChangeLocation += 1 * Time.deltaTime;
                        // For example, once 5 seconds of roaming have accumulated, a NavMesh point
                        // is chosen and the timer restarts from 0.
                        if (ChangeLocation >= 5)
                        {
                            EnemyNavMeshAgent.destination = GetRandomLocation();
                            EnemyAnimations.Play("WalkForward");
                            ChangeLocation = 0;
                        }
                    }            
                    if (WalkOrIdleRandom == 0)
                    {
                        EnemyAnimations.Play("Idle");
                        // Idling pins the destination to the current position, cancelling any roam
                        // path that is still in progress.
                        EnemyNavMeshAgent.destination = gameObject.transform.position;
                    }
                }
            }

            if(StopMoveing == true)
            {
                // While in contact, the zombie stops moving, turns toward the player and plays the
                // attack clip.
                EnemyNavMeshAgent.destination = gameObject.transform.position;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Player.transform.position - transform.position), 5 * Time.deltaTime);
                EnemyAnimations.Play("Slice");
                // PlayerHealth.Health is lowered by 17 per second, so one second of contact costs
                // the player 17 health.
                PlayerHealth.Health -= 17 * Time.deltaTime;
            }
        }

        // Once dead, the zombie stops moving and makes no sound, and DeadTime counts up to a
        // ten-second removal.
        if(EnemyDead == true)
        {
            EnemyFollowSound.Stop();
            EnemyNavMeshAgent.destination = gameObject.transform.position;
            DeadTime += 1 * Time.deltaTime;
            if(DeadTime >= 10)
            {
                Destroy(Enemy);
            }
        }

        if (Mobile.MobileActive == true)
        {
            EnemyFollowSound.Pause();
        }
    }
    /// <summary>
    /// Returns a random position inside one randomly chosen NavMesh triangle.
    /// </summary>
    private Vector3 GetRandomLocation()
    {     
        NavMeshTriangulation triangulation = NavMesh.CalculateTriangulation();
        
        // Dividing by 3 counts the triangles; multiplying the chosen triangle by 3 returns to the
        // index array, so vertexIndex, vertexIndex + 1 and vertexIndex + 2 name one triangle's
        // corners.
        int vertexIndex = Random.Range(0, triangulation.indices.Length / 3) * 3;
     
        Vector3 point = Vector3.Lerp(triangulation.vertices[triangulation.indices[vertexIndex]],
        triangulation.vertices[triangulation.indices[vertexIndex + 1]], Random.value);
        // The second blend pulls the point from the first edge toward the third corner, so the
        // result never leaves the triangle.
        point = Vector3.Lerp(point, triangulation.vertices[triangulation.indices[vertexIndex + 2]], Random.value);
        return point;
    } 

    /// <summary>
    /// Only the Player-tagged collider affects StopMoveing; collisions with any other object leave
    /// it unchanged.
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
    /// Ending contact lets Update return to chasing or roaming on the next frame.
    /// </summary>
    void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Player")
        {
            StopMoveing = false;
        }
    }

    /// <summary>
    /// Trigger hits from tagged weapons reduce Health by a fixed amount each: Hand 5, Knif 10, Axe
    /// 15, Dynamite 100, ShootColt1 20, ShootColt2 30.
    /// </summary>
    void OnTriggerEnter(Collider collisionInfo)
    {
        // Melee tags only take effect while turnPlayer.Attack is true, so touching the zombie with
        // a hand outside an attack does nothing.
        if (turnPlayer.Attack == true)
        {
            if (collisionInfo.gameObject.tag == "Hand" && EnemyDead == false)
            {
                Health -= 5;
                // Translate uses local space here, so each hit moves the zombie one unit backward
                // relative to where it faces.
                gameObject.transform.Translate(0, 0, -1);
                Debug.Log("Attack Zombie Hand");
                if (Health <= 0)
                {
                    // Setting Health to 0 keeps the stored value from going negative after the
                    // killing blow.
                    Health = 0;
                    // The blood effect is spawned at the zombie's position and rotation, then
                    // parented to it so that it follows the corpse until removal.
                    BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                    BloodParticleSystemFinder.transform.parent = gameObject.transform;
                    EnemyAnimations.Play("deathanimation");
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    // The money reward is 2 or 3, chosen randomly, and is saved together with the
                    // incremented kill counter.
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2, 4));
                    // Setting EnemyDead last means every later trigger fails its EnemyDead ==
                    // false check.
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
                    EnemyAnimations.Play("deathanimation");
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2, 4));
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
                    EnemyAnimations.Play("deathanimation");
                    PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                    PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2, 4));
                    EnemyDead = true;
                }
            }
        }

        // Dynamite is counted even when turnPlayer.Attack is false, because this check sits
        // outside the melee block.
        if (collisionInfo.gameObject.tag == "Dynamite" && EnemyDead == false)
        {
            Health -= 100;
            gameObject.transform.Translate(0, 0, -1);
            Debug.Log("Attack Zombie Dynamite");
            if (Health <= 0)
            {
                Health = 0;
                BloodParticleSystemFinder = Instantiate(BloodParticleSystem, gameObject.transform.position, gameObject.transform.rotation);
                BloodParticleSystemFinder.transform.parent = gameObject.transform;
                EnemyAnimations.Play("deathanimation");
                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2, 4));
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
                EnemyAnimations.Play("deathanimation");
                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2, 4));
                EnemyDead = true;
            }
        }

        // ShootColt2 deals 30, so 5 hits are needed from 130 (4 hits only reach 120).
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
                EnemyAnimations.Play("deathanimation");
                PlayerPrefs.SetInt("KillingZombiesSave", PlayerPrefs.GetInt("KillingZombiesSave") + 1);
                PlayerPrefs.SetFloat("MoneySave", PlayerPrefs.GetFloat("MoneySave") + Random.Range(2, 4));
                EnemyDead = true;
            }
        }
    }
}
