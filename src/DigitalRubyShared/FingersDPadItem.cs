/*
 * Names four directional pad items plus Center, implicitly numbered zero to four.
 */
using UnityEngine;

namespace DigitalRubyShared
{
    public enum FingersDPadItem
    {
        Up,
        Right,
        Down,
        Left,
        Center
    };
}
