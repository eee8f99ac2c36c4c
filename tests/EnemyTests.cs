using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests : GameTest
{
    readonly GameObject player;

    public EnemyTests()
    {
        // The player stays at the origin unless a test moves it, 10 units from an enemy placed at
        // (0, 0, 10).
        player = Make("Player", "Player");
        NavMeshOfTwoTriangles(new Vector3(100, 0, 100));
    }

    // Two triangles apart, their corners from c and from c + (30, 0, 0).
    internal static void NavMeshOfTwoTriangles(Vector3 c)
    {
        // With c = (100, 0, 100) the corners are (100, 0, 100), (110, 0, 100) and (100, 0, 110),
        // and the same shifted by 30 in x.
        Vector3 x = new Vector3(10, 0, 0), z = new Vector3(0, 0, 10), d = new Vector3(30, 0, 0);
        Host.SetNavMesh(new[] { c, c + x, c + z, c + d, c + d + x, c + d + z }, new[] { 0, 1, 2, 3, 4, 5 });
    }

    // Within one of the two triangles, not only on an edge of it.
    internal static bool InsideTheNavMesh(Vector3 p, Vector3 c)
    {
        // The strict comparisons leave out the edges, and y must be exactly 0, the height the
        // meshes are built at.
        return new[] { p - c, p - c - new Vector3(30, 0, 0) }.Any(q => q.x > 0 && q.z > 0 && q.x + q.z < 10 && q.y == 0);
    }

    // An enemy as its prefab is made: the manager with its agent, animation and sound, and the blood prefab.
    internal static Component Enemy(Type manager, Vector3 position)
    {
        GameObject enemy = Make("Enemy", "Enemy");
        enemy.transform.position = position;
        Component script = enemy.AddComponent(manager);
        Set(script, "Enemy", enemy);
        Set(script, "EnemyNavMeshAgent", enemy.AddComponent<NavMeshAgent>());
        Set(script, "EnemyAnimations", enemy.AddComponent<Animation>());
        Set(script, "EnemyFollowSound", enemy.AddComponent<AudioSource>());
        // The blood is made a prefab so only its copies enter the scene; a copy is found later as
        // the enemy's first child.
        Set(script, "BloodParticleSystem", Host.MakePrefab(Make("Blood")));
        return script;
    }

    static void Set(object target, string field, object value)
    {
        // The type must have a public instance field of that name; otherwise GetField gives null
        // and the call throws.
        target.GetType().GetField(field).SetValue(target, value);
    }

    // The first of each random choice.
    static void FirstChoices(Component script, int walkOrIdle)
    {
        foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.Name.StartsWith("RandomeAnim")))
        {
            f.SetValue(script, 0);
        }
        Set(script, "WalkOrIdleRandom", walkOrIdle);
    }

    [Theory]
    [InlineData(typeof(BabyZombieManager), "InjuredStance-WalkCycle-L", "IDLE-WatchSeek", "CombatStance-BasePosition-Attack-L", "CombatStance-BasePosition-Dead-L", true)]
    [InlineData(typeof(ButcherManager), "Run", "Idle", "Attack(1)", "Dead", true)]
    [InlineData(typeof(CrazyManager), "Run", "idle", "Attack(1)", "Dead", true)]
    [InlineData(typeof(CreepyGirlManager), "running_inPlace", "sad_idle", "zombie_neck_bite", "kneeling_idle", true)]
    [InlineData(typeof(CreepyMonsterManager), "sleeper_WALK", "sleeper_IDLE", "sleeper_ATTACK1", null, true)]
    [InlineData(typeof(FatManager), "Run", "Idle", "Attack(1)", "Dead", true)]
    [InlineData(typeof(KillerClownManager), "Running", "Idle", "ComboAttack_01", "Dying", true)]
    [InlineData(typeof(MechanicManager), "Run", "Idle", "Attack(1)", "Dead", true)]
    [InlineData(typeof(MeleeZombieOneManager), "WalkForward", "Idle", "Slice", "deathanimation", true)]
    [InlineData(typeof(MeleeZombieTwoManager), "WalkForward", "Idle", "Slice", "deathanimation", true)]
    [InlineData(typeof(MeltyZombieManager), "run", "idle04_new", "attack01", "death", true)]
    [InlineData(typeof(NightmareOneManager), "Creature_armature|Run", "Creature_armature|battle_idle", "Creature_armature|attack_1", "Creature_armature|death_1", true)]
    [InlineData(typeof(NightmareTwoManager), "NC2_Armat|thc2_run", "NC2_Armat|thc2_idle", "NC2_Armat|thc2_attack1", "NC2_Armat|thc2_fall", true)]
    [InlineData(typeof(NightmareThreeManager), "thc3_arma|run_forward", "thc3_arma|idle", "thc3_arma|attack1", "thc3_arma|die1", true)]
    [InlineData(typeof(NightmareFourManager), "thc4_arma|st_run", "thc4_arma|st_idle", "thc4_arma|st_attack1", "thc4_arma|st_death", true)]
    [InlineData(typeof(NightmareFiveManager), "thc5_armature_O|run", "thc5_armature_O|idle", "thc5_armature_O|attack1", "thc5_armature_O|death1", true)]
    [InlineData(typeof(NurseOneManager), "Run", "Idle", "Attack1", "Dead", true)]
    [InlineData(typeof(NurseTwoManager), "run", "idle", "attack_syringe_01", "hit_front", true)]
    [InlineData(typeof(PrisonerManager), "Run", "Idle", "Attack(1)", "Dead", true)]
    [InlineData(typeof(ZourlasManager), "Walk", "idleFacingTHewall", "Attack", null, false)]
    public void EnemiesChaseWanderAttackTakeHitsAndDie(Type manager, string chase, string idle, string attack, string dead, bool handsOnlyWhileAttacking)
    {
        Component script = Enemy(manager, new Vector3(0, 0, 10));
        GameObject enemy = script.gameObject;
        var agent = enemy.GetComponent<NavMeshAgent>();
        var animation = enemy.GetComponent<Animation>();
        var sound = enemy.GetComponent<AudioSource>();
        Frames(1);
        // The choices are overwritten after the first frame, so whatever was drawn then does not
        // steer the rest.
        FirstChoices(script, 0);

        // At 10 units the enemy chases toward the player with its sound on; Mobile.MobileActive
        // mutes the sound.
        Frames(1);
        Assert.True(animation.IsPlaying(chase));
        Assert.True(sound.isPlaying);
        Assert.Equal(player.transform.position, agent.destination);
        Mobile.MobileActive = true;
        Frames(1);
        Assert.False(sound.isPlaying);
        Mobile.MobileActive = false;

        // At 50 units the enemy stands idle and silent, with its own position as its destination.
        player.transform.position = new Vector3(0, 0, 60);
        Frames(1);
        Assert.True(animation.IsPlaying(idle));
        Assert.False(sound.isPlaying);
        Assert.Equal(enemy.transform.position, agent.destination);
        Set(script, "WalkOrIdleRandom", 1);
        // With the walk choice the enemy waits about five seconds. At 240 frames (4.8 s) it still
        // stands; at 255 frames (5.1 s) it heads for a point on the nav mesh.
        Frames(240);
        Assert.Equal(enemy.transform.position, agent.destination);
        Frames(15);
        Assert.True(InsideTheNavMesh(agent.destination, new Vector3(100, 0, 100)));
        Assert.True(animation.IsPlaying(chase));

        // The player is now about 3.2 units off toward +x. After the contact the enemy attacks,
        // faces the player and holds its place.
        player.transform.position = new Vector3(3, 0, 11);
        PlayerHealth.Health = 1000;
        Host.Collide(enemy, player, Contact.Enter);
        Frames(50);
        Assert.True(animation.IsPlaying(attack));
        Assert.True(PlayerHealth.Health < 1000);
        Assert.True(enemy.transform.forward.x > 0.5f);
        Assert.Equal(enemy.transform.position, agent.destination);
        Host.Collide(enemy, player, Contact.Exit);
        Frames(1);
        Assert.True(animation.IsPlaying(chase));

        // Facing +z, a hit pushes the enemy back one unit, from z 10 to 9. For most managers a
        // hand counts only while turnPlayer.Attack is set, and here it is not yet set.
        enemy.transform.rotation = Quaternion.identity;
        Host.Trigger(enemy, Make("Hand", "Hand"), Contact.Enter);
        Assert.Equal(handsOnlyWhileAttacking ? 10 : 9, enemy.transform.position.z, 4);
        enemy.transform.position = new Vector3(0, 0, 10);
        turnPlayer.Attack = true;
        Host.Trigger(enemy, Make("Axe", "Axe"), Contact.Enter);
        Assert.Equal(9, enemy.transform.position.z, 4);

        PlayerPrefs.SetFloat("MoneySave", 100);
        GameObject colt = Make("Shot", "ShootColt2");
        // The loop stops at the first counted kill, so the count shows one kill however many shots
        // it took; 40 only bounds the loop.
        for (int shot = 0; shot < 40 && PlayerPrefs.GetInt("KillingZombiesSave") == 0; shot++)
        {
            Host.Trigger(enemy, colt, Contact.Enter);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("KillingZombiesSave"));
        // A kill adds between 1 and 20 to the 100 saved.
        Assert.InRange(PlayerPrefs.GetFloat("MoneySave"), 101, 120);
        Assert.Equal("Blood(Clone)", enemy.transform.GetChild(0).name);
        Assert.True(dead == null || animation.IsPlaying(dead));
        // A shot at a dead enemy counts no second kill.
        Host.Trigger(enemy, colt, Contact.Enter);
        Assert.Equal(1, PlayerPrefs.GetInt("KillingZombiesSave"));

        // The body stays through 495 frames (9.9 s) and is gone 10 frames later (10.1 s).
        Frames(495);
        Assert.False(sound.isPlaying);
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Frames(10);
        // This comparison uses Unity's equality, under which a destroyed object equals null.
        Assert.True(enemy == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Fact]
    public void EveryNightmareFiveChasesRunningOrWalking()
    {
        // Eight enemies take the random choice eight times; each must be running at speed 4 or
        // walking at 2.5.
        Component[] enemies = Enumerable.Range(0, 8).Select(i => Enemy(typeof(NightmareFiveManager), new Vector3(i, 0, 10))).ToArray();
        Frames(1);
        Assert.All(enemies, e => Assert.True(e.GetComponent<NavMeshAgent>().speed == 4 && e.GetComponent<Animation>().IsPlaying("thc5_armature_O|run")
            || e.GetComponent<NavMeshAgent>().speed == 2.5f && e.GetComponent<Animation>().IsPlaying("thc5_armature_O|walk")));
    }

    [Theory]
    [InlineData(typeof(DeadBodyUnderSomthing), "Idle", "Idle_other")]
    [InlineData(typeof(CorpseDead), "Dead", "shout")]
    public void DeadBodiesPlayOneOfTheirClipsAndSoundOnlyNearThePlayer(Type body, string first, string second)
    {
        GameObject corpse = Make("Corpse");
        // The body is 4 units from the player at the origin; at the 6 units set below, its sound
        // is off.
        corpse.transform.position = new Vector3(0, 0, 4);
        var animation = corpse.AddComponent<Animation>();
        Component script = corpse.AddComponent(body);
        Set(script, "EnemyFollowSound", corpse.AddComponent<AudioSource>());
        var sound = corpse.GetComponent<AudioSource>();
        Frames(1);
        Assert.True(animation.IsPlaying(first) || animation.IsPlaying(second));
        Assert.True(sound.isPlaying);

        Mobile.MobileActive = true;
        Frames(1);
        Assert.False(sound.isPlaying);
        Mobile.MobileActive = false;

        player.transform.position = new Vector3(0, 0, -2);
        Frames(1);
        Assert.False(sound.isPlaying);
    }
}

