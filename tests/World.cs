using UnityEngine;
using Xunit;

// The engine's scene is one static world, so the tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and makes the few objects its job needs, as a scene would.
/// </summary>
public abstract class World
{
    protected World()
    {
        Engine.Reset();
    }

    // An object at (x, 1, z), the height the scripts cast their rays at.
    protected static GameObject Obj(string name, string tag, float x, float z)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, 1, z);
        return o;
    }

    protected static GameObject Box(string name, string tag, float x, float z, float width = 1, float depth = 1)
    {
        GameObject o = Obj(name, tag, x, z);
        o.AddComponent<Collider>().size = new Vector3(width, 2, depth);
        return o;
    }

    protected static GameObject Shell(string tag, float x, float z, Vector3 velocity)
    {
        GameObject shell = Box("shell", tag, x, z, 0.2f, 0.2f);
        shell.AddComponent<Rigidbody>().velocity = velocity;
        return shell;
    }

    protected static GameObject Prefab(string name, string tag)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.SetActive(false);
        return o;
    }

    protected static GameObject Child(GameObject parent, string name, float ahead)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent.transform);
        o.transform.localPosition = new Vector3(0, 0, ahead);
        return o;
    }

    // The player's turret "R" under a camera that looks down on it, firing shells tagged "Ptama".
    protected static Nosuru Launcher()
    {
        Obj("camera", "MainCamera", 0, 0).AddComponent<Camera>().transform.position = new Vector3(0, 10, 0);
        GameObject shell = Prefab("shell", "Ptama");
        shell.AddComponent<Rigidbody>();
        GameObject r = Obj("R", "Untagged", 0, 0);
        Nosuru nosuru = r.AddComponent<Nosuru>();
        nosuru.bullet = shell;
        nosuru.muzzle = Child(r, "muzzle", 1).transform;
        return nosuru;
    }

    // An enemy tank at the origin tagged "chara", its turret holding a muzzle one unit ahead.
    protected static dynamic Tank(string kind, GameObject player, int tamaKey = 1, bool box = false)
    {
        GameObject tank = box ? Box("enemy", "chara", 0, 0) : Obj("enemy", "chara", 0, 0);
        GameObject turret = Child(tank, "turret", 0);
        GameObject shell = Prefab("shell", "tama");
        shell.AddComponent<Rigidbody>();
        dynamic enemy = kind switch
        {
            "Enemy" => tank.AddComponent<Enemy>(),
            "EnemyPLY" => (MonoBehaviour)tank.AddComponent<EnemyPLY>(),
            "RefctEnemy" => tank.AddComponent<RefctEnemy>(),
            _ => tank.AddComponent<Rect2Enemy>()
        };
        enemy.bullet = shell;
        enemy.muzzle = Child(turret, "muzzle", 1).transform;
        enemy.R = turret;
        enemy.PlayerPos = player;
        enemy.TamaKey = tamaKey;
        if (kind != "Enemy")
        {
            enemy.EnemyPos = tank;
        }
        return enemy;
    }

    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    protected static float Yaw(GameObject o) => Mathf.Atan2(o.transform.forward.x, o.transform.forward.z) * Mathf.Rad2Deg;
}
