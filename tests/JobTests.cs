/*
 * Drives the whole game through text commands, one test per gameplay job, and checks the outcome
 * through scene objects, animator flags and printed sound lines. xUnit makes a new instance for
 * each test, so the constructor reroutes console output and loads the level anew before any
 * command runs. Play empties the captured text, runs each command and returns only what that call
 * printed, which tests search for cues such as sound lines. The static helpers read the level's
 * manager, the first guard and animator bools, and AssertGameOver gathers the checks that the
 * losing tests share.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the game, played through the level as example/ builds it, with the
/// same commands that the example takes.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything printed; Play empties it before each batch of commands.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Set before Game.Load so that anything printed from then on lands in output.
        Console.SetOut(output);
        Game.Load();
    }

    /// <summary>Carries out the commands and returns what they printed.</summary>
    private string Play(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            // A command that Game.Command rejects fails the test at once instead of being skipped.
            Assert.True(Game.Command(command));
        }
        return output.ToString();
    }

    private static GameManager Gm => Level.manager;
    private static bool Flag(GameObject obj, string name) => obj.GetComponent<Animator>().GetBool(name);
    private static EnemyMovement Guard => Level.guards[0].GetComponent<EnemyMovement>();

    private static void AssertGameOver()
    {
        Assert.True(Gm.gameOverScreen.activeSelf);
        Assert.False(Gm.healthSystem.activeSelf || Gm.timerUI.activeSelf || Gm.gameMusic.isPlaying);
        Assert.True(Gm.gameOverAudio.isPlaying);
        // A time scale of 0 freezes play, as on the start menu.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void MenusStartTheGameAndShowTheControls()
    {
        Assert.True(Gm.startMenu.activeSelf && Gm.gameMenu.isPlaying);
        Assert.False(Gm.controlsMenu.activeSelf || Gm.healthSystem.activeSelf || Gm.timerUI.activeSelf
            || Gm.gameOverScreen.activeSelf || Gm.missionCompleteScreen.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Play("click Controls");
        Assert.True(Gm.controlsMenu.activeSelf && !Gm.startMenu.activeSelf);
        Play("click Back", "click Start");
        Assert.False(Gm.startMenu.activeSelf || Gm.controlsMenu.activeSelf || Gm.gameMenu.isPlaying);
        Assert.True(Gm.healthSystem.activeSelf && Gm.timerUI.activeSelf && Gm.gameMusic.isPlaying);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void WalkingJumpsAndLandsAgain()
    {
        Play("click Start", "hold 1 W");
        // One second of W from the start brings the player to z = -18, checked to one decimal
        // place.
        Assert.Equal(-18f, Level.player.transform.position.z, 1);
        Assert.Equal(1f, Level.player.GetComponent<Animator>().GetFloat("Vertical"));
        Play("hold 0.25 D Space");
        Assert.True(Level.player.transform.position.y > 2f);
        // Holding D turns the player to about 90 degrees of yaw; the bound of 90.01 leaves room
        // for rounding.
        Assert.InRange(Level.player.transform.eulerAngles.y, 80f, 90.01f);
        Play("hold 1.5");
        Assert.Equal(1f, Level.player.transform.position.y, 3);
    }

    [Fact]
    public void CrouchingSlowsThePlayerUntilCIsLetGo()
    {
        Play("click Start", "hold 1 C W");
        Assert.True(Flag(Level.player, "isHiding"));
        // The expected z comes to -30 + 0.375 + 2.90625 = -26.71875, written as 12 times 1/32 plus
        // 3 times 31/32, and is checked to two decimals.
        Assert.Equal(-30f + 12f / 32f + 3f * 31f / 32f, Level.player.transform.position.z, 2);
        Play("hold 0.5 W");
        Assert.False(Flag(Level.player, "isHiding"));
        // Once C is let go, the flag clears and half a second more of walking brings z to -21.
        Assert.Equal(-21f, Level.player.transform.position.z, 1);
    }

    [Fact]
    public void TimerCountsDownOnlyInPlayAndEndsTheGame()
    {
        // Before Start, two seconds pass and the clock still shows its full minute.
        Play("hold 2");
        Assert.Equal("Timer : 1:0", Level.timer.text);
        Play("click Start", "hold 1");
        Assert.Equal("Timer : 0:59", Level.timer.text);
        // At 59.9 s there is no game over yet; 0.2 s more passes the 60 s mark and prints it.
        Assert.DoesNotContain("GameOver!", Play("hold 58.9"));
        Assert.Contains("GameOver!", Play("hold 0.2"));
        AssertGameOver();
    }

    [Fact]
    public void GuardPatrolsBetweenItsWaypoints()
    {
        Play("click Start", "hold 4");
        Assert.True(Flag(Level.guards[0], "isMoving"));
        float outward = Level.guards[0].transform.position.z;
        Play("hold 4");
        // Four seconds later the guard is more than 7 units further along z; four after that it
        // has come back past that earlier point.
        Assert.True(Level.guards[0].transform.position.z > outward + 7f);
        Play("hold 4");
        Assert.True(Flag(Level.guards[0], "isMoving"));
        Assert.True(Level.guards[0].transform.position.z < outward);
    }

    [Fact]
    public void GuardSpotsChasesAndShootsThePlayer()
    {
        string seen = Play("click Start", "hold 1 W");
        Assert.Contains("Sound: Alert", seen);
        Assert.True(Flag(Level.guards[0], "isAlert") && Flag(Level.guards[0], "isShooting") && Guard.isClose);
        Play("hold 1");
        Assert.False(Flag(Level.guards[0], "isAlert"));
        Assert.Equal(2f, Level.guards[0].GetComponent<Animator>().speed);
        // Steps in 1/32 s until a shot is heard; needing more than 64 steps, two seconds, fails
        // the test.
        for (int frame = 0; !Play("hold 0.03125").Contains("Sound: Bullet fire"); frame++)
        {
            Assert.True(frame < 64);
        }
        GameObject bullet = GameObject.Find("Bullet(Clone)");
        float z = bullet.transform.position.z;
        Play("hold 0.0625");
        // 0.0625 s later the bullet has moved 0.625 toward -z, which is 10 units per second.
        Assert.Equal(z - 0.625f, bullet.transform.position.z, 3);
    }

    [Fact]
    public void BulletTakesAHeartAndEndsTheGame()
    {
        Play("click Start", "hold 1 W", "hold 3");
        AssertGameOver();
        // Of three hearts, only the last turns black after one hit.
        Assert.Equal(new[] { Color.red, Color.red, Color.black }, Level.hearts.Select(h => h.color));
    }

    [Fact]
    public void GuardTouchingThePlayerEndsTheGame()
    {
        Play("click Start", "hold 1.5 W");
        AssertGameOver();
        // Contact ends the game without costing a heart.
        Assert.All(Level.hearts, h => Assert.Equal(Color.red, h.color));
    }

    [Fact]
    public void HidingEndsTheChase()
    {
        Play("click Start", "hold 1 W");
        Assert.True(Guard.isClose);
        Play("hold 0.25 D");
        Assert.False(Guard.isClose);
    }

    [Fact]
    public void DefeatingBothGuardsShowsTheDoor()
    {
        string first = Play("click Start", "hold 0.25 A", "hold 1.75 W");
        Assert.Contains("The Enemies are still here!", first);
        Assert.True(Flag(Level.player, "isAttacking"));
        Assert.False(Level.door.activeSelf);
        Play("hold 1");
        // Assert.False takes a bool here, so the first guard object must test false once the
        // attack has played out.
        Assert.False(Level.guards[0]);
        Assert.Contains("Yeah! Got one!", Play("hold 4"));
        Assert.True(Level.door.activeSelf);
    }

    [Fact]
    public void BossKeepsTurningAndBack()
    {
        Play("click Start", "hold 8");
        string[] flags = { "isRotating", "isFacingOpposite", "isRotatingAgain" };
        var seen = flags.ToDictionary(f => f, f => "");
        for (int step = 0; step < 28; step++)
        {
            Play("hold 0.25");
            foreach (string flag in flags)
            {
                seen[flag] += Flag(Level.boss, flag) ? "1" : "0";
            }
        }
        // Assert.Matches is not anchored, so each flag passes if its 28 quarter-second samples
        // hold a 1 followed later by a 0: set, then cleared, within 7 s.
        Assert.All(seen.Values, values => Assert.Matches("1+0+", values));
    }

    [Fact]
    public void BossSightArmsBothSpawnsForFiveSeconds()
    {
        Play("click Start", "hold 0.5 D", "hold 3 W", "hold 0.5 S");
        Assert.True(Flag(Level.boss, "isAttacking"));
        // Splitting on the cue and subtracting one counts its occurrences: two shots in each of
        // the first two 2-second spans, then none after the 5 s are up.
        Assert.Equal(2, Play("hold 2").Split("Sound: Bullet fire").Length - 1);
        Assert.Equal(2, Play("hold 2").Split("Sound: Bullet fire").Length - 1);
        Play("hold 1");
        Assert.False(Flag(Level.boss, "isAttacking"));
        Assert.DoesNotContain("Bullet fire", Play("hold 3"));
    }

    [Fact]
    public void TouchingTheBossShowsTheDoorAndRemovesIt()
    {
        Assert.Contains("Sound: Attack", Play("click Start", "hold 0.75 D", "hold 3.75 W", "hold 0.25 A"));
        Assert.True(Level.door.activeSelf);
        Play("hold 1");
        Assert.False(Level.boss);
    }

    [Fact]
    public void GoalDoorCompletesTheMission()
    {
        Play("click Start", "hold 0.75 D", "hold 3.75 W", "hold 0.25 A", "hold 0.5 A");
        Assert.Contains("Sound: Door", Play("hold 0.5 W"));
        Assert.True(Flag(Level.door, "isOpening"));
        Play("hold 2");
        Assert.True(Gm.missionCompleteScreen.activeSelf && Gm.victoryMusic.isPlaying);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void RestartLoadsTheLevelAnewAndExitQuits()
    {
        Play("click Start", "hold 1 W", "hold 3", "click Restart");
        Assert.True(Gm.startMenu.activeSelf);
        Assert.All(Level.hearts, h => Assert.Equal(Color.red, h.color));
        Assert.Equal("Timer : 1:0", Level.timer.text);
        // Restart returns the first guard to its starting point, (-1, 1, -11).
        Assert.Equal(new Vector3(-1f, 1f, -11f), Level.guards[0].transform.position);
        Assert.True(Level.boss && Level.guards[1]);
        Play("click Start", "hold 1.5 W", "click Exit");
        Assert.True(Application.quitRequested);
    }
}
