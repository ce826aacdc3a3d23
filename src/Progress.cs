/*
 * Relays compile progress to subscribers by raising one of three events. Each Report method copies
 * the event's delegate to a local before the null check, so a handler removed between the check
 * and the call can't cause a null reference. Handlers run synchronously on the calling thread, and
 * nothing is raised when no one has subscribed.
 */
using System;
using NLog;

namespace Scada.WebEngine.Compiler.Applications
{
    /// <summary>
    /// Progress object for UI.
    /// </summary>
    public class Progress : IProgress
    {
        public event EventHandler<ProgressEventArgs> ProgressChanged;
        public event EventHandler                    ProgressStarted;
        public event EventHandler<ProgressCompletedEventArgs> ProgressCompleted;



        /// <inheritdoc />
        public void ReportProgressStarted()
        {
            EventHandler handler = ProgressStarted;

            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        public void ReportProgressChanged(int progressValue, string progressText)
        {
            EventHandler<ProgressEventArgs> handler = ProgressChanged;

            if (handler != null)
                handler(this, new ProgressEventArgs(progressValue, progressText));
        }

        /// <inheritdoc />
        public void ReportProgressCompleted (bool isFatalErrorOccurred, bool isErrorOccurred, bool isWarningOccurred)
        {
            EventHandler<ProgressCompletedEventArgs> handler = ProgressCompleted;

            if (handler != null)
                handler(this, new ProgressCompletedEventArgs (isFatalErrorOccurred, isErrorOccurred, isWarningOccurred));
        }
    }
}
