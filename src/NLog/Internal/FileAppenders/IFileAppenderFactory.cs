using NLog.Config;
using NLog.LayoutRenderers;
using NLog.Targets;

namespace NLog.Internal.FileAppenders
{
    /// <summary>
    /// Factory for class derived from BaseFileAppender.
    /// </summary>
    internal interface IFileAppenderFactory
    {
        /// <summary>
        /// Opens an appender for the given file name using the supplied creation parameters.
        /// </summary>
        BaseFileAppender Open(string fileName, ICreateFileParameters parameters);
    }
}
