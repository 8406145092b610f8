namespace DigitalRubyShared
{
    /// <summary>
    /// State of a gesture recognizer
    /// </summary>
    public enum GestureRecognizerState
    {
        /// <summary>
        /// Waiting on something to happen.
        /// </summary>
        Possible = 0x01,

        /// <summary>
        /// The gesture recognizer has begun processing.
        /// </summary>
        Began = 0x02,

        /// <summary>
        /// The gesture is executing. This could be considered the same as Began.
        /// </summary>
        Executing = 0x04,

        /// <summary>
        /// The gesture is done executing.
        /// </summary>
        Ended = 0x08,

        /// <summary>
        /// The gesture is done executing and just waiting for the Reset method to be called.
        /// </summary>
        EndPending = 0x10,

        /// <summary>
        /// The gesture failed. Call the Reset method to reset the state.
        /// </summary>
        Failed = 0x20
    }
}