public class SpawnerTests : GameTest
{
    EnemyManager Spawner(string level, Vector3 navMeshCorner)
    {
        // The level loads first, since loading clears the scene and would remove anything made
        // before it.
        Host.LoadLevel(level);
        Make("Player", "Player").transform.position = new Vector3(20, 0, 20);
        EnemyTests.NavMeshOfTwoTriangles(navMeshCorner);
        var spawner = Add<EnemyManager>("Enemy Manager");
        GameObject zombie = EnemyTests.Enemy(typeof(BabyZombieManager), Vector3.zero).gameObject;
        zombie.name = "Zombie";
        GameObject nurse = EnemyTests.Enemy(typeof(NurseOneManager), Vector3.zero).gameObject;
        nurse.name = "Nurse";
        // Making the enemies prefabs takes them out of the scene, so only spawned copies carry the
        // Enemy tag there.
        spawner.Characters = new[] { Host.MakePrefab(zombie), Host.MakePrefab(nurse) };
        spawner.SpawerParticleSystem = Host.MakePrefab(Make("Spawn Particles", "Particles"));
        return spawner;
    }

    [Fact]
    public void TheSpawnerAddsACopyOfACharacterOnTheNavMeshEveryIntervalUpToTheLevelsCap()
    {
        EnemyManager spawner = Spawner("Metro", new Vector3(20, 0, 20));
        // The first spawn comes at 5 seconds of game time.
        PlayUntil(4.9f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        PlayUntil(5.1f);
        GameObject copy = GameObject.FindGameObjectsWithTag("Enemy").Single();
        Vector3 p = copy.transform.position;
        Assert.Contains(copy.name, new[] { "Zombie(Clone)", "Nurse(Clone)" });
        Assert.True(copy.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(p, spawner.SpawerParticleSystemFinder.transform.position);

        PlayUntil(30);
        // Metro stops at four enemies, though six five-second intervals have passed by 30 seconds.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.True(EnemyTests.InsideTheNavMesh(e.transform.position, new Vector3(20, 0, 20))));
        // Only one particle object exists, moved to each spawn point.
        Assert.Same(spawner.SpawerParticleSystemFinder, GameObject.FindGameObjectsWithTag("Particles").Single());
    }

    [Fact]
    public void InTheCityASpawnFarFromThePlayerIsRemoved()
    {
        // This nav mesh lies hundreds of units from the player at (20, 0, 20), so the spawns by
        // 10.1 s are removed while the particles remain.
        Spawner("City", new Vector3(400, 0, 400));
        PlayUntil(10.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Particles"));
    }

    [Fact]
    public void NothingSpawnsInALevelWithoutSpawning()
    {
        Spawner("House", new Vector3(20, 0, 20));
        PlayUntil(30);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
    }
}
