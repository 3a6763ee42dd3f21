namespace NLog
{
    /// <summary>
    /// Layout that supports a header and a footer.
    /// </summary>
    public interface ILayoutWithHeaderAndFooter
    {
        /// <summary>
        /// Body of the layout.
        /// </summary>
        ILayout Layout { get; set; }

        /// <summary>
        /// Header of the layout.
        /// </summary>
        ILayout Header { get; set; }

        /// <summary>
        /// Footer of the layout.
        /// </summary>
        ILayout Footer { get; set; }
    }
}
