namespace GameSystems.Inputs.Interfaces
{
    /// <summary>
    /// Represents a class that has momentarily been paused, disabling the object's user control.
    /// </summary>
    public interface IControllable
    {
        /// <summary>
        /// Enable controls on this object before a period of user-governed control.
        /// </summary>
        void EnableControl();
        
        /// <summary>
        /// Disable controls on this object before a period where this object should not respond to player input.
        /// </summary>
        void DisableControl();

        /// <summary>
        /// Check whether this object is controlled and responds to player input.
        /// </summary>
        /// <returns>True if the object is controlled.</returns>
        bool IsControlled();
    }
}
