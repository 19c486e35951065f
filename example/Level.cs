/*
 * Builds the level's objects in code and wires them together: ground, the GameManager with its UI
 * and sounds, the countdown, player, bullet prefab, goal door, two guards, the boss and a hiding
 * spot. Inspect fills the scripts' fields by reflection, and the static fields keep the handles
 * that Game reads. The order of steps matters: manager must exist before Sound runs, and player
 * and door must exist before Guard runs, since both read those static fields. LoadScene clears
 * every object before calling Build, so each load replaces every handle with new objects.
 */
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds the level in code, as its scene would: objects, components and inspector fields. The
/// camera faces +Z, so W walks toward +Z and D toward +X.
/// </summary>
public static class Level
{
    /// <summary>
    /// The player's groundMask is 1 &lt;&lt; 8 = 256, the bit of this layer alone.
    /// </summary>
    public const int GroundLayer = 8;
    public static GameManager manager;
    public static Image[] hearts;
    public static TextMeshProUGUI timer;
    public static GameObject player, boss, door;
    public static GameObject[] guards;

    public static void Build()
    {
        // Centred at y -0.5 and 1 high, so the top face lies at y 0.
        GameObject ground = Make("Ground", new Vector3(0f, -0.5f, 0f));
        ground.layer = GroundLayer;
        Box(ground, new Vector3(200f, 1f, 200f), false);

        manager = Make("GameManager", Vector3.zero).AddComponent<GameManager>();
        GameObject health = Make("Health", Vector3.zero, manager.transform);
        // Three hearts, Heart 1 to Heart 3, all red; the health of 3 below matches their count.
        hearts = Enumerable.Range(1, 3).Select(i => Make("Heart " + i, Vector3.zero, health.transform).AddComponent<Image>()).ToArray();
        foreach (Image heart in hearts)
        {
            heart.color = Color.red;
        }
        // HealthCounter gets the same array that Game's Screen reads the colours from.
        Inspect(health.AddComponent<HealthCounter>(), ("playerHealth", 3), ("hearts", hearts));
        GameObject timerUI = Make("Timer", Vector3.zero, manager.transform);
        // The manager's timerUI is the Timer holder, while TimerScript gets its text child.
        timer = Make("Timer text", Vector3.zero, timerUI.transform).AddComponent<TextMeshProUGUI>();
        Inspect(manager, ("startMenu", Make("Start menu", Vector3.zero, manager.transform)),
            ("controlsMenu", Make("Controls", Vector3.zero, manager.transform)), ("healthSystem", health), ("timerUI", timerUI),
            ("gameOverScreen", Make("Game over", Vector3.zero, manager.transform)),
            ("missionCompleteScreen", Make("Mission complete", Vector3.zero, manager.transform)),
            ("gameMenu", Sound("Menu music")), ("gameMusic", Sound("Game music")), ("gameOverAudio", Sound("Game over music")),
            ("victoryMusic", Sound("Victory music")), ("attackSFX", Sound("Attack")), ("doorSFX", Sound("Door")),
            ("alertSFX", Sound("Alert")), ("bulletFireSFX", Sound("Bullet fire")));
        Inspect(Make("Countdown", Vector3.zero).AddComponent<TimerScript>(), ("gm", manager), ("timerUI", timer));

        player = Make("Player", new Vector3(0f, 1f, -30f), tag: "Player");
        Animator playerAnim = player.AddComponent<Animator>();
        Inspect(player.AddComponent<ThirdPersonController>(), ("gm", manager), ("controller", player.AddComponent<CharacterController>()),
            ("playerAnim", playerAnim), ("cam", Make("Camera", new Vector3(0f, 10f, -45f)).transform),
            ("groundCheck", Make("Ground check", new Vector3(0f, -1f, 0f), player.transform).transform), ("groundMask", (LayerMask)(1 << GroundLayer)));

        // The prefab stays inactive; Instantiate makes live copies of it.
        GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
        // Set inactive before any component is added. Attach only calls Awake on active objects,
        // and Frame skips inactive ones, so the prefab's scripts never run and its colliders take
        // no part in collisions.
        bullet.SetActive(false);
        bullet.AddComponent<BulletLifetime>();
        Box(bullet, new Vector3(0.3f, 0.3f, 0.3f), false);
        // A solid and a trigger box of one size. Against a solid box the bullet raises both
        // OnCollisionEnter and OnTriggerEnter; against a trigger, each box raises OnTriggerEnter.
        Box(bullet, new Vector3(0.3f, 0.3f, 0.3f), true);
        bullet.AddComponent<MeshRenderer>();
        bullet.AddComponent<DamageController>().bulletDamage = 1;

        door = Make("Goal door", new Vector3(0f, 1f, 20f));
        Box(door, new Vector3(2f, 2f, 2f), true);
        Inspect(door.AddComponent<GoalDoorInteraction>(), ("gm", manager), ("doorAnim", door.AddComponent<Animator>()));

        // Enemy walks x -1 from z -14 to 6 and starts at -11; Enemy2 walks x -5 from 6 to -14 and
        // starts at 3.
        guards = new[] { Guard("Enemy", -1f, -14f, 6f, bullet, playerAnim), Guard("Enemy2", -5f, 6f, -14f, bullet, playerAnim) };

        boss = Make("Boss", new Vector3(6f, 1f, 14f));
        boss.AddComponent<Animator>();
        Inspect(boss.AddComponent<BossMovement>(), ("targetObject", player.transform));
        Box(boss, new Vector3(2f, 2f, 2f), true);
        Inspect(boss.AddComponent<BossDefeat>(), ("playerAnim", playerAnim), ("doorGoal", door), ("gm", manager));
        // The boss gets a sight box and two spawns, at x -1 and 1, each with its own shooting
        // script.
        GameObject bossSight = Sight(boss), left = Spawn(boss, -1f), right = Spawn(boss, 1f);
        Inspect(bossSight.AddComponent<BossLineOfSight>(), ("bulletSpawn1", left), ("bulletSpawn2", right));
        Inspect(left.AddComponent<BossShooting>(), ("gm", manager), ("bulletSpawn", left.transform), ("bullet", bullet));
        Inspect(right.AddComponent<BossShooting2>(), ("gm", manager), ("bulletSpawn", right.transform), ("bullet", bullet));

        GameObject hidingSpot = Make("Hiding spot", new Vector3(3f, 1f, -18f));
        Box(hidingSpot, new Vector3(2f, 2f, 2f), true);
        hidingSpot.AddComponent<PlayerHiding>();
    }

