namespace Scada.WebEngine.Compiler.Applications.Controller
{
    /// <summary>
    ///     Interface for the application controller. Controls the setup process.
    /// </summary>
    public interface IApplicationController
    {
        /// <summary>
        ///     Initializes the application. Returns false if the application should be terminated immediately.
        /// </summary>
        /// <returns>Determines if the application should continue with the Run method or should be terminated immediately.</returns>
        bool Initialize();

        /// <summary>
        ///     Starts the application. Is only called when the Initialize method returns true.
        /// </summary>
        void Run();

        /// <summary>
        ///     Stops the application.
        /// </summary>
        void Shutdown();
    }
}
