/*
 * Delegate that receives the old and the new logging configuration together.
 */
namespace NLog
{
    public delegate void LoggingConfigurationChanged(Config.LoggingConfiguration oldConfig, Config.LoggingConfiguration newConfig);
}
