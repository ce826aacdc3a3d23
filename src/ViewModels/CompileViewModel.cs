/*
 * Backs the compile view. It mirrors the compile service's progress into ProgressValue and the
 * view's log, and offers commands to pick the data directory, copy the log, open the log file and
 * open the data directory. The constructor subscribes to the service's Progress events: start
 * resets the bar and clears the log, each change updates the bar, and completion sets
 * IsProgressCompleted and may show a message box offering to open the log. All four commands are
 * disabled while a compile runs, so UpdateCommands is called at start and at completion to make
 * them re-query.
 */
namespace Scada.WebEngine.Compiler.Applications.ViewModels
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using Scada.WebEngine.Compiler.Applications.Services;
    using System.Waf.Applications;
    using System.Windows;
    using Scada.WebEngine.Localization;
    using Scada.WebEngine.Compiler.Applications.Views;

    /// <summary>
    /// Compile ViewModel.
    /// </summary>
    [Export]
    public class CompileViewModel : ViewModel<ICompilerView>
    {
        private readonly IPresentationService _presentationService;
        private bool _isValid;
        private int  _progressValue;
        private bool _isProgressCompleted;


        /// <summary>
        /// Initializes a new instance of the CompileViewModel class.
        /// </summary>
        [ImportingConstructor]
        public CompileViewModel(ICompilerView view, IShellService shellService, IPresentationService presentationService, ICompileService compileService)
        : base(view)
        {
            _presentationService     = presentationService;
            ShellService             = shellService;
            CompileService           = compileService;
            // Raised synchronously from CompileService.Compile after IsCompileExecuting is already
            // true, so UpdateCommands here disables every command.
            CompileService.Progress.ProgressStarted += delegate
                {
                    ProgressValue = 0;
                    ViewCore.ClearLog ();
                    UpdateCommands ();
                };
            CompileService.Progress.ProgressCompleted += delegate(object sender, ProgressCompletedEventArgs args)
                {
                    // Set before UpdateCommands so the copy and open-log commands become
                    // available; nothing here resets it, so it stays true for later compiles.
                    IsProgressCompleted = true;
                    UpdateCommands ();
                    bool opened = false;
                    bool logOpenResult = false;

                    // At most one message box is shown, for the most severe outcome: fatal before
                    // error before warning. For example, with errors and warnings both reported
                    // only the error box appears; with none of the three, no box appears and the
                    // log isn't opened.
                    if (args.IsFatalErrorOccurred)
                    {
                        logOpenResult = presentationService.ShowOpenLogFileCloseMessageBox(CompilerResources.CompileViewModel_FatalErrorsOccurred_Message, MessageImage.FatalError);
                        opened = true;
                    }
                    if (args.IsErrorOccurred && !opened)
                    {
                        logOpenResult = presentationService.ShowOpenLogFileCloseMessageBox (CompilerResources.CompileViewModel_ErrorsOccurred_Message, MessageImage.Error);
                        opened = true;
                    }
                    if (args.IsWarningOccurred && !opened)
                    {
                        logOpenResult = presentationService.ShowOpenLogFileCloseMessageBox (CompilerResources.CompileViewModel_WarningsOccurred_Message, MessageImage.Warning);
                        opened = true;
                    }

                    // The log is opened only when a box was shown and the user chose Open in it.
                    if (opened && logOpenResult)
                        OnOpenLogFileCommand ();
                };
            CompileService.Progress.ProgressChanged += delegate(object sender, ProgressEventArgs args)
                {
                    // Only the value is used; the report's text is ignored here.
                    ProgressValue = args.ProgressValue;
                };

            BrowseDataDirectoryCommand = new DelegateCommand(OnBrowseDataDirectoryCommand, OnCanBrowseDataDirectoryCommand);

            CopyProgressLogToClipboardCommand = new DelegateCommand(OnCopyProgressLogToClipboardCommand, OnCanCopyProgressLogToClipboardCommand);
            OpenLogFileCommand = new DelegateCommand(OnOpenLogFileCommand, OnCanOpenLogFileCommand);
            OpenInExplorerCommand = new DelegateCommand(OnOpenInExplorerCommand, OnCanOpenInExplorerCommand);
        }

        private void UpdateCommands()
        {
            BrowseDataDirectoryCommand.RaiseCanExecuteChanged();

            CopyProgressLogToClipboardCommand.RaiseCanExecuteChanged();
            OpenLogFileCommand.RaiseCanExecuteChanged();
            OpenInExplorerCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Gets or sets the progress value.
        /// </summary>
        public int ProgressValue
        {
            get { return _progressValue; }
            set { SetProperty(ref _progressValue, value); }
        }

        /// <summary>
        /// Gets or sets whether a compile operation was finished at least once since application launch.
        /// </summary>
        public bool IsProgressCompleted
        {
            get { return _isProgressCompleted; }
            set { SetProperty(ref _isProgressCompleted, value); }
        }

        /// <summary>
        /// Gets if all inputs of the View are valid.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            set { SetProperty(ref _isValid, value); }
        }

        /// <summary>
        /// Gets the shell service.
        /// </summary>
        public IShellService ShellService { get; }

        /// <summary>
        /// Gets the compile service.
        /// </summary>
        public ICompileService CompileService { get; set; }

        /// <summary>
        /// Gets the CopyProgressLogToClipboard MVVM command.
        /// </summary>
        public DelegateCommand CopyProgressLogToClipboardCommand { get; private set; }

        /// <summary>
        /// Gets the OpenLogFile MVVM command.
        /// </summary>
        public DelegateCommand OpenLogFileCommand { get; private set; }

        /// <summary>
        /// Gets the OpenInExplorerCommand MVVM command.
        /// </summary>
        public DelegateCommand OpenInExplorerCommand { get; private set; }

        /// <summary>
        /// Gets the BrowseDataDirectory MVVM command.
        /// </summary>
        public DelegateCommand BrowseDataDirectoryCommand { get; private set; }

        /// <summary>
        /// Determines whether OpenInExplorer command can be executed.
        /// </summary>
        private bool OnCanOpenInExplorerCommand ()
        {
            return !CompileService.IsCompileExecuting;
        }

        /// <summary>
        /// Executes OpenInExplorer command.
        /// </summary>
        private void OnOpenInExplorerCommand ()
        {
            try
            {
                // Starting a directory path opens it in the shell's file browser; any failure,
                // such as a directory that doesn't exist, is shown to the user as an error message
                // instead of propagating.
                Process.Start(CompileService.CompileSettings.DataDirectoryPath);
            }
            catch (Exception ex)
            {
                _presentationService.ShowError (ex.Message);
            }
        }

        /// <summary>
        /// Determines whether OpenLogFile command can be executed.
        /// </summary>
        private bool OnCanOpenLogFileCommand ()
        {
            // LatestLogFilePath is set only once a worker has got past connecting to the editor,
            // so the command stays disabled until a finished compile has reached that step.
            return !CompileService.IsCompileExecuting && !string.IsNullOrEmpty(CompileService.LatestLogFilePath) && IsProgressCompleted;
        }

        /// <summary>
        /// Executes OpenLogFile command.
        /// </summary>
        private void OnOpenLogFileCommand()
        {
            try
            {
                // Opens the log with the application associated with its extension; errors are
                // shown rather than thrown.
                Process.Start(CompileService.LatestLogFilePath);
            }
            catch (Exception ex)
            {
                _presentationService.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Determines whether BrowseDataDirectory command can be executed.
        /// </summary>
        private bool OnCanBrowseDataDirectoryCommand(object o)
        {
            return !CompileService.IsCompileExecuting;
        }

        /// <summary>
        /// Executes BrowseDataDirectory command.
        /// </summary>
        private void OnBrowseDataDirectoryCommand(object obj)
        {
            // The dialog starts in the common application data folder, not at the current data
            // directory.
            string initializationPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            var result = _presentationService.ShowBrowseFolderDialog(initializationPath);
            // A cancelled dialog leaves the setting untouched.
            if (!result.IsValid)
                return;

            // GetFullPath turns the selection into an absolute path; assigning it validates the
            // value and saves it through CompileSettings.
            CompileService.CompileSettings.DataDirectoryPath = Path.GetFullPath(result.SelectedDirectoryPath);
        }

        /// <summary>
        /// Determines whether CopyProgressLogToClipboard command can be executed.
        /// </summary>
        private bool OnCanCopyProgressLogToClipboardCommand(object o)
        {
            // Copying needs a finished compile, so the log is complete, and no compile running.
            return !CompileService.IsCompileExecuting && IsProgressCompleted;
        }

        /// <summary>
        /// Executes CopyProgressLogToClipboard command.
        /// </summary>
        private void OnCopyProgressLogToClipboardCommand(object obj)
        {
            // Copying is delegated to the view.
            ViewCore.CopyToClipboard();
        }
    }
}
