namespace NLog.Config
{
    /// <summary>
    /// The the host framework.
    /// </summary>
    public enum RuntimeFramework
    {
        /// <summary>
        /// All frameworks.
        /// </summary>
        Any,
        
        /// <summary>
        /// The .NET Compact Framework.
        /// </summary>
        DotNetCompactFramework,
        
        /// <summary>
        /// The .NET Framework.
        /// </summary>
        DotNetFramework,
        
        /// <summary>
        /// Mono.
        /// </summary>
        Mono,
        
        /// <summary>
        /// Unknown framework.
        /// </summary>
        Unknown,
    }
}
