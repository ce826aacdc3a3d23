using System;

namespace Scada.WebEngine.Compiler
{
    /// <summary>
    ///     Event arguments for the CompileContext.ProgressChanged event.
    /// </summary>
    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(double progress)
        {
            Progress = progress;
        }

        /// <summary>
        ///     Gets the percent done.
        /// </summary>
        public double Progress { get; }
    }
}
