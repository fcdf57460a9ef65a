// The host's part, played on the stand-in for the engine: builds the scenes in code, as the
// editor's files would hold them, then plays stage 1 with scripted input and prints what happens.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Added in this order, the scenes get build indices 0, 1 and 2; each lambda builds its scene only
// when that scene is loaded.
SceneManager.AddScene("Start", () => new GameObject("title").AddComponent<StageSelect>());
SceneManager.AddScene("main1", () => Stage(false));
SceneManager.AddScene("main2", () => Stage(true));

// LoadScene only asks; the scene is built at the end of the next Engine.Step, so that step has to
// come before the name is read.
SceneManager.LoadScene("Start");
Engine.Step();
Console.WriteLine($"scene loaded: {SceneManager.GetActiveScene().name}");
// The stage-1 button's click.
GameObject.Find("title").GetComponent<StageSelect>().Select(1);
// Any load Select asked for happens at the end of this step, after the title's Start and Update.
Engine.Step();
Console.WriteLine($"scene loaded: {SceneManager.GetActiveScene().name}");

int frame = 0;
Input.SetKey(KeyCode.D, true);
Play(20);
Input.SetKey(KeyCode.D, false);
Vector3 enemy = GameObject.FindGameObjectWithTag("chara").transform.position;
Vector3 eye = Camera.main.transform.position;
// ScreenPointToRay offsets the ray one world unit per pixel from the camera's x and z, so camera
// (0, 20, 0) and tank (2, 1, 5) give (2, 5), a ray straight above the tank.
Input.mousePosition = new Vector3(enemy.x - eye.x, enemy.z - eye.z, 0);
Input.SetMouseButton(0, true);
Play(400);

// Update is sent even while time is paused, so this one step sees the key and builds any scene it
// asks for before the print.
KeyCode key = GameObject.Find("Player") == null ? KeyCode.R : KeyCode.N;
Input.SetKey(key, true);
Engine.Step();
Console.WriteLine($"pressed {key}: scene loaded: {SceneManager.GetActiveScene().name}");

// Runs frames until they are done or the stage ends, a line every ten frames and at the end.
void Play(int frames)
{
    // Stops early once timeScale is 0; the step that paused is still printed, since the check
    // below sees the pause.
    for (int i = 0; i < frames && Time.timeScale > 0; i++)
    {
        Engine.Step();
        frame++;
        if (frame % 10 == 0 || Time.timeScale == 0)
        {
            GameObject player = GameObject.Find("Player"), r = GameObject.Find("R");
            string place = player == null ? "gone" : $"({player.transform.position.x:0.00}, {player.transform.position.z:0.00})";
            string shots = r == null ? "-" : r.GetComponent<Nosuru>().Spownflag.ToString();
            Console.WriteLine($"frame {frame}: player {place}, shots left {shots}, shells {Count("Ptama") + Count("tama")}, " +
                $"footprints {Count("Footprint")}, enemy tanks {Count("chara")}, {(Time.timeScale == 0 ? "paused" : "running")}");
        }
    }
}

// Counts only live objects, so inactive prefabs and objects already destroyed are left out.
static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

// Every object stands at y 1, with x and z as world places even under a parent; a positive size
// adds a cube collider of that side.
static GameObject Thing(string name, string tag, float x, float z, Transform parent = null, float size = 0)
{
    GameObject o = new GameObject(name) { tag = tag };
    o.transform.SetParent(parent);
    o.transform.position = new Vector3(x, 1, z);
    if (size > 0)
    {
        o.AddComponent<Collider>().size = new Vector3(size, size, size);
    }
    return o;
}

// While inactive the object gets no messages or physics and is not found, but Instantiate makes
// active copies of it.
static GameObject Prefab(GameObject o)
{
    o.SetActive(false);
    return o;
}

static GameObject Shell(string tag)
{
    GameObject shell = Thing("shell", tag, 0, 0, null, 0.3f);
    shell.AddComponent<Rigidbody>();
    return shell;
}

// A stage: camera, End, Pointer, four walls, the player tank and one enemy tank.
static void Stage(bool reflecting)
{
    Thing("Main Camera", "MainCamera", 0, 0).AddComponent<Camera>().transform.position = new Vector3(0, 20, 0);
    new GameObject("End").AddComponent<End>();
    new GameObject("Pointer").AddComponent<Pointer>().cursor = new Texture2D(32, 32);
    // Walls at ±8, one unit thick, enclose a 15 by 15 floor between their inner faces at ±7.5.
    Thing("wall", "kabe", 0, 8).AddComponent<Collider>().size = new Vector3(17, 2, 1);
    Thing("wall", "kabe", 0, -8).AddComponent<Collider>().size = new Vector3(17, 2, 1);
    Thing("wall", "kabe", 8, 0).AddComponent<Collider>().size = new Vector3(1, 2, 17);
    Thing("wall", "kabe", -8, 0).AddComponent<Collider>().size = new Vector3(1, 2, 17);

    GameObject footprint = Thing("footprint", "Footprint", 0, 0);
    footprint.AddComponent<FatDes>();
    GameObject player = Thing("Player", "p", 0, -5, null, 1);
    player.AddComponent<Rigidbody>();
    player.AddComponent<PlyerTank>().footPrintPrefab = Prefab(footprint);
    GameObject r = Thing("R", "Untagged", 0, -5, player.transform);
    Nosuru nosuru = r.AddComponent<Nosuru>();
    nosuru.muzzle = Thing("muzzle", "Untagged", 0, -4, r.transform).transform;
    nosuru.bullet = Shell("Ptama");
    nosuru.bullet.AddComponent<Ballet>();
    Prefab(nosuru.bullet);

    GameObject tank = Thing("enemy", "chara", 0, 5, null, 1);
    GameObject turret = Thing("turret", "Untagged", 0, 5, tank.transform);
    GameObject bullet = Shell("tama");
    bullet.AddComponent<EnemyBallet>();
    // dynamic lets the field assignments below work on either class, matched by name at run time;
    // the cast only gives the conditional a type.
    dynamic enemy = reflecting ? tank.AddComponent<RefctEnemy>() : (MonoBehaviour)tank.AddComponent<EnemyPLY>();
    if (reflecting)
    {
        tank.AddComponent<EnemyMovePLY>();
    }
    // These fields are set after Awake but before Start, which the next step sends.
    enemy.bullet = Prefab(bullet);
    enemy.muzzle = Thing("muzzle", "Untagged", 0, 6, turret.transform).transform;
    enemy.R = turret;
    enemy.PlayerPos = player;
    enemy.EnemyPos = tank;
}
