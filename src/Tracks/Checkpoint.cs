using UnityEngine;

namespace GameSystems.Tracks
{
    /// <summary>
    /// A point of the track; its transform marks where it stands.
    /// </summary>
    public class Checkpoint : MonoBehaviour
    {
    }
}
