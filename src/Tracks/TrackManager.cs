using UnityEngine;

namespace GameSystems.Tracks
{
    /// <summary>
    /// Holds the track's checkpoints in order and restarts the race.
    /// </summary>
    public class TrackManager : MonoBehaviour
    {
        public Checkpoint[] checkpoints;

        /// <summary>
        /// Restarts the race clock of every racer in the scene.
        /// </summary>
        public void RestartRace()
        {
            foreach (Racer racer in FindObjectsOfType<Racer>())
            {
                racer.RestartTimer();
            }
        }
    }
}
