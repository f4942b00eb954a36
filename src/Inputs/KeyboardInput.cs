/*
 * Polls the arrow keys, Space, right Shift and right Control every rendered frame and exposes them
 * as two movement axes plus held and one-shot press flags. The axes and the hop-held flag are
 * rewritten each frame. The press flags stay latched until the first Update after a FixedUpdate,
 * so a press caught between physics steps is still visible to fixed-step code reading the
 * properties.
 */
using GameSystems.Inputs.Interfaces;
using UnityEngine;

namespace GameSystems.Inputs
{
    /// <summary>
    /// Input comes from keyboard controls.
    /// Available at runtime for player-driven movement.
    /// </summary>
    public class KeyboardInput : MonoBehaviour, IInput
    {
        private float _moveRight;
        public float MoveRight => _moveRight;

        private float _lenghtLeg;
        public float LenghtLeg => _lenghtLeg;

        private bool _hopPressed;
        private bool _hopHeld;
        private bool _boostPressed;
        private bool _firePressed;
        private bool _fixedUpdateHappened;

        public bool BoostPressed => _boostPressed;

        public bool FirePressed => _firePressed;

        public bool HopPressed => _hopPressed;

        public bool HopHeld => _hopHeld;
 
        private void Update()
        {
            // Up takes priority here: holding Up and Down together yields 1, not 0.
            if(Input.GetKey(KeyCode.UpArrow))
            {
                _lenghtLeg = 1;
                
            }else if(Input.GetKey(KeyCode.DownArrow))
            {
                _lenghtLeg = -1;
            }
            else
            {
                _lenghtLeg = 0;
            }


            // Unlike the leg axis, holding both Left and Right cancels to 0, as does holding
            // neither.
            if (Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
            {
                _moveRight = -1;
            }
            else if (!Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow))
            {
                _moveRight = 1;
            }
            else
            {
                _moveRight = 0;
            }

            _hopHeld = Input.GetKey(KeyCode.Space);

            //if the frame is behind to work witht eh fixed update, reinitilize the values
            if (_fixedUpdateHappened)
            {
                _fixedUpdateHappened = false;
                _hopPressed = false;
                _boostPressed = false;
                _firePressed = false;
          
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                _hopPressed = true;
            }

            if (Input.GetKeyDown(KeyCode.RightShift))
            {
                _boostPressed = true;
            }

            if (Input.GetKeyDown(KeyCode.RightControl))
            {
                _firePressed = true;
            }

        }

        private void FixedUpdate()
        {
            _fixedUpdateHappened = true;
        }


    }
}
