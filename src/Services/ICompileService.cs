using System.ComponentModel;
using Scada.WebEngine.Compiler.Applications.Models;

namespace Scada.WebEngine.Compiler.Applications.Services
{
    /// <summary>
    ///     Interface for a service to start compile operations.
    /// </summary>
    public interface ICompileService : INotifyPropertyChanged
    {
        /// <summary>
        ///     Gets the latest log file path if already compiled at least one time.
        /// </summary>
        string LatestLogFilePath { get; }

        /// <summary>
        ///     Gets if a compile operation is executing.
        /// </summary>
        bool IsCompileExecuting { get; }

        /// <summary>
        ///     Gets the progress of the next compile operation. Should be only used to register for notifications.
        /// </summary>
        IProgress Progress { get; }

        /// <summary>
        ///     Gets the compile settings for the next compile operation.
        /// </summary>
        CompileSettings CompileSettings { get; }

        /// <summary>
        ///     Starts the compile operation. Uses the compile settings to determine what kind of compile operation should be
        ///     used.
        /// </summary>
        void Compile ();
    }
}
