using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : World
{
    [Fact]
    public void Enemy_TurnsAt50DegreesASecondIntoThePlayersQuadrant()
    {
        // The player at (-5, -5) bears -135 degrees, so the turret has to turn the negative way.
        dynamic enemy = Tank("Enemy", Box("Player", "p", -5, -5));

        Engine.Step(50);
        // 50 steps make one second, so a turn of 50 degrees a second gives a yaw of -50, checked
        // to one decimal place.
        Assert.Equal(-50f, Yaw(enemy.R), 1);
        Engine.Step(200);
        // Five seconds in, the yaw lies somewhere in the quadrant that holds -135, not necessarily
        // on it.
        Assert.InRange(Yaw(enemy.R), -180f, -90f);
    }

    [Fact]
    public void EnemyPLY_TurnsToThePlayerAndSpendsItsOneShot()
    {
        dynamic enemy = Tank("EnemyPLY", Box("Player", "p", 5, 5));

        Engine.Step(60);

        // The player at (5, 5) bears 45 degrees; after 60 steps, 1.2 s, the turret faces it and
        // its one shell is out, leaving TamaKey at 0.
        Assert.Equal(45f, Yaw(enemy.R), 1);
        Assert.Equal(1, Count("tama"));
        Assert.Equal(0, enemy.TamaKey);
    }

    [Fact]
    public void RefctEnemy_FiresWhenTheRayReachesThePlayerOffAWall()
    {
        Box("wall", "kabe", 0, 3.5f, 40, 1);
        // The wall lies ahead at z 3.5 and the player behind at z -5, so only a ray bounced off
        // the wall's face reaches the player.
        dynamic enemy = Tank("RefctEnemy", Box("Player", "p", 0, -5, 40, 2));

        Engine.Step();

        Assert.Equal(1, Count("tama"));
        Assert.Equal(0, enemy.TamaKey);
    }

    [Fact]
    public void Rect2Enemy_FiresWhenTheRayReachesThePlayerAfterTwoWalls()
    {
        Box("wall", "kabe", 3.5f, 0, 1, 40);
        Box("wall", "kabe", -8.55f, 6.5f, 22.9f, 1);
        // The walls at x 3.5 and z 6.5 and the player at (-3, 2.5) are placed so that a 45-degree
        // ray meets each wall once before it reaches the player.
        dynamic enemy = Tank("Rect2Enemy", Box("Player", "p", -3, 2.5f, 2, 2));
        // A muzzle that stays at 45 degrees, so the path is certain: wall, wall, player.
        GameObject muzzle = Obj("muzzle", "Untagged", 0, 0);
        muzzle.transform.rotation = Quaternion.Euler(0, 45, 0);
        enemy.muzzle = muzzle.transform;

        Engine.Step();

        Assert.Equal(1, Count("tama"));
    }

    // Enemy counts the shells under it, so no more than TamaKey fly at once; one that ends frees
    // a shot.
    [Fact]
    public void Enemy_KeepsAtMostTamaKeyShellsInFlight()
    {
        Tank("Enemy", Box("Player", "p", 0, 5, 40, 1));

        Engine.Step(10);
        // Ten steps leave one shell in flight; it leaves at the end of the first of the next five
        // steps, and the freed shot is fired within them, so the count is one again and never two.
        Assert.Equal(1, Count("tama"));
        Object.Destroy(GameObject.FindGameObjectWithTag("tama"));
        Engine.Step(5);
        Assert.Equal(1, Count("tama"));
    }

    // The player at (-5, -5) bears -135 degrees from the tank.
    [Theory]
    [InlineData("Enemy", 45)]
    [InlineData("EnemyPLY", 0)]
    [InlineData("RefctEnemy", 45)]
    [InlineData("Rect2Enemy", 90)]
    public void Turrets_AimWithinTheirArcOfThePlayer(string kind, float arc)
    {
        // tamaKey 0 keeps every tank from firing, so only the turn is tested.
        dynamic enemy = Tank(kind, Box("Player", "p", -5, -5), tamaKey: 0);

        Engine.Step(250);

        // off is the yaw's difference from -135, wrapped into -180..180; the +540 keeps C#'s %
        // from going negative. Yaw 170 gives 305, then 845 % 360 = 125, minus 180 = -55.
        float off = ((Yaw(enemy.R) + 135) % 360 + 540) % 360 - 180;
        // Each kind gets 0.1 degree of slack above its arc.
        Assert.InRange(System.Math.Abs(off), 0, arc + 0.1f);
    }

    // At the first step every turret still looks within 1.4 degrees of +z.
    [Theory]
    [InlineData("Enemy", "front", 1, true)]
    [InlineData("Enemy", "bounce", 1, false)]
    [InlineData("EnemyPLY", "front", 1, true)]
    [InlineData("EnemyPLY", "front", 0, false)]
    [InlineData("EnemyPLY", "bounce", 1, false)]
    [InlineData("RefctEnemy", "front", 1, true)]
    [InlineData("RefctEnemy", "bounce", 0, false)]
    [InlineData("RefctEnemy", "closed", 1, false)]
    [InlineData("Rect2Enemy", "front", 1, true)]
    [InlineData("Rect2Enemy", "bounce", 1, true)]
    [InlineData("Rect2Enemy", "bounce", 0, false)]
    [InlineData("Rect2Enemy", "closed", 1, false)]
    public void Enemies_FireOnlyWithAShotLeftAndARayThatReachesThePlayer(string kind, string layout, int tamaKey, bool fires)
    {
        // This wall at z -8.5 is in every layout. "front" puts the player straight ahead at z 5;
        // "bounce" adds a wall ahead at 3.5 and puts the player behind at z -5; "closed" adds that
        // wall too and puts the player off at (30, 0).
        Box("wall", "kabe", 0, -8.5f, 40, 1);
        if (layout != "front")
        {
            Box("wall", "kabe", 0, 3.5f, 40, 1);
        }
        GameObject player = layout == "front" ? Box("Player", "p", 0, 5, 40, 1)
            : layout == "bounce" ? Box("Player", "p", 0, -5, 40, 2)
            : Box("Player", "p", 30, 0);
        Tank(kind, player, tamaKey);

        Engine.Step();

        // After one step a tank that fires has done so once, with its turret still facing +z.
        Assert.Equal(fires ? 1 : 0, Count("tama"));
    }

    // With nothing behind the player the bounces meet nothing, and the direct sight still fires.
    [Fact]
    public void Rect2Enemy_FiresOnSightWhenItsBouncesMeetNothing()
    {
        Tank("Rect2Enemy", Box("Player", "p", 0, 5, 40, 1));

        Engine.Step();

        Assert.Equal(1, Count("tama"));
    }

    // A muzzle ray that meets nothing has no point to bounce from; the player lies on the same line
    // from the world's origin, where the bounce would start if the miss were taken as a hit.
    [Theory]
    [InlineData("RefctEnemy")]
    [InlineData("Rect2Enemy")]
    public void BouncingEnemies_HoldFireWhenTheMuzzleRayMeetsNothing(string kind)
    {
        GameObject player = Box("Player", "p", 0, 5);
        player.transform.position = new Vector3(0, 0, 5);
        Tank(kind, player).transform.position = new Vector3(10, 1, 0);

        Engine.Step();

        Assert.Equal(0, Count("tama"));
    }

    [Theory]
    [InlineData("Enemy", "Ptama", true)]
    [InlineData("Enemy", "tama", false)]
    [InlineData("EnemyPLY", "Ptama", true)]
    [InlineData("RefctEnemy", "Ptama", true)]
    [InlineData("Rect2Enemy", "Ptama", true)]
    public void Enemies_AreDestroyedOnlyByPlayerShells(string kind, string tag, bool destroyed)
    {
        // The player at (30, 30) stays out of the shell's way, and tamaKey 0 keeps the tank's own
        // shells out of the scene.
        Tank(kind, Box("Player", "p", 30, 30), tamaKey: 0, box: true);
        Shell(tag, 0.5f, 0, new Vector3(-10, 0, 0));

        Engine.Step();

        // Only a Ptama shell removes the tank; after the step's end, Find no longer sees it.
        Assert.Equal(destroyed, GameObject.Find("enemy") == null);
    }

    [Fact]
    public void EnemyBallet_BouncesThenEndsAndGivesEachTankAShotBack()
    {
        GameObject player = Obj("Player", "p", 30, 30);
        dynamic[] tanks = { Tank("EnemyPLY", player, 0), Tank("RefctEnemy", player, 0), Tank("Rect2Enemy", player, 0) };
        tanks[1].kosu = 2;
        Box("wall", "kabe", 3, 5, 1, 10);
        Box("wall", "kabe", -3, 5, 1, 10);
        // Between walls at x -3 and 3, the shell heads right at 10 units a second, 0.2 a step.
        GameObject shell = Shell("tama", 0.1f, 5, new Vector3(10, 0, 0));
        shell.AddComponent<EnemyBallet>();

        Engine.Step(15);
        Assert.False(shell == null);
        // After 15 steps, 3 units of travel, it has met the right wall and its x velocity is
        // flipped to -10.
        Assert.Equal(-10f, shell.GetComponent<Rigidbody>().velocity.x);
        // Steps one frame at a time and stops as soon as the shell is destroyed, which the
        // overloaded == reports as null.
        for (int i = 0; i < 40 && shell != null; i++)
        {
            Engine.Step();
        }

        Assert.True(shell == null);
        // Each tank started with TamaKey 0 and has 1 once the shell is gone.
        Assert.All(tanks, tank => Assert.Equal(1, tank.TamaKey));
    }

    // Lengths, in steps, of the runs of moves on x and z; every step moves 0.05 or not at all.
    static List<int> Legs(GameObject mover, int frames)
    {
        // legs collects finished runs; run[0] counts steps that move on x and run[1] steps that
        // move on z.
        var legs = new List<int>();
        int[] run = new int[2];
        for (int i = 0; i < frames; i++)
        {
            Vector3 before = mover.transform.position;
            Engine.Step();
            Vector3 step = mover.transform.position - before;
            for (int axis = 0; axis < 2; axis++)
            {
                // Rounding to three places absorbs float error; 0.05 a step is 2.5 units a second.
                double d = System.Math.Round(axis == 0 ? step.x : step.z, 3);
                Assert.Contains(d, new[] { -0.05, 0, 0.05 });
                // A run ends at the first still step on its axis; a run still open after the last
                // frame is never added.
                if (d != 0)
                {
                    run[axis]++;
                }
                else if (run[axis] > 0)
                {
                    legs.Add(run[axis]);
                    run[axis] = 0;
                }
            }
        }
        return legs;
    }

    [Fact]
    public void EnemyMove_WandersInWholeSecondLegsWhileThePlayerIsThere()
    {
        Obj("Player", "p", 30, 30);
        GameObject enemy = Obj("enemy", "chara", 0, 0);
        enemy.AddComponent<EnemyMove>();

        List<int> legs = Legs(enemy, 600);

        Assert.NotEmpty(legs);
        // (steps + 1) % 50 in 0..2 allows runs of 49 to 51 steps, or 99 to 101 and so on: whole
        // seconds give or take one step. A run of 48 gives 49 and fails.
        Assert.All(legs, steps => Assert.InRange((steps + 1) % 50, 0, 2));
    }

    [Fact]
    public void EnemyMove_StandsStillWithoutThePlayer()
    {
        GameObject enemy = Obj("enemy", "chara", 0, 0);
        enemy.AddComponent<EnemyMove>();

        Engine.Step(100);

        // Without the player, no step moves it from where it was placed.
        Assert.Equal(new Vector3(0, 1, 0), enemy.transform.position);
    }

    [Fact]
    public void EnemyMovePLY_WandersInLegsUnderASecondEvenWithoutThePlayer()
    {
        GameObject enemy = Obj("enemy", "chara", 0, 0);
        enemy.AddComponent<EnemyMovePLY>();

        List<int> legs = Legs(enemy, 300);

        Assert.NotEmpty(legs);
        // Every run is shorter than 50 steps, one second.
        Assert.All(legs, steps => Assert.InRange(steps, 1, 49));
    }

    // 6 units away with 1.5 s left asks for 6 x 2 / 2.25; 100 away would ask for more than 10.
    [Theory]
    [InlineData(6, 6 * 2 / 2.25f)]
    [InlineData(100, 10)]
    public void Chais_AcceleratesToReachThePlayerInTheTimeLeftAtMost10(float distance, float acceleration)
    {
        Obj("Player", "p", distance, 0);
        GameObject chaser = Obj("chaser", "chara", 0, 0);
        chaser.AddComponent<Rigidbody>();
        Chais chais = chaser.AddComponent<Chais>();

        Engine.Step();
        // After one step the x part of the acceleration matches to three places: 6 x 2 / 2.25 =
        // 5.333 for the near player, the cap of 10 for the far one.
        Assert.Equal(acceleration, chais.acceleration.x, 3);
        Engine.Step(20);
        // Twenty more steps move it along +x without passing the player and never off the x axis.
        Assert.InRange(chaser.transform.position.x, 0.01f, distance);
        Assert.Equal(0f, chaser.transform.position.z);
    }
}
