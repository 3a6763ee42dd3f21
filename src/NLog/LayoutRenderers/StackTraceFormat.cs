using System.Collections.Generic;

namespace NLog.LayoutRenderers
{
    /// <summary>
    /// Stack trace format.
    /// </summary>
    public enum StackTraceFormat
    {
        /// <summary>
        /// Raw format (multiline - as returned by StackFrame.ToString() method).
        /// </summary>
        Raw,

        /// <summary>
        /// Flat format (class and method names displayed in a single line).
        /// </summary>
        Flat,

        /// <summary>
        /// Detailed flat format (method signatures displayed in a single line).
        /// </summary>
        DetailedFlat
    }
}
