namespace Scada.WebEngine.Compiler.Applications.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using Scada.WebEngine.Compiler.Applications.Services;
    using Scada.WebEngine.Compiler.Applications.Views;

    /// <summary>
    ///     Shell ViewModel.
    /// </summary>
    [Export]
    public class ShellViewModel : ViewModel<IShellView>
    {
        private readonly IPresentationService _presentationService;
        private readonly IShellService        _shellService;
        private readonly IEnvironmentService   _environmentService;
        private object _contentView;
        private string _profileName;


        /// <summary>
        ///     Initializes a new instance of the ShellViewModel class.
        /// </summary>
        [ImportingConstructor]
        public ShellViewModel(IShellView view, IPresentationService presentationService, IShellService shellService, IEnvironmentService environmentService)
            : base(view)
        {
            _presentationService  = presentationService;
            _shellService         = shellService;
            _environmentService   = environmentService;

            view.Closing += ViewClosing;
            view.Closed  += ViewClosed;

            SwitchSizeProfile("default", 650, 600);
        }

        /// <summary>
        ///     Switches the size profile of the window.
        ///     The current size values of the window are saved in the environment for the last used profile. The size
        ///     values of the new profile will be loaded from the environment and used for this window instance.
        /// </summary>
        public void SwitchSizeProfile (string profileName, double minHeight, double minWidth)
        {
            SaveProfile();

            var left = _environmentService.GetSetting<double>(string.Format("{0}_Left", profileName));
            var top = _environmentService.GetSetting<double>(string.Format("{0}_Top", profileName));
            var width = _environmentService.GetSetting<double>(string.Format("{0}_Width", profileName));
            var height = _environmentService.GetSetting<double>(string.Format("{0}_Height", profileName));
            if (
                (width > 0) &&
                (height > 0) &&
                (left >= _presentationService.VirtualScreenLeft) &&
                (left < _presentationService.VirtualScreenLeft + _presentationService.VirtualScreenWidth) &&
                (top >= _presentationService.VirtualScreenTop) &&
                (top < _presentationService.VirtualScreenTop + _presentationService.VirtualScreenHeight) &&
                (width <= _presentationService.VirtualScreenWidth) &&
                (height <= _presentationService.VirtualScreenHeight))
            {
                ViewCore.Left = left;
                ViewCore.Top = top;
                ViewCore.Height = height;
                ViewCore.Width = width;
            }

            ViewCore.IsMaximized = _environmentService.GetSetting<bool>(string.Format("{0}_IsMaximized", profileName));
            ViewCore.MinHeight = minHeight;
            ViewCore.MinWidth = minWidth;
            _profileName = profileName;
        }

        /// <summary>
        ///     Gets the shell service.
        /// </summary>
        public IShellService ShellService
        {
            get { return _shellService; }
        }

        /// <summary>
        ///     Gets or sets the content display by view.
        /// </summary>
        public object ContentView
        {
            get { return _contentView; }
            set { SetProperty (ref _contentView, value); }
        }

        /// <summary>
        ///     Shows the View.
        /// </summary>
        public void Show ()
        {
            ViewCore.Show();
        }

        /// <summary>
        ///     Closes this view.
        /// </summary>
        public void Close ()
        {
            ViewCore.Close();
        }

        /// <summary>
        ///     Occurs when this window is closing.
        /// </summary>
        public event CancelEventHandler Closing;

        /// <summary>
        ///     Invokes the Closing event.
        /// </summary>
        /// <param name="e">Provides data for the Closing event.</param>
        protected virtual void OnClosing (CancelEventArgs e)
        {
            if (Closing != null) Closing(this, e);
        }

        private void ViewClosing (object sender, CancelEventArgs e)
        {
            OnClosing(e);
        }

        private void ViewClosed (object sender, EventArgs e)
        {
            SaveProfile();
        }

        private void SaveProfile ()
        {
            if (string.IsNullOrEmpty(_profileName))
                return;

            _environmentService.SaveSetting(string.Format("{0}_Left", _profileName), ViewCore.Left);
            _environmentService.SaveSetting(string.Format("{0}_Top", _profileName), ViewCore.Top);
            _environmentService.SaveSetting(string.Format("{0}_Height", _profileName), ViewCore.Height);
            _environmentService.SaveSetting(string.Format("{0}_Width", _profileName), ViewCore.Width);
            _environmentService.SaveSetting(string.Format("{0}_IsMaximized", _profileName), ViewCore.IsMaximized);
        }
    }
}
