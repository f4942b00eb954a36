/*
 * Moves the object once per physics step from the IInput on it: it sets sideways speed, grows or
 * shrinks the leg within its limits, starts a hop only while grounded and cuts a rising hop once
 * the hop key is released. Gravity then acts and the body moves. A downward ray as long as the leg
 * then looks for ground layers, and a hit sets the body so the foot rests on the ground and stops
 * vertical motion. Awake must run before the first FixedUpdate, so that the input is found and the
 * leg starts at its minimum.
 */
using GameSystems.Inputs.Interfaces;
using GameSystems.Tracks;
using UnityEngine;

namespace GameSystems.Player
{
    /// <summary>
    /// The player's body on its adjustable leg, driven by the IInput on the same object.
    /// Side-steps, lengthens or shortens its leg, and hops while its foot is on the ground.
    /// </summary>
    public class PlayerMovement : MonoBehaviour, IMovable, IPlayerInfo
    {
        public float moveSpeed = 5f;
        public float legSpeed = 2f;
        public float minLegLength = 0.5f;
        public float maxLegLength = 3f;
        public float hopSpeed = 8f;
        public float gravity = 20f;
        public LayerMask groundLayers;

        private IInput _input;
        private Vector3 _velocity;
        private float _legLength;
        private bool _isGrounded;
        private bool _controlled = true;

        public Vector3 Position => transform.position;
        public Vector3 Velocity => _velocity;
        public Vector3 Movement => _velocity;
        public float LegLength => _legLength;
        public bool IsGrounded => _isGrounded;

        public float LocalSpeed
        {
            get
            {
                Vector3 right = transform.rotation * new Vector3(1, 0, 0);
                return _velocity.x * right.x + _velocity.y * right.y;
            }
        }

        private void Awake()
        {
            _input = GetComponent<IInput>();
            _legLength = minLegLength;
        }

        private void FixedUpdate()
        {
            if (_controlled)
            {
                _velocity.x = _input.MoveRight * moveSpeed;
                // Example: a full input of 1 adds 2 × 0.02 = 0.04 per step, so the leg goes from
                // 0.5 to 3 in about 63 steps and then stays clamped.
                _legLength = Mathf.Clamp(_legLength + _input.LenghtLeg * legSpeed * Time.deltaTime, minLegLength, maxLegLength);
                if (_input.HopPressed && _isGrounded)
                {
                    _velocity.y = hopSpeed;
                }
                else if (_velocity.y > 0 && !_input.HopHeld)
                {
                    _velocity.y = 0;
                }
            }
            else
            {
                _velocity.x = 0;
            }
            _velocity.y -= gravity * Time.deltaTime;
            transform.position += _velocity * Time.deltaTime;

            // The foot rests on the ground when it lies within the leg's reach.
            var results = new RaycastHit2D[1];
            var groundFilter = new ContactFilter2D { layerMask = groundLayers, useLayerMask = true };
            _isGrounded = Physics2D.Raycast(transform.position, new Vector2(0, -1), groundFilter, results, _legLength) != 0;
            if (_isGrounded)
            {
                // Raises the body by what the leg lacks to reach the hit. Example: from rest at y
                // 0.5 with leg 0.5, gravity makes the speed -0.4 and the body sinks to 0.492. The
                // ground's top at y 0 is hit 0.492 below, so the body rises 0.008, back to 0.5.
                transform.position += new Vector3(0, _legLength - results[0].distance, 0);
                _velocity.y = 0;
            }
        }

        public void ForceMove(Vector3 positionDelta, Quaternion rotationDelta)
        {
            transform.position += positionDelta;
            transform.rotation = rotationDelta * transform.rotation;
        }

        public IRacer GetRacer() => GetComponent<IRacer>();

        public IPlayerInfo GetPlayerInfo() => this;

        public void EnableControl() => _controlled = true;

        public void DisableControl() => _controlled = false;

        public bool IsControlled() => _controlled;
    }
}
