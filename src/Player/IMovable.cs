using GameSystems.Inputs.Interfaces;
using GameSystems.Tracks;
using UnityEngine;

namespace GameSystems.Player
{
    /// <summary>
    /// Represent a movable player object.
    /// </summary>
    public interface IMovable : IControllable
    {
        /// <summary>
        /// Triggers movement of the object to a given position.
        /// </summary>
        /// <param name="positionDelta">Change in position to apply to the object, added directly.</param>
        /// <param name="rotationDelta">Change in rotation to apply to the object, added directly.</param>
        void ForceMove(Vector3 positionDelta, Quaternion rotationDelta);

        /// <summary>
        /// The component itself acts as a racer, so return the object that represents this.
        /// </summary>
        /// <returns>An IRacer interface representing the state of this object as a racer.</returns>
        IRacer GetRacer();

        /// <summary>
        /// Retrieves information about this player object.
        /// </summary>
        /// <returns>An IPlayerInfo interface representing information about the player.</returns>
        IPlayerInfo GetPlayerInfo();
    }
}
