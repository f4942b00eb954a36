/*
 * Keeps a race clock and one time stamp per entry into the "Finish" trigger. The first entry
 * stamps 0 and starts the clock, and later entries stamp the running time, so lap times are
 * differences between neighbouring stamps. The clock advances in Update only after the start and
 * while not paused, and RestartTimer returns everything to the state before the start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameSystems.Tracks
{
    /// <summary>
    /// Race clock and lap counter of the object it sits on, tripped by the "Finish" trigger,
    /// which is the start/finish line.
    /// </summary>
    public class Racer : MonoBehaviour, IRacer
    {
        private readonly List<float> _lapTimes = new List<float>();
        private float _raceTime;
        private bool _started;
        private bool _paused;
        private bool _controlled = true;

        private void Update()
        {
            if (_started && !_paused)
            {
                _raceTime += Time.deltaTime;
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Finish"))
            {
                HitStartFinishLine();
            }
        }

        public void PauseTimer() => _paused = true;

        public void UnpauseTimer() => _paused = false;

        /// <summary>
        /// Puts the clock back to before the start.
        /// </summary>
        public void RestartTimer()
        {
            _lapTimes.Clear();
            _raceTime = 0;
            _started = false;
            _paused = false;
        }

        public void HitStartFinishLine()
        {
            _started = true;
            _lapTimes.Add(_raceTime);
        }

        /// <summary>
        /// Zero or one stamp means the first lap; two stamps mean lap 2, and so on.
        /// </summary>
        public int GetCurrentLap() => _lapTimes.Count > 1 ? _lapTimes.Count : 1;

        public List<float> GetLapTimes() => new List<float>(_lapTimes);

        /// <summary>
        /// Example: stamps 0 and 2.4 give 2.4; fewer than two stamps give 0.
        /// </summary>
        public float GetLapTime() => _lapTimes.Count > 1 ? _lapTimes[_lapTimes.Count - 1] - _lapTimes[_lapTimes.Count - 2] : 0;

        public float GetRaceTime() => _raceTime;

        public string GetName() => gameObject.name;

        public void EnableControl() => _controlled = true;

        public void DisableControl() => _controlled = false;

        public bool IsControlled() => _controlled;
    }
}
