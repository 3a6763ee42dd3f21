// Stand-in for the NLog types that the NLog 1.x files under src/NLog name. Nothing calls a member
// of them, so they are empty.
namespace NLog
{
    public class Logger
    {
    }

    public interface ILayout
    {
    }
}

namespace NLog.Config
{
    public class LoggingConfiguration
    {
    }
}

namespace NLog.Internal.FileAppenders
{
    internal abstract class BaseFileAppender
    {
    }

    internal interface ICreateFileParameters
    {
    }
}
