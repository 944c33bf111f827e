/*
 * Reads a JSON file of string keys and string values into a dictionary once, and serves typed
 * lookups from it. Each value is converted from its stored string to the caller's type, and the
 * caller's default is returned when the key is absent or conversion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using NDEngine.Utils;
using log4net;

namespace NDEngine.General
{
    public class GlobalSettings
    {
		protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Dictionary<string, string> _settingsDict;

        /// <summary>
        /// The instance is built by a static initializer, so the file is read once per process and
        /// never reloaded.
        /// </summary>
        public static GlobalSettings Instance { get; } = new GlobalSettings();

        private GlobalSettings()
        {
            var globalSettingsPath = Path.Combine(GeneralUtils.GetNDResourcesDirectoryPath(), "DiscoverySettings.json");
            // The null fallback covers a file whose content is the JSON literal null, which
            // deserializes to null.
            _settingsDict = LoadGlobalSettings(globalSettingsPath) ?? new Dictionary<string, string>();
        }

        private static Dictionary<string, string> LoadGlobalSettings(string filePath)
        {
            var settings = new Dictionary<string, string>();
            // A missing file or invalid JSON is logged rather than thrown, leaving an empty
            // dictionary so every lookup returns its default.
            try
            {
                if (File.Exists(filePath))
                {
                    settings = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(filePath));
                }
                else
                {
                    _log.ErrorFormat("Global settings files does not exist. <FilePath = {0}>", filePath);
                }
            }
            catch(Exception ex)
            {
                _log.ErrorFormat("Exception while loading global settings file. <FilePath = {0}> <Exception = {1}>", filePath, ex);
            }
            return settings;
        }

        public T GetGlobalSetting<T>(string name, T defaultValue = default(T))
        {
            try
            {
                string settingValue;
                if (_settingsDict.TryGetValue(name, out settingValue))
                {
                    // For example, "30" with T as int yields 30, while "abc" throws into the catch
                    // below and yields defaultValue.
                    return (T)Convert.ChangeType(settingValue, typeof(T));
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception getting global setting - <SettingName = {0}> <Exception = {1}>", name, ex);
            }

            return defaultValue;
        }
    }
}
