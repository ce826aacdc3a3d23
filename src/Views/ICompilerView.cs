namespace Scada.WebEngine.Compiler.Applications.Views
{
    using System.Waf.Applications;
    using NLog;

    /// <summary>
    ///     Interface for the a Compiler View.
    /// </summary>
    public interface ICompilerView : IView
    {
        void LogText(LogLevel logLevel, string log);

        void CopyToClipboard();

        void ClearLog();
    }
}
