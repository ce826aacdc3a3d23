/*
 * Test doubles for the views and the presentation service. The compiler view ignores log calls,
 * and the shell view keeps its window properties as plain values while replaying the closing
 * sequence. The presentation double answers dialogs with fixed replies and records the last log
 * file message.
 */
using System;
using System.ComponentModel;
using NLog;
using Scada.WebEngine.Compiler.Applications.Services;
using Scada.WebEngine.Compiler.Applications.Views;

namespace Scada.WebEngine.Compiler.Tests
{
    internal class CompilerViewDouble : ICompilerView
    {
        public object DataContext { get; set; }

        public void LogText(LogLevel logLevel, string log)
        {
        }

        public void CopyToClipboard()
        {
        }

        public void ClearLog()
        {
        }
    }

    internal class ShellViewDouble : IShellView
    {
        public object DataContext { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
        public double MinWidth { get; set; }
        public double Height { get; set; }
        public double MinHeight { get; set; }
        public bool IsMaximized { get; set; }
        public event CancelEventHandler Closing;
        public event EventHandler Closed;

        public void Show()
        {
        }

        public void Close()
        {
            // As with a window, Closed is raised only when no Closing handler set Cancel.
            var e = new CancelEventArgs();
            Closing?.Invoke(this, e);
            if (!e.Cancel)
                Closed?.Invoke(this, EventArgs.Empty);
        }
    }

    internal class PresentationDouble : IPresentationService
    {
        /// <summary>
        /// Null makes the folder dialog report a cancel; any other value is returned as the chosen
        /// path.
        /// </summary>
        public string ChosenFolder;
        public Tuple<string, MessageImage> LastMessage;

        public double VirtualScreenLeft => 0;
        public double VirtualScreenTop => 0;
        /// <summary>
        /// A fixed 1920 by 1080 screen at the origin, so window placement is the same on every
        /// machine.
        /// </summary>
        public double VirtualScreenWidth => 1920;
        public double VirtualScreenHeight => 1080;

        public void InitializeCultures()
        {
        }

        public BrowseFolderDialogResult ShowBrowseFolderDialog(string initializationPath = null)
        {
            return new BrowseFolderDialogResult(ChosenFolder != null, ChosenFolder);
        }

        /// <summary>
        /// Always answers OK.
        /// </summary>
        public bool ShowCreateCancelQuestion(string message) => true;

        public bool ShowOpenLogFileCloseMessageBox(string message, MessageImage messageImage = MessageImage.Info)
        {
            LastMessage = Tuple.Create(message, messageImage);
            // Answers No after recording the message and its image.
            return false;
        }

        public void CopyToClipboard(string text)
        {
        }

        public void ShowError(string message)
        {
        }
    }
}
