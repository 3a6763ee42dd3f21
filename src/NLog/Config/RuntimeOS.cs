namespace NLog.Config
{
    /// <summary>
    /// Operation system.
    /// </summary>
    public enum RuntimeOS
    {
        /// <summary>
        /// Any operating system.
        /// </summary>
        Any,

        /// <summary>
        /// Unix / Linux operation system.
        /// </summary>
        Unix,

        /// <summary>
        /// Windows CE.
        /// </summary>
        WindowsCE,

        /// <summary>
        /// Windows, but not WinCE.
        /// </summary>
        Windows,

        /// <summary>
        /// Windows and not CE. Shorthand for combination of Windows and WindowsNT
        /// </summary>
        WindowsNT,

        /// <summary>
        /// Unknown operating system.
        /// </summary>
        Unknown
    }
}
