using System.ComponentModel.Composition;
using Scada.WebEngine.Localization;

namespace Scada.WebEngine.Compiler.Applications.Services
{
    using System.Windows.Input;

    /// <summary>
    ///     Provides management for displaying views in the application's shell.
    /// </summary>
    [Export(typeof (IShellService))]
    [Export]
    public class ShellService : System.Waf.Foundation.Model, IShellService
    {
        private object      _shellView;
        private ICommand    _exitCommand;
        private ICommand    _compileCommand;
        private string      _productName;

        /// <summary>
        ///     Initializes a new instance of the ShellService class.
        /// </summary>
        [ImportingConstructor]
        public ShellService()
        {
            ProductName = CompilerResources.ProductName;
        }

        /// <summary>
        ///     Product name
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
            set { SetProperty(ref _productName, value); }
        }

        /// <summary>
        ///     Gets the exit command.
        /// </summary>
        public ICommand ExitCommand
        {
            get { return _exitCommand; }
            set { SetProperty (ref _exitCommand, value); }
        }

        /// <summary>
        ///     Gets the compile command.
        /// </summary>
        public ICommand CompileCommand
        {
            get { return _compileCommand; }
            set { SetProperty(ref _compileCommand, value); }
        }

        /// <summary>
        ///     Gets or sets the shell view.
        /// </summary>
        public object ShellView
        {
            get { return _shellView; }
            set { SetProperty(ref _shellView, value); }
        }
    }
}
