using NLog;

namespace Scada.WebEngine.Compiler.Messages
{
    /// <summary>
    ///     Receives the messages of a compile operation.
    /// </summary>
    public interface IMessageSink
    {
        /// <summary>
        ///     Writes a message at the specified level.
        /// </summary>
        void Write(LogLevel level, string message);
    }
}
