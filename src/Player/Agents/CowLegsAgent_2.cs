/*
 * Drives a racer from an ML-Agents policy: its two continuous actions become the MoveRight and
 * LenghtLeg inputs, and the hop inputs are constantly false. Awake caches the start pose and the
 * distance to checkpoints[1], and each episode begin restores that pose and restarts the race.
 * Observations combine player state, the target checkpoint position and one normalized distance
 * per ray transform. Every action step adds small shaped rewards, while touching a Finish or
 * CanKill trigger ends the episode with a fixed reward.
 */
using GameSystems.Inputs.Interfaces;
using GameSystems.Tracks;
using UnityEngine;
using UnityEngine.UI;
using Unity.MLAgents;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;

namespace GameSystems.Player.Agents
{
    /// <summary>
    /// Input comes from a machine-learning agent.
    /// Observes the track through raycasts and is rewarded for progress towards the finish.
    /// </summary>
    public class CowLegsAgent_2 : Agent, IInput
    {
        [SerializeField]
        private TrackManager trackManager;
        private IRacer racer;


        [SerializeField]
        private PlayerMovement player;
        [SerializeField]
        public LayerMask raycastLayers;
        [SerializeField]
        public Transform[] raycasts;
        public float debugRaycastTime = 2f;
        [SerializeField]
        public float raycastDistance = 10f;
        public float rewardOnCheckpoint = 1;
        public float rewardOnDeath = -1;

        private float _moveRight;
        public float MoveRight => _moveRight;

        private float _lenghtLeg;
        public float LenghtLeg => _lenghtLeg;

        /// <summary>
        /// Not used in agent
        /// </summary>
        public bool HopPressed => false;

        /// <summary>
        /// Not used in agent
        /// </summary>
        public bool HopHeld => false;


        // START FINISH VARIABLE
        Vector3 startingPos;
        Quaternion startingRot;
        float lastDist;
        float startDist;
        protected override void Awake()
        {
            base.Awake();
            trackManager = FindObjectOfType<TrackManager>();
            racer = GetComponent<IRacer>();
            player = GetComponent<PlayerMovement>();
            startingPos = this.transform.position;
            startingRot = this.transform.rotation;
            // Index 1 is the target checkpoint everywhere, so the track needs at least two
            // checkpoints. The Vector2 conversion drops z, so the distance is measured in the 2D
            // plane.
            startDist = Mathf.Abs(Vector2.Distance(startingPos, trackManager.checkpoints[1].transform.position));
            lastDist = startDist;
        }

        private void FixedUpdate()
        {
        }

        public override void OnEpisodeBegin()
        {
            base.OnEpisodeBegin();
            player.transform.position = startingPos;
            player.transform.rotation = startingRot;
            player.ForceMove(Vector3.zero, Quaternion.identity);
            // Resetting lastDist keeps the first progress reward of the new episode from being
            // measured against where the last episode ended.
            lastDist = startDist;
            trackManager.RestartRace();
        }

        /// <summary>
        /// The checkpoint argument is not read, which lets the trigger handler pass null.
        /// </summary>
        public void OnReachCheckpoint(Checkpoint checkpoint)
        {
            AddReward(rewardOnCheckpoint);
            EndEpisode();
        }
        public void OnDeath()
        {
            AddReward(rewardOnDeath);
            EndEpisode();
        }

        /// <summary>
        /// Casts one ray along the transform's up axis, keeping only the first non-trigger hit on
        /// raycastLayers. The observation is the hit distance over raycastDistance: with
        /// raycastDistance 10, a hit at 2.5 gives 0.25 and no hit gives 1.
        /// </summary>
        private void AddRaycastVectorObs(Transform ray, VectorSensor sensor)
        {
            RaycastHit2D[] results = new RaycastHit2D[1];

            var contactFilter = new ContactFilter2D();
            contactFilter.layerMask = raycastLayers;
            contactFilter.useLayerMask = true;
            contactFilter.useTriggers = false;
            int hits = Physics2D.Raycast(ray.position, ray.up, contactFilter, results, raycastDistance);

            float dist = raycastDistance;

            if (hits != 0)
            {
                dist = results[0].distance;
                Debug.Log(results[0].collider.gameObject.name);
                Debug.Log(results[0].collider.gameObject.layer);

            }

            float normalized = (dist / raycastDistance);

            sensor.AddObservation(normalized);


            Debug.DrawRay(ray.position, ray.up * dist, Color.Lerp(Color.red, Color.green, normalized), Time.deltaTime * debugRaycastTime);
        }


        /// <summary>
        /// Adds 8 floats of player and checkpoint state plus one per entry in raycasts, and this
        /// total has to match the vector observation size configured for the agent.
        /// </summary>
        public override void CollectObservations(VectorSensor sensor)
        {
            sensor.AddObservation(player.Position);
            sensor.AddObservation(trackManager.checkpoints[1].transform.position);
            sensor.AddObservation(player.LocalSpeed);
            sensor.AddObservation(player.LegLength);

            foreach (Transform ray in raycasts)
            {
                AddRaycastVectorObs(ray, sensor);
            }
            base.CollectObservations(sensor);
        }

        public override void OnActionReceived(ActionBuffers actions)
        {
            base.OnActionReceived(actions);

            // Needs at least two continuous actions; the values are stored unchanged for whatever
            // reads this IInput.
            _moveRight = actions.ContinuousActions[0];
            _lenghtLeg = actions.ContinuousActions[1];

            Debug.Log(GetCumulativeReward());
            // Each ray whose first hit is closer than 0.1 costs 0.0002 per step, so sustained
            // contact with a surface accumulates a penalty.
            foreach (Transform ray in raycasts)
            {
                RaycastHit2D[] results = new RaycastHit2D[1];
                var contactFilter = new ContactFilter2D();
                contactFilter.layerMask = raycastLayers;
                contactFilter.useLayerMask = true;
                contactFilter.useTriggers = false;

                int hits = Physics2D.Raycast(ray.position, ray.up, contactFilter, results, raycastDistance);

                float dist = raycastDistance;

                if (hits != 0)
                {
                    dist = results[0].distance;
                    Debug.Log(results[0].collider.gameObject.name);
                    Debug.Log(results[0].collider.gameObject.layer);

                }

                if(dist < .1f)
                {
                    AddReward(-0.0002f);
                }
            }
            // A LocalSpeed of 10 adds 0.00001, and negative speed subtracts.
            AddReward(player.LocalSpeed * 0.000001f);


            // Measured from this agent's transform in 2D like startDist: going from 20 to 19.5
            // units adds 0.5 × 0.00012 = 0.00006.
            float currDist = Mathf.Abs(Vector2.Distance(this.transform.position, trackManager.checkpoints[1].transform.position));

            // Rewards the progress made since the last action; moving away is penalised.
            AddReward((lastDist - currDist) * 0.00012f);
            lastDist = currDist;

        }

        /// <summary>
        /// Finish is checked first. Either tag ends the episode, after which ML-Agents calls
        /// OnEpisodeBegin to reset the pose.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Finish"))
            {
                OnReachCheckpoint(null);
            }
            else if (other.CompareTag("CanKill"))
            {
                OnDeath();

            }
        }

    }
}
