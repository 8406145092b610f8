using System.Collections.Generic;

namespace DigitalRubyShared
{
    /// <summary>
    /// Updated event handler for gesture. Gestures appear in this dictionary on a thread. All manipulation from touches should be done inside this event handler.
    /// </summary>
    /// <param name="gesture">Gesture recognizer</param>
    /// <param name="touches">Touches processed</param>
    public delegate void GestureRecognizerUpdated(GestureRecognizer gesture, System.Collections.Generic.ICollection<GestureTouch> touches);
}
