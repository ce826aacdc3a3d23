using System;

namespace Scada.WebEngine.Compiler.Applications
{
    /// <summary>
    /// Progress object for UI.
    /// </summary>
    public interface IProgress
    {
        event EventHandler<ProgressEventArgs> ProgressChanged;
        event EventHandler                    ProgressStarted;
        event EventHandler<ProgressCompletedEventArgs> ProgressCompleted;

        /// <summary>
        /// Reports that the process was started.
        /// </summary>
        void ReportProgressStarted();

        /// <summary>
        /// Reports that the process status has changed.
        /// </summary>
        void ReportProgressChanged(int progressValue, string progressText);

        /// <summary>
        /// Reports that the process status has changed.
        /// </summary>
        void ReportProgressCompleted (bool isFatalErrorOccurred, bool isErrorOccurred, bool isWarningOccurred);
    }
}
