/*
 * Hosts the compiler settings and progress log. On construction it adds an NLog rule sending every
 * level of every logger to LogText, which appends "Level: message" lines to the log box on the UI
 * thread.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using NLog;
using NLog.Targets;
using Scada.WebEngine.Compiler.Applications.Views;

namespace Scada.WebEngine.Compiler.Presentation.Views
{
    /// <summary>
    ///     Shows the compile settings and the progress log; every logger's messages reach the log.
    /// </summary>
    [Export(typeof (ICompilerView))]
    public partial class CompilerView : UserControl, ICompilerView
    {
        public CompilerView()
        {
            InitializeComponent();
            LogManager.Configuration.AddRuleForAllLevels(
                new MethodCallTarget("view", (logEvent, parameters) => LogText(logEvent.Level, logEvent.FormattedMessage)));
            // Loggers created before this point, such as static ones, only pick up the new rule
            // after this reconfiguration.
            LogManager.ReconfigExistingLoggers();
        }

        /// <inheritdoc />
        public void LogText(LogLevel logLevel, string log)
        {
            // BeginInvoke because NLog may call this from the compiling thread; the caller does
            // not wait for the UI.
            Dispatcher.BeginInvoke((System.Action) (() =>
            {
                LogBox.AppendText(string.Format("{0}: {1}\n", logLevel, log));
                LogBox.ScrollToEnd();
            }));
        }

        /// <inheritdoc />
        public void CopyToClipboard()
        {
            Clipboard.SetText(LogBox.Text);
        }

        /// <inheritdoc />
        public void ClearLog()
        {
            LogBox.Clear();
        }
    }
}