    /// <summary>A guard on a lane at x, patrolling from z fromZ to toZ and looking toward -Z; it starts 3 units off fromZ.</summary>
    private static GameObject Guard(string name, float x, float fromZ, float toZ, GameObject bullet, Animator playerAnim)
    {
        // Sign picks the lane's direction: for fromZ -14 and toZ 6 it is 1, so the start is -11.
        // If fromZ equals toZ it is 0, and the guard starts on fromZ.
        GameObject guard = Make(name, new Vector3(x, 1f, fromZ + 3f * System.Math.Sign(toZ - fromZ)), tag: "Enemy");
        guard.AddComponent<NavMeshAgent>().speed = 2f;
        guard.AddComponent<Animator>();
        Box(guard, new Vector3(1f, 2f, 1f), false);
        // A solid 1 by 1 body inside a 4 by 4 trigger.
        Box(guard, new Vector3(4f, 2f, 4f), true);
        // numberOfEnemies is 2, the count of guards that Build makes.
        Inspect(guard.AddComponent<EnemyMovement>(), ("gm", manager), ("targetObject", player.transform), ("numberOfEnemies", 2),
            ("waypoints", new[] { Waypoint(guard, x, fromZ), Waypoint(guard, x, toZ) }));
        Inspect(guard.AddComponent<EnemyDefeat>(), ("playerAnim", playerAnim), ("doorGoal", door), ("gm", manager));
        // The attack range sits 8 units to the front (-Z) and is 16 deep and 6 wide, so it covers
        // 0 to 16 units ahead.
        GameObject range = Make("Attack range", new Vector3(0f, 0f, -8f), guard.transform), spawn = Spawn(guard, 0f);
        Box(range, new Vector3(6f, 2f, 16f), true);
        Inspect(range.AddComponent<EnemyAttack>(), ("bulletSpawn", spawn));
        Inspect(spawn.AddComponent<EnemyShooting>(), ("gm", manager), ("bulletSpawn", spawn.transform), ("bullet", bullet));
        // The sight gets the range object itself, not its EnemyAttack component.
        Inspect(Sight(guard).AddComponent<EnemyLineOfSight>(), ("gm", manager), ("enemyAttack", range));
        return guard;
    }

    private static GameObject Waypoint(GameObject guard, float x, float z)
    {
        GameObject waypoint = Make("Waypoint", new Vector3(x, 1f, z), tag: "Waypoint");
        Box(waypoint, new Vector3(0.5f, 0.5f, 0.5f), true);
        waypoint.AddComponent<WaypointScript>().enemy = guard;
        return waypoint;
    }

    /// <summary>A sight cone: a 2 by 6 trigger box 2 to 8 units in front (-Z).</summary>
    private static GameObject Sight(GameObject owner)
    {
        // Placed in the owner's local space, so the cone turns with its owner.
        GameObject sight = Make("Sight", new Vector3(0f, 0f, -5f), owner.transform);
        Box(sight, new Vector3(2f, 2f, 6f), true);
        sight.AddComponent<MeshRenderer>();
        return sight;
    }

    /// <summary>A bullet spawn turned so that the bullets' local -Y flies toward -Z.</summary>
    private static GameObject Spawn(GameObject owner, float x)
    {
        // One unit in front of the owner, shifted sideways by x.
        GameObject spawn = Make("Bullet spawn", new Vector3(x, 0f, -1f), owner.transform);
        spawn.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
        return spawn;
    }

    private static GameObject Make(string name, Vector3 localPosition, Transform parent = null, string tag = "Untagged")
    {
        // The parent is set before localPosition, so the position is relative to the parent; for a
        // root object it is the world position.
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.parent = parent;
        obj.transform.localPosition = localPosition;
        return obj;
    }

    /// <summary>
    /// Needs manager to be set, which Build does before the first call.
    /// </summary>
    private static AudioSource Sound(string name) => Make(name, Vector3.zero, manager.transform).AddComponent<AudioSource>();

    private static void Box(GameObject obj, Vector3 size, bool isTrigger)
    {
        // Each call adds another collider, so an object may hold several.
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
    }

    /// <summary>Sets inspector fields by name, the private [SerializeField] ones too.</summary>
    private static void Inspect(Component part, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
        {
            // AddComponent has already called Awake on an active object, so these values are first
            // seen in Start, which the next frame runs. A wrong name makes GetField give null and
            // the call throw, and a value of the wrong type makes SetValue throw. Private fields
            // of a base class are not found.
            part.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(part, value);
        }
    }
}
