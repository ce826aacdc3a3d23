using System.Collections.Generic;
using Scada.WebEngine.Compiler.Applications.Services;

namespace Scada.WebEngine.Compiler.Tests
{
    internal class EnvironmentDouble : IEnvironmentService
    {
        public readonly Dictionary<string, object> Settings = new Dictionary<string, object>();

        public TValueType GetSetting<TValueType>(string name)
        {
            object value;
            return Settings.TryGetValue(name, out value) ? (TValueType)value : default(TValueType);
        }

        public void SaveSetting<TValueType>(string name, TValueType value)
        {
            Settings[name] = value;
        }

        public void SaveSettings()
        {
        }
    }
}
