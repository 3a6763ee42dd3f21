namespace NLog.Conditions
{
    /// <summary>
    /// Condition relational operators (make sense only for strings).
    /// </summary>
    internal enum ConditionRelationalOperator
    {
        /// <summary>
        /// Equality comparison.
        /// </summary>
        Equal,
        
        /// <summary>
        /// Inequality comparison.
        /// </summary>
        NotEqual,
        
        /// <summary>
        /// Less comparison.
        /// </summary>
        Less,
        
        /// <summary>
        /// Greater comparison.
        /// </summary>
        Greater,
        
        /// <summary>
        /// Less than or equal comparison.
        /// </summary>
        LessOrEqual,
        
        /// <summary>
        /// Greater than or equal comparison.
        /// </summary>
        GreaterOrEqual,
    }
}
