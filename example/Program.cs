using System;
using System.Linq;
using GameSystems.Player;
using GameSystems.Player.Agents;
using GameSystems.Tracks;
using Unity.MLAgents.Sensors;
using UnityEngine;

// Runs one frame per line of standard input. Keyboard: the keys held in the frame, such as
// "RightArrow UpArrow" or "Space". Agent (argument "agent"): the two continuous actions, such as "1 0".
bool agentMode = args.Length > 0 && args[0] == "agent";
GameObject player = Host.Build(agentMode);
var body = player.GetComponent<PlayerMovement>();
var racer = player.GetComponent<Racer>();
var agent = player.GetComponent<CowLegsAgent_2>();
agent?.OnEpisodeBegin();

string line;
for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    VectorSensor sensor = null;
    if (agentMode)
    {
        sensor = Host.Decide(agent, words.Select(float.Parse).Concat(new float[2]).Take(2).ToArray());
    }
    else
    {
        Input.SetHeldKeys(words.Select(Enum.Parse<KeyCode>).ToArray());
    }
    Host.Frame(player);
    string agentPart = agentMode ? $", observations [{string.Join(", ", sensor.Observations.Select(o => o.ToString("F2")))}], reward {agent.GetCumulativeReward():F4}, episodes {agent.CompletedEpisodes}, last episode reward {agent.LastEpisodeReward:F4}" : "";
    Console.WriteLine($"frame {frame}: position {body.Position}, leg {body.LegLength:F2}, grounded {body.IsGrounded}, lap {racer.GetCurrentLap()}, race time {racer.GetRaceTime():F2}{agentPart}");
}
