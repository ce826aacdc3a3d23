/*
 * Drives the compiler application's lifetime and its two shell commands. The host calls
 * Initialize, then Run only if Initialize returned true, then Shutdown. Initialize takes a
 * machine-wide single-instance lock and hands the exit and compile commands to the shell service,
 * and Run puts the compile view into the shell and shows it. Both commands and the window's
 * closing check read the compile service's IsCompileExecuting flag, so the window can't be closed
 * and a second compile can't be started while one runs. Changes to that flag and to the settings'
 * HasErrors are watched, so the commands re-query whether they can execute.
 */
namespace Scada.WebEngine.Compiler.Applications.Controller
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.IO;
    using System.Waf.Applications;
    using Scada.WebEngine.Localization;
    using Services;
    using ViewModels;

    /// <summary>
    ///     Controls the setup process.
    /// </summary>
    [Export(typeof (IApplicationController))]
    internal class ApplicationController : IApplicationController
    {
        private readonly CompositionContainer _compositionContainer;
        private readonly IEnvironmentService _environmentService;
        private readonly ICompileService _compileService;
        private readonly ShellService _shellService;
        private readonly IPresentationService _presentationService;
        private readonly DelegateCommand _exitCommand;
        private readonly DelegateCommand _compileCommand;
        private readonly ShellViewModel _shellViewModel;
        private SingleGlobalInstanceLock _singleGlobalInstanceLock;


        /// <summary>
        ///     Initializes a new instance of the ApplicationController class.
        /// </summary>
        [ImportingConstructor]
        public ApplicationController(CompositionContainer compositionContainer, IEnvironmentService environmentService,
            ICompileService compileService, ShellService shellService, IPresentationService presentationService,
            Lazy<ShellViewModel> shellViewModel)
        {
            _compositionContainer = compositionContainer;
            _environmentService = environmentService;
            _compileService = compileService;
            _shellService = shellService;
            _presentationService = presentationService;

            // Reading Value creates the shell view model right here, so its view exists before it
            // is handed to the shell service and before Closing is subscribed.
            _shellViewModel = shellViewModel.Value;
            shellService.ShellView = _shellViewModel.View;
            _shellViewModel.Closing += ShellViewModelClosing;

            _exitCommand = new DelegateCommand(OnClose, OnCanClose);
            _compileCommand = new DelegateCommand(OnCompileCommand, OnCanExecuteCompileCommand);

            // Weak subscriptions by property name: when a compile starts or ends, or the data
            // directory becomes valid or invalid, both commands re-query CanExecute. The manager
            // holds the handlers weakly, so the services don't keep this controller alive.
            PropertyChangedEventManager.AddHandler(_compileService, OnCompileProgressChanged, "IsCompileExecuting");
            PropertyChangedEventManager.AddHandler(_compileService.CompileSettings, OnCompileSettingsHasErrorsChanged,
                "HasErrors");
        }

        private void OnCompileProgressChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            UpdateCommands();
        }

        private void OnCompileSettingsHasErrorsChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            UpdateCommands();
        }

        /// <summary>
        /// Call CanExecute on commands.
        /// </summary>
        private void UpdateCommands()
        {
            _compileCommand.RaiseCanExecuteChanged();
            _exitCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        ///     Initializes the application. Returns false if the application should be terminated immediately.
        /// </summary>
        /// <returns>Determines if the application should continue with the Run method or should be terminated immediately.</returns>
        public bool Initialize()
        {
            _singleGlobalInstanceLock = new SingleGlobalInstanceLock();
            // IsCreated is false when another process on the machine already holds the named
            // mutex; the lock object is still kept in the field so Shutdown disposes it.
            if (_singleGlobalInstanceLock.IsCreated == false)
            {
                _presentationService.ShowError(CompilerResources.ApplicationController_InstanceAlreadyStartedMessage);
                return false;
            }

            // The commands are published only after the lock is won, so a refused second instance
            // never exposes them.
            _shellService.ExitCommand = _exitCommand;
            _shellService.CompileCommand = _compileCommand;
            return true;
        }

        /// <summary>
        ///     Starts the application. Is only called when the Initialize method returns true.
        /// </summary>
        public void Run()
        {
            // The compile view model is resolved from the container only now, after Initialize
            // succeeded, and its view becomes the shell content before the window is shown.
            var compileViewModel = _compositionContainer.GetExportedValue<CompileViewModel>();
            _shellViewModel.ContentView = compileViewModel.View;

            _shellViewModel.Show();
        }

        /// <summary>
        ///     Stops the application.
        /// </summary>
        public void Shutdown()
        {
            // Settings are saved first. The null check covers a Shutdown without a prior
            // Initialize, and clearing the field makes a second Shutdown skip the dispose.
            _environmentService.SaveSettings();
            if (_singleGlobalInstanceLock != null)
            {
                _singleGlobalInstanceLock.Dispose();
                _singleGlobalInstanceLock = null;
            }
        }

        private bool OnCanClose()
        {
            return !_compileService.IsCompileExecuting;
        }

        private void OnClose()
        {
            _shellViewModel.Close();
        }

        private bool OnCanExecuteCompileCommand(object arg)
        {
            // Compiling needs a data directory path that passes validation and no compile already
            // running.
            return !_compileService.CompileSettings.HasErrors && !_compileService.IsCompileExecuting;
        }

        private void OnCompileCommand(object obj)
        {
            // The user is asked only when the data directory doesn't exist; choosing cancel
            // returns without compiling, and choosing create goes on to Compile.
            if (!Directory.Exists(_compileService.CompileSettings.DataDirectoryPath) && !_presentationService
                .ShowCreateCancelQuestion(CompilerResources.ApplicationController_CreateDirectoryMessage))
                return;

            _compileService.Compile();
        }

        private void ShellViewModelClosing(object sender, CancelEventArgs e)
        {
            // Cancelling here blocks closing by any route, including the window's own close
            // button, while a compile runs; OnCanClose applies the same rule but only disables the
            // exit command.
            e.Cancel = _compileService.IsCompileExecuting;
        }
    }
}
