using NLog;

namespace Scada.WebEngine.Compiler.Messages
{
    /// <summary>
    ///     Message sink that writes each message through NLog and records which levels occurred.
    /// </summary>
    public class MessageNLogSink : IMessageSink
    {
        private static readonly Logger CompilerLogger = LogManager.GetLogger("Compiler");

        /// <summary>
        ///     Gets if a warning was written.
        /// </summary>
        public bool HasWarnings { get; private set; }

        /// <summary>
        ///     Gets if an error was written.
        /// </summary>
        public bool HasErrors { get; private set; }

        /// <summary>
        ///     Gets if a fatal error was written.
        /// </summary>
        public bool HasFatalErrors { get; private set; }

        /// <inheritdoc />
        public void Write(LogLevel level, string message)
        {
            CompilerLogger.Log(level, message);
            HasWarnings |= level == LogLevel.Warn;
            HasErrors |= level == LogLevel.Error;
            HasFatalErrors |= level == LogLevel.Fatal;
        }
    }
}
