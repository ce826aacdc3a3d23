using System;

namespace Scada.WebEngine.Compiler.Applications
{
    /// <summary>
    /// Event arguments for ProgressChanged event.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the ProgressEventArgs class.
        /// </summary>
        public ProgressEventArgs(int progressValue, string progressText)
        {
            ProgressValue = progressValue;
            ProgressText = progressText;
        }

        /// <summary>
        /// Gets or sets the progress value.
        /// </summary>
        public int ProgressValue { get; private set; }

        /// <summary>
        /// Gets or sets the progress text.
        /// </summary>
        public string ProgressText { get; private set; }
    }
}
