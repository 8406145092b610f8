using System;
using UnityEngine;

namespace DigitalRubyShared
{
    #region Comparison

    /// <summary>
    /// Images holds one image per line, as comma separated hex ulongs, one per row. Range limits
    /// ScorePadding only in the inspector, not when set from code.
    /// </summary>
    [Serializable]
    public struct ImageGestureRecognizerComponentScriptImageEntry
    {
        /// <summary>
        /// Key
        /// </summary>
        [Tooltip("Key")]
        public string Key;

        /// <summary>
        /// Comma separated list of hex format ulong for each row, separated by newlines.
        /// </summary>
        [TextArea(1, 8), Tooltip("Comma separated list of hex format ulong for each row, separated by newlines.")]
        public string Images;

        /// <summary>
        /// Score padding, makes it easier to match
        /// </summary>
        [Range(0.0f, 0.5f), Tooltip("Score padding, makes it easier to match")]
        public float ScorePadding;
    }

    #endregion Comparison
}
