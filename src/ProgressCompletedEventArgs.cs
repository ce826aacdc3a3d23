using System;

namespace Scada.WebEngine.Compiler.Applications
{
    /// <summary>
    /// Event arguments for ProgressCompleted event.
    /// </summary>
    public class ProgressCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the ProgressCompletedEventArgs class.
        /// </summary>
        public ProgressCompletedEventArgs(bool isFatalErrorOccurred, bool isErrorOccurred, bool isWarningOccurred)
        {
            IsFatalErrorOccurred = isFatalErrorOccurred;
            IsErrorOccurred = isErrorOccurred;
            IsWarningOccurred = isWarningOccurred;
        }

        /// <summary>
        /// Gets if a fatal error occurred in the process.
        /// </summary>
        public bool IsFatalErrorOccurred { get; private set; }

        /// <summary>
        /// Gets if a error occurred in the process.
        /// </summary>
        public bool IsErrorOccurred { get; private set; }

        /// <summary>
        /// Gets if a warning occurred in the process.
        /// </summary>
        public bool IsWarningOccurred { get; private set; }
    }
}
