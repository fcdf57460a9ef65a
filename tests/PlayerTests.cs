/*
 * Drives each player-side script through fixed engine steps on scenes built by the World helpers,
 * then checks what it leaves behind: positions, counts of tagged objects, velocities and shot
 * counters. The tank and its footprints, the turret and its shells, and the two shell scripts are
 * each tested alone. Objects are placed so that a hit or a click happens within a known number of
 * steps.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : World
{
    [Fact]
    public void PlayerTank_DrivesAndDropsAFootprintAtOnceThenEvery035Seconds()
    {
        GameObject foot = Prefab("foot", "ashi");
        foot.AddComponent<FatDes>();
        GameObject player = Box("Player", "p", 0, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlyerTank>().footPrintPrefab = foot;

        // Holding D moves the tank 0.05 along +x each step, so after 1 + 17 + 1 = 19 steps it
        // stands at 19 × 0.05 = 0.95 with z unchanged.
        Input.SetKey(KeyCode.D, true);
        Engine.Step();
        Assert.Equal(0.05f, player.transform.position.x, 3);
        Assert.Equal(1, Count("ashi"));
        Assert.Equal(0.51f, GameObject.FindGameObjectWithTag("ashi").transform.position.y, 3);

        // The first print appears on the first step, and 17 more steps stay under the 0.35 s gap,
        // so the next step brings the second print.
        Engine.Step(17);
        Assert.Equal(1, Count("ashi"));
        Engine.Step();
        Assert.Equal(2, Count("ashi"));
        Assert.Equal(0.95f, player.transform.position.x, 3);
        Assert.Equal(0f, player.transform.position.z, 3);
    }

    [Theory]
    [InlineData("tama", true)]
    [InlineData("Ptama", false)]
    public void PlayerTank_IsDestroyedOnlyByEnemyShells(string tag, bool destroyed)
    {
        GameObject player = Box("Player", "p", 0, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlyerTank>();
        // The shell starts half a unit from the tank and closes at 10 units per second, so it
        // reaches the tank's box within one step.
        Shell(tag, 0.5f, 0, new Vector3(-10, 0, 0));

        Engine.Step();

        Assert.Equal(destroyed, GameObject.Find("Player") == null);
    }

    [Fact]
    public void Footprint_IsGoneThreeSecondsAfterItAppeared()
    {
        GameObject print = Obj("foot", "Untagged", 0, 0);
        print.AddComponent<FatDes>();

        // The print still exists after 149 steps and is gone two steps later, so its three seconds
        // run out at step 150.
        Engine.Step(149);
        Assert.False(print == null);
        Engine.Step(2);
        Assert.True(print == null);
    }

    [Fact]
    public void Ashiato_ClonesTheFootprintAtTheObjectEveryHalfSecond()
    {
        GameObject tank = Obj("tank", "Untagged", 2, 3);
        tank.AddComponent<Ashiato>().footPrintPrefab = Prefab("foot", "ashi");

        // Twenty-four steps fall short of half a second, and the 25th brings the first print,
        // placed exactly at the object.
        Engine.Step(24);
        Assert.Equal(0, Count("ashi"));
        Engine.Step();
        Assert.Equal(new Vector3(2, 1, 3), GameObject.FindGameObjectWithTag("ashi").transform.position);

        // Moving the object checks that each print is cloned where it stands at that moment.
        tank.transform.position = new Vector3(-4, 1, 0);
        Engine.Step(25);
        GameObject[] prints = GameObject.FindGameObjectsWithTag("ashi");
        Assert.Equal(2, prints.Length);
        Assert.Equal(new Vector3(-4, 1, 0), prints[1].transform.position);
    }

    [Fact]
    public void Nosuru_TurnsToTheMouseAndFiresFromTheMuzzleOnClick()
    {
        Nosuru nosuru = Launcher();
        Input.mousePosition = new Vector3(5, 0, 0);
        // With the camera above the origin looking down, a mouse at x = 5 lies toward +x, so after
        // three steps to turn, the yaw reads 90 degrees.
        Engine.Step(3);
        Assert.Equal(90f, Yaw(nosuru.gameObject), 2);

        Input.SetMouseButton(0, true);
        Engine.Step();

        GameObject shell = GameObject.FindGameObjectWithTag("Ptama");
        Assert.Equal(1, Count("Ptama"));
        // The shell leaves the muzzle, one unit ahead of the turret along +x, at 20 units per
        // second along that axis.
        Assert.Equal(20f, shell.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.Equal(1f, shell.transform.position.x, 3);
        Assert.Equal(0f, shell.transform.position.z, 3);
        // The launcher starts with 5 shots, so one is now spent.
        Assert.Equal(4, nosuru.Spownflag);
    }

    [Fact]
    public void Nosuru_FiresNothingWithNoShotsLeft()
    {
        Nosuru nosuru = Launcher();
        nosuru.Spownflag = 0;
        Engine.Step(3);
        Input.SetMouseButton(0, true);
        Engine.Step();

        Assert.Equal(0, Count("Ptama"));
    }

    [Fact]
    public void Ballet_BouncesOffWallsAndGivesItsShotBackWhenItEnds()
    {
        Nosuru nosuru = Launcher();
        nosuru.Spownflag = 4;
        // Walls at x = ±3 that are one unit wide leave inner faces at ±2.5, so the shell moving at
        // 10 from x = 0.1 meets the right wall within 15 steps and turns back.
        Box("wall", "kabe", 3, 5, 1, 10);
        Box("wall", "kabe", -3, 5, 1, 10);
        GameObject shell = Shell("Ptama", 0.1f, 5, new Vector3(10, 0, 0));
        shell.AddComponent<Ballet>();

        Engine.Step(15);
        Assert.False(shell == null);
        Assert.Equal(-10f, shell.GetComponent<Rigidbody>().velocity.x);
        // The shot stays spent while the shell flies and comes back only once the shell is gone.
        Assert.Equal(4, nosuru.Spownflag);

        Engine.Step(30);
        Assert.True(shell == null);
        Assert.Equal(5, nosuru.Spownflag);
    }

    // Each shell gives a shot back when it ends, never above the launcher's or tank's limit.
    [Theory]
    [InlineData("Ptama", "kabe", false)]
    [InlineData("Ptama", "tama", false)]
    [InlineData("Ptama", "chara", true)]
    [InlineData("Ptama", "p", true)]
    [InlineData("Ptama", "MU", true)]
    [InlineData("tama", "kabe", false)]
    [InlineData("tama", "Ptama", false)]
    [InlineData("tama", "chara", true)]
    [InlineData("tama", "p", true)]
    [InlineData("tama", "MU", true)]
    public void Shells_CountWallsAndShellsAsBouncesAndEndAtOnceOnTheRest(string shellTag, string tag, bool ends)
    {
        Nosuru nosuru = Launcher();
        dynamic tank = Tank("EnemyPLY", null);
        Box("target", tag, 0, 5);
        GameObject shell = Shell(shellTag, 0.5f, 5, new Vector3(-10, 0, 0));
        if (shellTag == "Ptama")
        {
            shell.AddComponent<Ballet>();
        }
        else
        {
            shell.AddComponent<EnemyBallet>();
        }

        // Two steps are enough for a shell half a unit from the target box and closing at 10 to
        // touch it.
        Engine.Step(2);

        Assert.Equal(ends, shell == null);
        // Nothing was fired here, so both counters start at their limits and must stay there
        // whether the shell ends or not.
        Assert.Equal(5, nosuru.Spownflag);
        Assert.Equal(1, tank.TamaKey);
    }
}
