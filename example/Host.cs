using System.Collections.Generic;
using GameSystems.Inputs;
using GameSystems.Player;
using GameSystems.Player.Agents;
using GameSystems.Tracks;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;
using UnityEngine;

/// <summary>
/// The host's part, which Unity and the ML-Agents trainer play in the game: builds a short track
/// and runs its frames.
/// </summary>
public static class Host
{
    public const int GroundLayer = 8;
    public const int WallLayer = 9;

    private static readonly HashSet<Collider2D> _entered = new HashSet<Collider2D>();

    /// <summary>
    /// Ground, checkpoints at x 0 and 10, the "Finish" line at 12, a "CanKill" trigger at -4 and a
    /// wall at -8; the player stands at x 0, driven by the keyboard or by the agent.
    /// </summary>
    public static GameObject Build(bool agent)
    {
        Scene.Clear();
        _entered.Clear();
        Box("Ground", GroundLayer, new Vector3(0, -0.5f, 0), new Vector2(100, 1));
        Box("Wall", WallLayer, new Vector3(-8, 2, 0), new Vector2(1, 4));
        Box("Finish", 0, new Vector3(12, 2, 0), new Vector2(1, 4), "Finish");
        Box("Spikes", 0, new Vector3(-4, 0.5f, 0), new Vector2(1, 1), "CanKill");

        var track = new GameObject("Track").AddComponent<TrackManager>();
        track.checkpoints = new[] { Point(0).AddComponent<Checkpoint>(), Point(10).AddComponent<Checkpoint>() };

        var player = new GameObject("Player");
        player.transform.position = new Vector3(0, 0.5f, 0);
        player.AddComponent<PlayerMovement>().groundLayers = 1 << GroundLayer;
        player.AddComponent<Racer>();
        if (agent)
        {
            var cow = player.AddComponent<CowLegsAgent_2>();
            cow.raycastLayers = 1 << WallLayer;
            cow.raycasts = new[] { Ray(player, 90), Ray(player, -90) };
        }
        else
        {
            player.AddComponent<KeyboardInput>();
        }
        Scene.Send("Awake");
        return player;
    }

    /// <summary>
    /// The trainer's part of a decision: the agent's observations, then its actions.
    /// </summary>
    public static VectorSensor Decide(CowLegsAgent_2 agent, params float[] actions)
    {
        var sensor = new VectorSensor();
        agent.CollectObservations(sensor);
        agent.OnActionReceived(new ActionBuffers(actions));
        return sensor;
    }

    /// <summary>
    /// One frame: physics, then update, then the triggers the player has just entered.
    /// </summary>
    public static void Frame(GameObject player)
    {
        Scene.Send("FixedUpdate");
        Scene.Send("Update");
        foreach (Collider2D trigger in Component.FindObjectsOfType<Collider2D>())
        {
            if (!trigger.isTrigger || !trigger.OverlapPoint(player.transform.position))
            {
                _entered.Remove(trigger);
            }
            else if (_entered.Add(trigger))
            {
                player.SendMessage("OnTriggerEnter2D", trigger);
            }
        }
    }

    // A box collider; a tagged one is a trigger.
    private static void Box(string name, int layer, Vector3 position, Vector2 size, string triggerTag = null)
    {
        var box = new GameObject(name) { layer = layer, tag = triggerTag ?? "Untagged" };
        box.transform.position = position;
        var collider = box.AddComponent<Collider2D>();
        collider.size = size;
        collider.isTrigger = triggerTag != null;
    }

    private static GameObject Point(float x)
    {
        var point = new GameObject("Checkpoint");
        point.transform.position = new Vector3(x, 0.5f, 0);
        return point;
    }

    private static Transform Ray(GameObject player, float angle)
    {
        var ray = new GameObject("Ray").transform;
        ray.parent = player.transform;
        ray.rotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1));
        return ray;
    }
}
