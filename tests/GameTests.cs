/*
 * Each test builds a fresh scene with Host, then feeds held keys or agent actions frame by frame
 * and checks the body, the race clock or the agent. Scene and Input are static state shared by all
 * tests, so the tests must not run in parallel. Frames sets the held keys anew each frame, so a
 * key held over many frames counts as just pressed only in the first.
 */
using GameSystems.Inputs;
using GameSystems.Player;
using GameSystems.Player.Agents;
using GameSystems.Tracks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerMovementTests
{
    internal static void Frames(GameObject player, int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Input.SetHeldKeys(keys);
            Host.Frame(player);
        }
    }

    [Fact]
    public void KeyboardPlayMovesLengthensAndHops()
    {
        GameObject player = Host.Build(false);
        var body = player.GetComponent<PlayerMovement>();
        Frames(player, 10, KeyCode.RightArrow, KeyCode.UpArrow);
        Assert.True(body.Position.x > 0.5f);
        Assert.True(body.LegLength > body.minLegLength);
        float standing = body.Position.y;
        // Only the first of these frames sees Space as just pressed, which starts the hop from the
        // ground; holding it afterwards keeps the rise from being cut.
        Frames(player, 3, KeyCode.Space);
        Assert.True(body.Position.y > standing);
    }

    [Fact]
    public void KeyboardRules()
    {
        GameObject player = Host.Build(false);
        var body = player.GetComponent<PlayerMovement>();
        var keyboard = player.GetComponent<KeyboardInput>();

        Frames(player, 5, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow);
        Assert.Equal(0, body.Position.x);
        Assert.True(body.LegLength > body.minLegLength);
        // At the full rate of 0.04 a frame the leg needs about 63 frames from 0.5 to 3, so 100
        // frames are sure to reach the clamp.
        Frames(player, 100, KeyCode.UpArrow);
        Assert.Equal(body.maxLegLength, body.LegLength);
        Frames(player, 100, KeyCode.DownArrow);
        Assert.Equal(body.minLegLength, body.LegLength);

        // Rendered frames without a physics step keep the press latched.
        Input.SetHeldKeys(KeyCode.Space);
        Scene.Send("Update");
        Input.SetHeldKeys();
        Scene.Send("Update");
        Assert.True(keyboard.HopPressed);
        Host.Frame(player);
        Assert.False(keyboard.HopPressed);

        // Five units up, the leg's short ray no longer reaches the ground, so Space cannot hop and
        // gravity makes the vertical speed negative.
        body.ForceMove(new Vector3(0, 5, 0), Quaternion.identity);
        Frames(player, 2, KeyCode.Space);
        Assert.True(body.Velocity.y < 0);

        Frames(player, 2, KeyCode.RightArrow);
        body.DisableControl();
        float x = body.Position.x;
        Frames(player, 5, KeyCode.RightArrow);
        Assert.Equal(x, body.Position.x);
    }
}

public class RaceTests
{
    [Fact]
    public void FinishLineStartsClockAndCountsLaps()
    {
        GameObject player = Host.Build(false);
        var racer = player.GetComponent<Racer>();
        // At full speed the body moves 5 × 0.02 = 0.1 per frame. It enters the Finish box (x 11.5
        // to 12.5) near frame 115 and leaves it near frame 126, so 130 frames give one crossing,
        // which stamps 0 and starts the clock.
        PlayerMovementTests.Frames(player, 130, KeyCode.RightArrow);
        Assert.Single(racer.GetLapTimes());
        Assert.Equal(1, racer.GetCurrentLap());
        Assert.True(racer.GetRaceTime() > 0);

        // Going back from x 13 at 0.1 per frame re-enters the box at x 12.5, giving a second stamp
        // and lap 2.
        PlayerMovementTests.Frames(player, 20, KeyCode.LeftArrow);
        var times = racer.GetLapTimes();
        Assert.Equal(2, racer.GetCurrentLap());
        Assert.Equal(times[1] - times[0], racer.GetLapTime());

        racer.PauseTimer();
        float paused = racer.GetRaceTime();
        PlayerMovementTests.Frames(player, 5);
        Assert.Equal(paused, racer.GetRaceTime());

        Component.FindObjectOfType<TrackManager>().RestartRace();
        Assert.Equal(0, racer.GetRaceTime());
        Assert.Empty(racer.GetLapTimes());
        Assert.Equal(1, racer.GetCurrentLap());
    }
}

public class AgentTests
{
    // Decides and runs frames until the episode ends, at most count of them.
    private static CowLegsAgent_2 Run(GameObject player, int count, float moveRight, float lengthLeg)
    {
        var agent = player.GetComponent<CowLegsAgent_2>();
        int episodes = agent.CompletedEpisodes;
        // Stops as soon as the episode count changes, so no frame runs after the episode ends.
        for (int i = 0; i < count && agent.CompletedEpisodes == episodes; i++)
        {
            Host.Decide(agent, moveRight, lengthLeg);
            Host.Frame(player);
        }
        return agent;
    }

    [Fact]
    public void ObservationsHoldOneNormalisedDistancePerRay()
    {
        var agent = Host.Build(true).GetComponent<CowLegsAgent_2>();
        var observations = Host.Decide(agent, 0, 0).Observations;
        Assert.Equal(8 + agent.raycasts.Length, observations.Count);
        // The wall spans x -8.5 to -7.5, so its near face is 7.5 from the player at x 0. The 90°
        // ray's up axis points to -x; the other ray points to +x, where nothing lies on the wall
        // layer, and the test expects 1 for it.
        Assert.Equal(7.5f / agent.raycastDistance, observations[8], 4);
        Assert.Equal(1, observations[9]);
    }

    [Fact]
    public void ActionsMoveTheBodyAndProgressIsRewarded()
    {
        GameObject player = Host.Build(true);
        var body = player.GetComponent<PlayerMovement>();
        var agent = Run(player, 10, 1, 1);
        Assert.True(body.Position.x > 0.5f);
        Assert.True(body.LegLength > body.minLegLength);
        Assert.True(agent.GetCumulativeReward() > 0);
        // Standing still after progress earns nothing more.
        Run(player, 1, 0, 0);
        float reward = agent.GetCumulativeReward();
        Run(player, 10, 0, 0);
        Assert.Equal(reward, agent.GetCumulativeReward());
    }

    [Fact]
    public void FinishAndCanKillEndTheEpisodeAndReset()
    {
        GameObject player = Host.Build(true);
        var body = player.GetComponent<PlayerMovement>();
        var agent = Run(player, 200, 1, 0);
        Assert.Equal(1, agent.CompletedEpisodes);
        Assert.InRange(agent.LastEpisodeReward, agent.rewardOnCheckpoint, agent.rewardOnCheckpoint + 0.1f);
        Assert.Equal(0, agent.GetCumulativeReward());
        Assert.Equal(0, body.Position.x);
        Run(player, 1, 0, 0);
        Assert.Equal(0, agent.GetCumulativeReward(), 4);
        Assert.Empty(player.GetComponent<Racer>().GetLapTimes());

        // Heading left meets the CanKill trigger, which spans x -4.5 to -3.5, long before the
        // wall.
        Run(player, 200, -1, 0);
        Assert.Equal(2, agent.CompletedEpisodes);
        Assert.InRange(agent.LastEpisodeReward, agent.rewardOnDeath - 0.1f, agent.rewardOnDeath);
        Assert.Equal(0, body.Position.x);
    }
}
