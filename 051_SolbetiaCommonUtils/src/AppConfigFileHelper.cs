/*
 * Reads and rewrites appSettings entries in the config file of the executable at the given path.
 * Each call opens that configuration again, so a read sees values saved earlier.
 */
using System.Configuration;
using Solbetia.Common.Utils.Interfaces;

namespace Solbetia.Common.Utils
{
    public class AppConfigFileHelper : IAppConfigFileHelper
    {
        public string GetValueFromAppConfig(string assemblyPath, string keyName)
        {
            // The key match is case-sensitive. A missing key returns an empty string, which looks
            // the same as a key whose value is empty.
            foreach (var key in ConfigurationManager.OpenExeConfiguration(assemblyPath).AppSettings.Settings.AllKeys)
            {
                if (key == keyName)
                {
                    var value= ConfigurationManager.OpenExeConfiguration(assemblyPath).AppSettings.Settings[key].Value;
                    return value;
                }
            }

            return "";
        }

        public void UpdateValueInAppConfig(string assemblyPath, string name, string value)
        {
            var config = ConfigurationManager.OpenExeConfiguration(assemblyPath);
            // Removing the key first makes this an overwrite, because Add on an existing key would
            // append to its value.
            config.AppSettings.Settings.Remove(name);
            config.AppSettings.Settings.Add(name, value);
            config.Save(ConfigurationSaveMode.Modified);
        }
    }
}
