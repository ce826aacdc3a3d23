/*
 * Severity images for the log-file message box, from plain information up to a fatal error.
 */
namespace Scada.WebEngine.Compiler.Applications.Services
{
    public enum MessageImage
    {
        Info,
        Warning,
        Error,
        FatalError
    }
}
