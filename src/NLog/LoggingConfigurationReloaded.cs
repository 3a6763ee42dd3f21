using System;

namespace NLog
{
    /// <summary>
    /// Represents the method that will handle an event when the configuration is reloaded.
    /// </summary>
    /// <param name="succeeded">
    /// A value of <see langword="true"/> if the configuration was loaded successfully; otherwise, <see langword="false"/>.
    /// </param>
    /// <param name="ex">
    /// An exception which may have occurred when trying to reload the configuration.
    /// </param>
    public delegate void LoggingConfigurationReloaded(bool succeeded, Exception ex);
}
