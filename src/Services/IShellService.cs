namespace Scada.WebEngine.Compiler.Applications.Services
{
    using System.ComponentModel;
    using System.Windows.Input;

    /// <summary>
    /// Interface for a service that provides the management for displaying views in the application's shell.
    /// </summary>
    public interface IShellService : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the shell view.
        /// </summary>
        object ShellView { get; }

        /// <summary>
        ///     product name
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// Gets the exit command.
        /// </summary>
        ICommand ExitCommand { get; }

        /// <summary>
        /// Gets the compile command.
        /// </summary>
        ICommand CompileCommand { get; }
    }
}
