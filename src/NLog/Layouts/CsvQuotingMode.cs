namespace NLog.Layouts
{
    /// <summary>
    /// Specifies CSV quoting modes.
    /// </summary>
    public enum CsvQuotingMode
    {
        /// <summary>
        /// Quote allways.
        /// </summary>
        All,

        /// <summary>
        /// Quote nothing.
        /// </summary>
        Nothing,

        /// <summary>
        /// Quote only whose values contain the quote symbol or
        /// the separator.
        /// </summary>
        Auto        
    }
}
