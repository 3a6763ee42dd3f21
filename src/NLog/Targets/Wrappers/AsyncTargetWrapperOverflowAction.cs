using System;

namespace NLog.Targets.Wrappers
{
    /// <summary>
    /// Action to be taken when the lazy writer thread request queue count
    /// exceeds the set limit.
    /// </summary>
    public enum AsyncTargetWrapperOverflowAction
    {
        /// <summary>
        /// Grow the queue.
        /// </summary>
        Grow,

        /// <summary>
        /// Discard the entry.
        /// </summary>
        Discard,

        /// <summary>
        /// Block until there's more room in the queue.
        /// </summary>
        Block,
    }
}
