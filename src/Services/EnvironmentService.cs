/*
 * Keeps settings as name=value lines in Settings.txt under the user's application data folder. The
 * constructor loads them once, GetSetting and SaveSetting work only on the in-memory dictionary,
 * and nothing reaches the file until SaveSettings is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Scada.WebEngine.Compiler.Applications.Services
{
    /// <summary>
    ///     Environment service that keeps the settings in a file under the user's application data folder.
    /// </summary>
    [Export(typeof (IEnvironmentService))]
    public class EnvironmentService : IEnvironmentService
    {
        private readonly string _settingsFilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Scada.WebEngine.Compiler", "Settings.txt");
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();

        /// <summary>
        ///     Initializes a new instance of the EnvironmentService class with the settings saved last.
        /// </summary>
        public EnvironmentService()
        {
            if (!File.Exists(_settingsFilePath))
                return;

            // Lines without '=' are skipped. Splitting at the first '=' lets a value contain '=',
            // and a name read twice keeps its last value.
            foreach (string line in File.ReadAllLines(_settingsFilePath).Where(line => line.Contains("=")))
            {
                int separator = line.IndexOf('=');
                _settings[line.Substring(0, separator)] = line.Substring(separator + 1);
            }
        }

        /// <inheritdoc />
        public TValueType GetSetting<TValueType>(string name)
        {
            string value;
            // A missing name gives default(T): null for string, 0 for int.
            if (!_settings.TryGetValue(name, out value))
                return default(TValueType);

            // Invariant culture, so a value such as "1.5" reads back the same whatever the user's
            // culture; a value that does not convert makes ChangeType throw.
            return (TValueType) Convert.ChangeType(value, typeof (TValueType), CultureInfo.InvariantCulture);
        }

        /// <inheritdoc />
        public void SaveSetting<TValueType>(string name, TValueType value)
        {
            _settings[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <inheritdoc />
        public void SaveSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_settingsFilePath));
            File.WriteAllLines(_settingsFilePath, _settings.Select(setting => setting.Key + "=" + setting.Value));
        }
    }
}
