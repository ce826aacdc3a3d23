/*
 * Runs a compile on a background worker and reports it to the UI. Compile creates a message sink,
 * sets IsCompileExecuting, raises ProgressStarted and starts the worker. The worker connects to
 * the running editor over COM, points the NLog file target at a log in the data directory,
 * compiles, and renames the log after the produced data bundle. Worker progress and completion
 * come back through BackgroundWorker events, raised on the starting thread when it has a
 * synchronization context, and are forwarded to Progress. Completion clears the flag and reports
 * the sink's fatal, error and warning flags.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using NLog;
using NLog.Targets;
using Scada.WebEngine.APIEditorConnector;
using Scada.WebEngine.Compiler.Applications.Models;
using Scada.WebEngine.Compiler.Messages;
using Scada.WebEngine.Data.ScadaAPI;
using Scada.WebEngine.Localization;

namespace Scada.WebEngine.Compiler.Applications.Services
{
    /// <summary>
    /// Service to start compile operations.
    /// </summary>
    [Export(typeof (ICompileService))]
    public class CompileService : System.Waf.Foundation.Model, ICompileService
    {
        private static readonly Logger ProgressLogger = LogManager.GetLogger("ProgressLogger");
        private bool _isCompileExecuting;

        /// <summary>
        ///     Initializes a new instance of the CompileService class.
        /// </summary>
        [ImportingConstructor]
        public CompileService (IEnvironmentService environmentService)
        {
            Progress = new Progress ();
            CompileSettings = new CompileSettings (environmentService);
        }

        /// <summary>
        ///     Gets if a compile operation is executing.
        /// </summary>
        public bool IsCompileExecuting
        {
            get { return _isCompileExecuting; }
            // SetProperty raises PropertyChanged, which the application controller watches to
            // enable or disable its commands.
            set { SetProperty(ref _isCompileExecuting, value); }
        }

        /// <summary>
        ///     Gets the compile settings for the next compile operation.
        /// </summary>
        public CompileSettings CompileSettings { get; }

        /// <summary>
        ///     Gets the progress of the next compile operation. Should be only used to register for notifications.
        /// </summary>
        public IProgress Progress { get; }

        /// <summary>
        ///     Gets the latest log file path if already compiled at least one time.
        /// </summary>
        public string LatestLogFilePath { get; private set; }

        /// <summary>
        ///     Starts the compile operation.
        /// </summary>
        public void Compile()
        {
            var messageSink =  new MessageNLogSink();
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.DoWork += BackgroundWorker_DoWork_Compile;
            worker.ProgressChanged += delegate(object sender, System.ComponentModel.ProgressChangedEventArgs e)
            {
                // Text is logged only when the report carries a non-empty string; the
                // percentage-only reports from the compile context have a null UserState and pass
                // null text on.
                var message = (string) e.UserState;
                if (!string.IsNullOrEmpty (message))
                    ProgressLogger.Info(message);

                Progress.ReportProgressChanged(e.ProgressPercentage, message);
            };
            worker.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                // The flag is cleared before completion is reported, so handlers that re-query
                // their commands, such as the compile view model's, already see the compile as
                // finished.
                IsCompileExecuting = false;
                Progress.ReportProgressCompleted(messageSink.HasFatalErrors, messageSink.HasErrors, messageSink.HasWarnings);
            };

            // Set and announced before the worker starts, so the view clears its log and disables
            // its commands before any progress arrives.
            IsCompileExecuting = true;
            Progress.ReportProgressStarted();
            worker.RunWorkerAsync(messageSink);
        }

        /// <summary>
        /// Run compile in worker.
        /// </summary>
        private void BackgroundWorker_DoWork_Compile(object sender, DoWorkEventArgs e)
        {
            var messageSink = e.Argument as IMessageSink;
            var worker = (BackgroundWorker) sender;

            // Creating the COM editor object fails with COMException when the editor can't be
            // reached; that case ends the work with a fatal log entry and no compile.
            IEditorApplication editor = null;
            try
            {
                editor = new EditorApplication();
            }
            catch (System.Runtime.InteropServices.COMException)
            { }
            if (editor == null)
            {
                ProgressLogger.Fatal(CompilerResources.CompilerViewModel_EditorNotRunning_Message);
                return;
            }

            try
            {
                // For a data directory of C:\Out the log is first written to C:\Out\Compiler.log.
                // If the configuration has no target named file, or that target isn't a
                // FileTarget, the cast or the assignment throws and the general catch logs it as
                // fatal.
                LatestLogFilePath = Path.Combine(CompileSettings.DataDirectoryPath, "Compiler.log");
                var compilerLogTarget = (FileTarget)LogManager.Configuration.FindTargetByName("file");
                compilerLogTarget.FileName = LatestLogFilePath;
                var compileContext = new CompileContext(editor, messageSink, CompileSettings.DataDirectoryPath);
                compileContext.ProgressChanged += (sender2, progress) => worker.ReportProgress ((int) progress.Progress);
                compileContext.Compile (false);

                // The log takes the last data bundle's name with a .log extension, so
                // C:\Out\site.bundle gives C:\Out\site.log; an existing file there is deleted
                // first because File.Move fails when the destination exists.
                string finalLogFilePath = Path.ChangeExtension(compileContext.LastDataBundleFilePath, "log");
                if (File.Exists(finalLogFilePath))
                    File.Delete(finalLogFilePath);

                File.Move(LatestLogFilePath, finalLogFilePath);
                // Updated so the open-log command opens the renamed file.
                LatestLogFilePath = finalLogFilePath;

                e.Result = true;
            }
            catch (CompilerException)
            {
                // A compiler exception isn't logged here, unlike other exceptions; the log is then
                // not renamed, and LatestLogFilePath still names Compiler.log.
                e.Result = false;
            }
            catch (Exception ex)
            {
                ProgressLogger.Fatal(ex, ex.Message);
                e.Result = false;
            }
        }
    }
}
