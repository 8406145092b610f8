namespace DigitalRubyShared
{
    /// <summary>
    /// Swipe gesture direction
    /// </summary>
    public enum SwipeGestureRecognizerDirection
    {
        /// <summary>
        /// Left
        /// </summary>
        Left,

        /// <summary>
        /// Right
        /// </summary>
        Right,

        /// <summary>
        /// Down
        /// </summary>
        Down,

        /// <summary>
        /// Up
        /// </summary>
        Up,

        /// <summary>
        /// Any direction
        /// </summary>
        Any
    };
}
