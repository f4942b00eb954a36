namespace GameSystems.Inputs.Interfaces
{
    /// <summary>
    /// Represent an input provider, which is an object which provides input to determine player movement.
    /// Required for fixed update control to handle button states correctly.
    /// </summary>
    public interface IInput
    {
        /// <summary>
        /// Determines how hard direct side-stepping is applied. Represents player movement, but does not include controller/physics-based momentum changes. Represented by absolute value of 1.
        /// </summary>
        float MoveRight { get; }

        /// <summary>
        /// Requested leg length change. Keyboard input gives -1, 0 or 1, while an agent passes its
        /// raw continuous action.
        /// </summary>
        float LenghtLeg { get; }


        /// <summary>
        /// The time frame where the hop was initially pressed.
        /// </summary>
        bool HopPressed { get; }

        /// <summary>
        /// When player is holding the hop button down over multiple frames.
        /// </summary>
        bool HopHeld { get; }
    }
}
