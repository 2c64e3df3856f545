/*
 * Each test rebuilds the level from a cleared engine, captures Debug output in log and finds the
 * first human, then drives frames with Level.Run and checks the bull, the humans and the static
 * Constants. RunUntil advances one frame at a time and fails once 900 frames, 15 seconds at 60
 * frames a second, pass without the condition.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's state is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    readonly StringWriter log = new();
    readonly Bear bear;
    readonly Transform human;

    public LevelTests()
    {
        // Engine.Clear empties the scene, coroutines, contacts and PlayerPrefs; Build then calls
        // Constants.Reset.
        Engine.Clear();
        // Debug writes to Console.Error, so the log gathers every PlayOneShot and error line.
        Console.SetError(log);
        bear = Level.Build();
        // Find takes the first match in scene order, the human built at z 8; the enemy template of
        // the same name is out of the scene.
        human = GameObject.Find("Human").transform;
    }

    Vector3 Position => bear.transform.position;
    float Heading => bear.transform.eulerAngles.y;
    void Turn(float heading) => bear.transform.eulerAngles = new Vector3(0, heading, 0);

    void RunUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 900);
            Level.Run("-", 1);
        }
    }

    [Fact]
    public void DisableAdsTurnsAdsOffAndTheRestoreButtonWaitsForUnlocked()
    {
        Constants.DisableAds();
        Assert.False(Constants.isAdsEnabled || Constants.isRestoreButtonDisabled());
        PlayerPrefs.SetInt("unlocked", 1);
        Assert.True(Constants.isRestoreButtonDisabled());
    }

    [Fact]
    public void WithMusicAndNoInputTheBullKillsAHumanSpeedsUpAtTheCheckpointAndDiesOnTheFence()
    {
        PlayerPrefs.SetInt("MusicValue", 1);
        Level.Run("-");
        Assert.Equal((0, 1, 2.5f, 5), (Position.x, Position.y, Position.z, bear.BearObject.animation["BullRunning"].speed));
        Assert.True(bear.audio.isPlaying);

        RunUntil(() => Constants.totalCoins == 1);
        Component[] limbs = human.GetComponentsInChildren(typeof(Rigidbody));
        Assert.All(limbs, limb => Assert.False(limb.rigidbody.isKinematic));
        Assert.True(GameObject.FindGameObjectsWithTag("Humans").Length == 3 && log.ToString().Contains("PlayOneShot Hit"));
        float z = human.position.z;
        Level.Run("-", 31);
        Assert.True(human.position.z < z && GameObject.Find("Blood") == null); // it turned back from its first node
        Level.Run("-", 30);
        Assert.All(limbs, limb => Assert.True(limb.rigidbody.isKinematic));
        Assert.True(human.gameObject.animation.IsPlaying("Move_Sprint450"));

        RunUntil(() => bear.speedincrement == 3);
        z = Position.z;
        Level.Run("-");
        // At speedincrement 3 one second covers 5.5 along z instead of 2.5, checked to two
        // decimals.
        Assert.Equal(z + 5.5f, Position.z, 2);

        RunUntil(() => Constants.isGameOver);
        z = Position.z;
        Assert.True(bear.BearObject.animation.IsPlaying("BullSitting") && !Constants.isMissionFailed);
        Level.Run("-", 61);
        Assert.True(Position.z == z && Constants.isMissionFailed);
        PlayerPrefs.SetInt("MusicValue", 2);
        Level.Run("-", 1);
        Assert.False(bear.audio.isPlaying);
    }

    [Fact]
    public void BuildingsAheadSteerTheBullAwayAndAnythingElseResetsTheSteer()
    {
        Turn(60);
        Level.Run("-", 1);
        Assert.True(Heading < 60);
        Turn(-60);
        Level.Run("B", 4); // a touch, on the joystick, keeps the steer built up
        Assert.True(Heading > -59);
        new GameObject("Crate").AddComponent<Collider>().transform.position = Position + bear.transform.forward * 2 + new Vector3(0, 5, 0);
        float heading = Heading;
        Level.Run("B", 1);
        Assert.Equal(heading, Heading);
    }

    [Fact]
    public void ButtonsTurnTheBullFasterTheLongerHeldButNotAfterGameOver()
    {
        Level.Run("R", 6);
        float firstTurn = Heading;
        Level.Run("R", 6);
        // Six more frames of R turn by more than twice the first six, so the turn rate grows while
        // held.
        Assert.True(firstTurn > 0 && Heading > 2 * firstTurn);
        Level.Run("L", 30);
        Assert.True(Heading < 0);
        Constants.isGameOver = true;
        float heading = Heading;
        Level.Run("R", 10);
        Assert.Equal(heading, Heading);
    }

    [Fact]
    public void TheJoystickPullsTheBullBackAndAJumpLandsOnTheGround()
    {
        Level.Run("B");
        Assert.Equal(-2.5f, Position.z, 3);
        Level.Run("J", 20);
        Assert.True(Position.y > 2);
        Level.Run("-", 100);
        // After landing the centre is back at y 1, half the controller's height above the ground's
        // top.
        Assert.Equal(1f, Position.y);
        Level.Run("B", 390); // a second off the ground
        Assert.True(Position.y > -9);
    }

    [Fact]
    public void WhilePausedAHumanWalksItsWayPointsBackToTheFirstAfterTheLastAndNoKillIsCounted()
    {
        Constants.isGamePaused = true;
        // Paused, the human still walks 1.5 units per 180 frames at 0.5 a second: 8 to 9.5; on to
        // node 10 and back to 9; down to node 8, then wrapping to node 10, up to 8.5.
        foreach (float z in new[] { 9.5f, 9, 8.5f })
        {
            Level.Run("-", 180);
            Assert.InRange(human.position.z, z - 0.1f, z + 0.1f);
        }
        // Placing the bull inside the walking human makes a contact while paused, which must count
        // no coin.
        bear.transform.position = human.position;
        Level.Run("-", 1);
        Assert.Equal((3, 0), (GameObject.FindGameObjectsWithTag("Humans").Length, Constants.totalCoins));
    }
}
