namespace NLog
{
    /// <summary>
    /// Filter result.
    /// </summary>
    public enum FilterResult
    {
        /// <summary>
        /// The filter doesn't want to decide whether to log or discard the message.
        /// </summary>
        Neutral,

        /// <summary>
        /// The log event should be logged.
        /// </summary>
        Log,

        /// <summary>
        /// The log event should be ignored.
        /// </summary>
        Ignore,

        /// <summary>
        /// The log event should be logged and break the filter chain.
        /// </summary>
        LogFinal,

        /// <summary>
        /// The log event should be ignored and break the filter chain.
        /// </summary>
        IgnoreFinal,
    }
}
