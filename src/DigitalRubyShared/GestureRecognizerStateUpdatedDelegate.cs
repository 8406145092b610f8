namespace DigitalRubyShared
{
    /// <summary>
    /// Delegate for gesture state updated
    /// </summary>
    /// <param name="gesture">Gesture recognizer</param>
    public delegate void GestureRecognizerStateUpdatedDelegate(GestureRecognizer gesture);
}
