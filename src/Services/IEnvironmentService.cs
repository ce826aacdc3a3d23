namespace Scada.WebEngine.Compiler.Applications.Services
{
    /// <summary>
    ///     Interface for an environment service that allows to store setting's.
    /// </summary>
    public interface IEnvironmentService
    {
        /// <summary>
        ///     Gets the setting for the specified name.
        /// </summary>
        /// <typeparam name="TValueType">The value type of the setting.</typeparam>
        /// <param name="name">The name of the setting.</param>
        /// <returns>Returns the default value of the specified type, if no matching name is found.</returns>
        TValueType GetSetting<TValueType>(string name);

        /// <summary>
        ///     Stores the value for the specified name.
        /// </summary>
        /// <typeparam name="TValueType">The value type of the setting.</typeparam>
        /// <param name="name">The name of the setting.</param>
        /// <param name="value">The value of the setting.</param>
        void SaveSetting<TValueType>(string name, TValueType value);

        /// <summary>
        ///     Stores all settings if required. Should be called always when the application is shut down.
        /// </summary>
        void SaveSettings();
    }
}
