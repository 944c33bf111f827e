/*
 * Keeps one in-memory XmlConfig for the whole process behind a single lock. Load replaces it only
 * for another file or on forceReload, and Save writes it out. GetVal and SetVal read and write
 * values by category and key, ignoring case, and UpdateConfigFromTempFile merges another file's
 * values in. Every lookup goes through FindParameter, which creates an empty config on first use,
 * so reads and writes work before any Load. The int and bool values pass through their string
 * form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using System.Reflection;

namespace UpdaterUtils
{
    /// <summary>
    /// Process-wide access to the updater's encrypted XML configuration (XmlConfig): values are kept
    /// per category and key, loaded from and saved to one file.
    /// </summary>
    public static class Config
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Guards _config and _loadedFile; every member that touches them takes it, the int GetVal
        /// by way of the string one.
        /// </summary>
        private static readonly object _lock = new object();
        private static XmlConfig _config;
        /// <summary>
        /// Name from the last successful Load; it stays null when GetConfig created the config, so
        /// the next Load reads the file and drops values set before it.
        /// </summary>
        private static string _loadedFile;

        /// <summary>
        /// Loads the file once; a later call for the same file keeps the values in memory unless
        /// forceReload is set. Returns false when the file is missing or cannot be read.
        /// </summary>
        public static bool Load(string fileName, bool forceReload)
        {
            lock (_lock)
            {
                // For example, Load("a.xml", false) followed by Load("A.XML", false) returns true
                // without reading the file again.
                if (!forceReload && _config != null && string.Equals(_loadedFile, fileName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                XmlConfig config = XmlConfig.Load(fileName);
                // On failure the earlier config and file name are kept.
                if (config == null)
                {
                    _log.ErrorFormat("Config file could not be loaded. <File = {0}>", fileName);
                    return false;
                }
                _config = config;
                _loadedFile = fileName;
                return true;
            }
        }

        public static bool Save(string fileName)
        {
            lock (_lock)
            {
                // With nothing loaded or set, GetConfig makes an empty config and that is what
                // gets written.
                return XmlConfig.Save(GetConfig(), fileName);
            }
        }

        public static string GetVal(string category, string key, string defaultVal)
        {
            lock (_lock)
            {
                // Passing false means a read never adds a category or key.
                XmlConfig.Parameter parameter = FindParameter(category, key, false);
                // A key that exists but holds null also yields the default.
                return parameter == null || parameter.value == null ? defaultVal : parameter.value;
            }
        }

        public static int GetVal(string category, string key, int defaultVal)
        {
            int result;
            // A stored "42" gives 42; a missing key, or text such as "abc", gives defaultVal,
            // because TryParse fails on null or non-numbers.
            return int.TryParse(GetVal(category, key, null), out result) ? result : defaultVal;
        }

        public static bool SetVal(string category, string key, string val)
        {
            lock (_lock)
            {
                // With create set FindParameter never returns null, so this always returns true.
                FindParameter(category, key, true).value = val;
                return true;
            }
        }

        public static bool SetVal(string category, string key, int val)
        {
            return SetVal(category, key, val.ToString());
        }

        public static bool SetVal(string category, string key, bool val)
        {
            // Stored as "True" or "False"; it can only be read back as a string.
            return SetVal(category, key, val.ToString());
        }

        /// <summary>
        /// Copies every value of the given config file over the loaded values, adding new
        /// categories and keys. Returns false when the file cannot be read.
        /// </summary>
        public static bool UpdateConfigFromTempFile(string tempFile)
        {
            // The file is read before taking the lock, so the lock is not held during file I/O.
            XmlConfig update = XmlConfig.Load(tempFile);
            if (update == null)
            {
                _log.ErrorFormat("Update config file could not be loaded. <File = {0}>", tempFile);
                return false;
            }
            lock (_lock)
            {
                foreach (XmlConfig.Category category in update.categories ?? new List<XmlConfig.Category>())
                {
                    foreach (XmlConfig.Parameter parameter in category.parameters ?? new List<XmlConfig.Parameter>())
                    {
                        // Existing values are overwritten, even by null.
                        FindParameter(category.name, parameter.name, true).value = parameter.value;
                    }
                }
            }
            return true;
        }

        private static XmlConfig GetConfig()
        {
            return _config ?? (_config = new XmlConfig());
        }

        private static XmlConfig.Parameter FindParameter(string category, string key, bool create)
        {
            XmlConfig config = GetConfig();
            // If two categories differ only in case, the first one wins.
            XmlConfig.Category cat = config.categories?.FirstOrDefault(c => string.Equals(c.name, category, StringComparison.OrdinalIgnoreCase));
            if (cat == null)
            {
                if (!create)
                {
                    return null;
                }
                cat = new XmlConfig.Category { name = category, parameters = new List<XmlConfig.Parameter>() };
                (config.categories ?? (config.categories = new List<XmlConfig.Category>())).Add(cat);
            }
            XmlConfig.Parameter parameter = cat.parameters?.FirstOrDefault(p => string.Equals(p.name, key, StringComparison.OrdinalIgnoreCase));
            if (parameter == null && create)
            {
                // A new parameter's value is null until the caller assigns it.
                parameter = new XmlConfig.Parameter { name = key };
                (cat.parameters ?? (cat.parameters = new List<XmlConfig.Parameter>())).Add(parameter);
            }
            return parameter;
        }
    }
}
