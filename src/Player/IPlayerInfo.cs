using UnityEngine;

namespace GameSystems.Player
{
    /// <summary>
    /// Represents any object that contains a player.
    /// </summary>
    public interface IPlayerInfo
    {
        /// <summary>
        /// The current world position, designating the Transform position of an object.
        /// </summary>
        Vector3 Position { get; }

        /// <summary>
        /// The velocity of the player, as a global movement vector and speed (rather than a local direction and speed).
        /// Rather than providing both speed and direction as two properties, ease of use and practicality is preferred by
        /// giving movement state directly as velocity.
        /// </summary>
        Vector3 Velocity { get; }

        /// <summary>
        /// The velocity of the player, as a global movement vector and speed at experimental Z level (2.5D).
        /// </summary>
        Vector3 Movement { get; }

        /// <summary>
        /// The player's movement state along the direction of the track, providing localized duplicate of state of Velocity as a float rather than vector value.
        /// </summary>
        float LocalSpeed { get; }

        /// <summary>
        /// The Length of the leg of the player, located at 90 degrees down from the second-half pivot point.
        /// </summary>
        float LegLength { get; }

        /// <summary>
        /// Is the player grounded? When grounded, this indicates the character can make full jumps
        /// and not air-jumps.
        /// </summary>
        bool IsGrounded { get; }
    }
}
