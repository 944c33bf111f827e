using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace ZenraFen
{
	#region XML CONFIGURATION PARAMETER
	/// <summary>
	/// One registry value entry, read from the XML attributes Key, Name, Data and Type.
	/// </summary>
	[Serializable]
	public class ConfigurationParameter
    {
        /// <summary>Gets or sets the system target key name. This is the complete registry key path (i.e. begins with HKEY_CURRENT_USER, HKEY_LOCAL_MACHINE...)</summary>
        [XmlAttribute]
        public string Key { get; set; }

        /// <summary>Gets or sets the target key name.</summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>Gets or sets the target key data value as string.</summary>
        [XmlAttribute]
        public string Data { get; set; }

        /// <summary>Gets or sets the target key value type.</summary>
        [XmlAttribute]
        public string Type { get; set; }

        /// <summary>Gets the target key value .Net Framework type instace.</summary>
        [XmlIgnore]
        public object Value
        {
            get
            {
                // A null Data marks a value that is to be deleted, so there is nothing to convert.
                if (Data == null) return null; // non-existing values are to be deleted...
                // Type must be a name System.Type.GetType can resolve, e.g. "System.Int32"; an
                // unresolved name yields null.
                var theType = Type == null ? null : System.Type.GetType(Type); // registry value type instance (a suitable instance of System.Type)
                if (theType == null) return null;
                try
                {
                    // E.g. Data "42" with Type "System.Int32" gives a boxed int 42; a format or
                    // conversion error yields null.
                    return Convert.ChangeType(Data, theType); // convert the string representation into a suitable .NET Framework type instance
                }
                catch
                {
                    return null;
                }
            }
        }
    }
    #endregion XML CONFIGURATION PARAMETER

    /// <summary>
    /// Class providing services to manage the configuration of system and application environment for xpert-EA.
    /// This class implements the singleton pattern
    /// </summary>
    public class ConfigurationHelper
    {
        /// <summary>
        /// The trailing backslash makes the prefix match a whole hive segment, e.g.
        /// "HKEY_CURRENT_USER\Software\X" is stripped to "Software\X".
        /// </summary>
        private static readonly string HKCU = Registry.CurrentUser.Name + "\\"; // registry hive HKEY_CURRENT_USER
        private static readonly string HKLM = Registry.LocalMachine.Name + "\\"; // registry hive HKEY_LOCAL_MACHINE
        private static readonly string HKCR = Registry.ClassesRoot.Name + "\\"; // registry hive CLASS_ROOT
        private static readonly string HKCC = Registry.CurrentConfig.Name + "\\"; // registry hive CURRENT_CONFIG (not suppported)


        private const string CONFIGURATION_FILE_PATH = @"db\files\common\ConfigParams.txt";


        /// <summary>
        /// Static field initializers run before the static constructor body, so this instance
        /// exists before _configfilePath is set.
        /// </summary>
        private static ConfigurationHelper _instance = new ConfigurationHelper();
        private static readonly string _configfilePath;
        static ConfigurationHelper()
        {
            // Resolved once per process, relative to the folder of the executing assembly.
            _configfilePath = GetConfigurationFilePath();
        }

        /// <summary>Returns true if a registry key exists, false otherwise (e.g. key name not found, missing user profile rights...).</summary>
        /// <param name="key">The registry key to checj.</param>
        /// <returns> true if a registry key exists, false otherwise (e.g. key name not found, missing user profile rights...).</returns>
        private bool RegistryKeyExist(string key)
        {
            try
            {
                // All registry access here is relative to HKEY_CURRENT_USER, so key must carry no
                // hive prefix. Exceptions, e.g. missing rights, count as "does not exist".
                using (RegistryKey theKey = Registry.CurrentUser.OpenSubKey(key, false))
                {
                    if (theKey == null)
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>Creates a registry key.</summary>
        /// <param name="key">The registry key to create</param>
        /// <returns>true on success; false otherwise (e.g. missing user profiles rights...).</returns>
        private bool CreateRegistryKey(string key)
        {
            bool blnSucceeded = true;
            try
            {
                // CreateSubKey also creates missing intermediate keys and simply opens a key that
                // already exists.
                using (RegistryKey theKey = Registry.CurrentUser.CreateSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (theKey == null)
                    {
                        blnSucceeded = false;
                    }
                }
            }
            catch (Exception)
            {
                blnSucceeded = false;
            }
            return blnSucceeded; // succeeded
        }

        /// <summary>Sets the registry key value.</summary>
        /// <param name="key">The target registry key.</param>
        /// <param name="keyValueName">The name of the target registry key value.</param>
        /// <param name="keyValue">The value of the target registry key value.</param>
        /// <returns>true on success; false otherwise (e.g. missing user profiles rights...).</returns>
        private bool SetRegistryKeyValue(string key, string keyValueName, object keyValue)
        {
            bool blnSucceeded = true;
            // An empty value name is rejected, so a key's default value cannot be set through this
            // method.
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(keyValueName)) return false;
            try
            {
                // Opened with only SetValue rights; a missing key gives null and a false result.
                using (RegistryKey theKey = Registry.CurrentUser.OpenSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.SetValue))
                {
                    if (theKey != null)
                    {
                        // A null keyValue (unresolved Type or failed conversion) makes SetValue
                        // throw, which is reported as false.
                        theKey.SetValue(keyValueName, keyValue);
                    }
                    else
                    {
                        blnSucceeded = false;
                    }
                }
            }
            catch (Exception)
            {
                blnSucceeded = false;
            }
            return blnSucceeded;
        }

        /// <summary>Sets a registry key.</summary>
        /// <param name="key">The target registry key.</param>
        /// <returns>true on success; false otherwise (e.g. missing user profiles rights...).</returns>
        private bool SetRegistryKey(string key)
        {
            bool blnSucceeded = true;
            // Existing keys are left untouched; only a missing key is created.
            if (!RegistryKeyExist(key)) // key not exist >>
            {
                if (!CreateRegistryKey(key)) // create new key
                {
                    blnSucceeded = false;
                }
            }
            return blnSucceeded;
        }

        /// <summary>Deletes a registry key value.</summary>
        /// <param name="key">The target registry key.</param>
        /// <param name="keyValueName">The name of the target registry key value.</param>
        /// <returns>true on success; false otherwise (e.g. key name not found, missing user profile rights...).</returns>
        private bool DeleteRegistryKeyValue(string key, string keyValueName)
        {
            if (!RegistryKeyExist(key)) return false;
            try
            {
                using (RegistryKey theKey = Registry.CurrentUser.OpenSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.SetValue))
                {
                    if (theKey != null)
                    {
                        // DeleteValue throws when the value does not exist, so a missing value
                        // returns false.
                        theKey.DeleteValue(keyValueName);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>Configures a registry key value according to a configuration item data.</summary>
        /// <param name="item">The configuration item with registry data.</param>
        /// <returns>true on success; false otherwise..</returns>
        private bool ProcessRegDataItem(ConfigurationParameter item)
        {
            bool blnSucceeded = true;
            // Keys naming HKLM, HKCR or HKCC are refused. A key with no hive prefix is treated as
            // relative to HKEY_CURRENT_USER.
            if (item.Key == null || item.Key.StartsWith(HKLM) || item.Key.StartsWith(HKCR) || item.Key.StartsWith(HKCC))
            {
                return false; // ignore sensible sections other than HKEY_CURRENT_USER...
            }
            // CURRENT_USER hive:
            if (item.Key.StartsWith(HKCU)) item.Key = item.Key.Substring(HKCU.Length); // strip the hive prefix...
            if (item.Data == null)
            {
                // The delete result is ignored, so deleting an absent value still counts as
                // success.
                DeleteRegistryKeyValue(item.Key, item.Name); // non-existing values are to be deleted...
            }
            else
            {
                // prepare the target registry key >>
                blnSucceeded = SetRegistryKey (item.Key);
                if (blnSucceeded)
                {
                    blnSucceeded = SetRegistryKeyValue(item.Key, item.Name, item.Value);
                }
            }
            return blnSucceeded;
        }

        /// <summary>
        /// Configures the registry key values according to a collection of configuration items.
        /// </summary>
        /// <param name="itemList">The collection of configuration items.</param>
        private void ProcessRegDataItemList(IEnumerable<ConfigurationParameter> itemList)
        {
            foreach (var item in itemList)
            {
                // Per-item results are ignored, so one failing entry does not stop the remaining
                // ones.
                ProcessRegDataItem(item);
            }
        }

        /// <summary>
        /// Gets the path to configuration file.
        /// </summary>
        /// <returns>The path to configuration file.</returns>
        private static string GetConfigurationFilePath()
        {
            string assemblyLocation = Assembly.GetExecutingAssembly().Location;
            string mainFolder = Path.GetDirectoryName(assemblyLocation); // main xpertEA folder
            // E.g. an assembly in <folder> gives <folder>\db\files\common\ConfigParams.txt.
            string configFilePath = Path.Combine(mainFolder, CONFIGURATION_FILE_PATH);
            return configFilePath;
        }

        /// <summary>
        /// Analyzes configuration file and executes corresponding environment actions.
        /// </summary>
        public static  void AnalayzeFileAndExecute()
        {
	        IEnumerable<ConfigurationParameter> itemList;
            // The file is kept, so the same registry changes are applied again on every call.
            bool resp = LoadConfigurationParams(_configfilePath, out itemList, false);
            if (resp && itemList != null && itemList.Any()) _instance.ProcessRegDataItemList(itemList);
        }

        /// <summary>
        /// Loads the configuration parameters from a file.
        /// </summary>
        /// <param name="file">The name of the file containing the configuration changes.</param>
        /// <param name="parameters">An out parameter containing a IEnumerable of ConfigurationParameter </param>
        /// <param name="removeFileAfterLoad">Remove file after load</param>
        /// <returns>true on success; false otherwise.</returns>
        public static bool LoadConfigurationParams(string file, out IEnumerable<ConfigurationParameter> parameters, bool removeFileAfterLoad)
        {
            parameters = null;
            // A missing file returns false, with parameters left null.
            if (!File.Exists(file)) return false;
            // The expected root is ArrayOfConfigurationParameter, holding ConfigurationParameter
            // elements with attributes.
            var xmlString = new XmlSerializer(typeof(ConfigurationParameter[]));
            using (var fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                try
                {
                    parameters = xmlString.Deserialize(fileStream) as ConfigurationParameter[];
                }
                catch
                {
                    return false;
                }
            }
            if (removeFileAfterLoad)
            {
                try
                {
                    // The read-only flag is cleared first because deleting a read-only file fails.
                    var fileInfo = new FileInfo(file) {IsReadOnly = false};
                    fileInfo.Delete(); // delete configuration file after loading  (file only contains one-time changes)
                }
                catch
                {
                    // The parameters are already loaded at this point, yet the caller still
                    // receives false.
                    return false;
                }
            }
	        return true;
        }
    }
}
