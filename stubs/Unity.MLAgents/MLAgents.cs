// Small working replacement for the ML-Agents package; the host plays the trainer.
using System.Collections.Generic;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;
using UnityEngine;

namespace Unity.MLAgents
{
    /// <summary>
    /// A learning agent: collects observations, acts, and is rewarded until its episode ends.
    /// </summary>
    public class Agent : MonoBehaviour
    {
        private float _reward;

        public int CompletedEpisodes { get; private set; }

        /// <summary>
        /// The reward of the last ended episode, as the trainer receives it.
        /// </summary>
        public float LastEpisodeReward { get; private set; }

        protected virtual void Awake()
        {
        }

        public virtual void OnEpisodeBegin()
        {
        }

        public virtual void CollectObservations(VectorSensor sensor)
        {
        }

        public virtual void OnActionReceived(ActionBuffers actions)
        {
        }

        public void AddReward(float increment) => _reward += increment;

        public float GetCumulativeReward() => _reward;

        public void EndEpisode()
        {
            CompletedEpisodes++;
            LastEpisodeReward = _reward;
            _reward = 0;
            OnEpisodeBegin();
        }
    }
}

namespace Unity.MLAgents.Sensors
{
    /// <summary>
    /// The observations of one decision, in order.
    /// </summary>
    public class VectorSensor
    {
        public readonly List<float> Observations = new List<float>();

        public void AddObservation(float observation) => Observations.Add(observation);

        public void AddObservation(Vector3 observation)
        {
            Observations.Add(observation.x);
            Observations.Add(observation.y);
            Observations.Add(observation.z);
        }
    }
}

namespace Unity.MLAgents.Actuators
{
    /// <summary>
    /// The actions of one decision.
    /// </summary>
    public struct ActionBuffers
    {
        public ActionBuffers(float[] continuousActions)
        {
            ContinuousActions = continuousActions;
        }

        public float[] ContinuousActions { get; }
    }
}
