namespace NLog
{
    /// <summary>
    /// Represents the method that will handle an event when the configuration is reloaded.
    /// </summary>
    /// <param name="logger">The logger.</param>
    public delegate void LoggerReconfiguredDelegate(Logger logger);
}
