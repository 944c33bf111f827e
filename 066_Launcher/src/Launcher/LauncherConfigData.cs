 using System;
using System.ComponentModel;
using System.Reflection;

using log4net;

using UpdaterUtils;

namespace Launcher
{
    /// <summary>
    /// Class to read/write  configurations
    /// </summary>
    [Serializable]
	public class LauncherConfigData
    {
        private readonly string _fileName;
        private static readonly ILog _log = LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

        // The process which the updater launched. 
        // This are the configuration variables passed to the launcher

        /// <summary>
        /// Name of the Process
        /// </summary>
        public string ProcessName { get; set; }

        /// <summary>
        /// Full path of the specified Application
        /// </summary>
        public string AppFullPath { get; set; }

        /// <summary>
        /// Full Path of the Launcher Logo
        /// </summary>
        public string LogoFile { get; set; }

        /// <summary>
        /// Launcher Version
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// BackUp Path of the Launcher
        /// </summary>
        public string BackupFullPath { get; set; }

        /// <summary>
        /// Hkml Software Application Name
        /// </summary>
        public string HklmSoftwareApplicationName { get; set; }
        /// <summary>
        /// Hkml Software Application RegKey
        /// </summary>
        public string HklmSoftwareApplicationRegKey { get; set; }
        /// <summary>
        /// Window Placement Relative RegKey
        /// </summary>
        public string WindowPlacementRelativeRegKey { get; set; }
        /// <summary>
        /// Application Registration Relative RegKey
        /// </summary>
        public string ApplicationRegistrationRelativeRegKey { get; set; }

        // Launcher Data

        /// <summary>
        /// Force Mode
        /// </summary>
        public bool ForceMode { get; set; }
        /// <summary>
        /// Visibility of Restore Button
        /// </summary>
        public bool RestoreButtonVisibility { get; set; }
        /// <summary>
        /// Visibility of Skip Button
        /// </summary>
        public bool SkipButtonVisibility { get; set; }

        // Timer & Visibilty Data Bindings
        /// <summary>
        /// Visibility of Update Button
        /// </summary>
        public bool UpdateButtonVisiblity { get; set; }
        /// <summary>
        /// Duration of the Restore Button visibility
        /// </summary>
        public int RestoreButtonVisibilityDurationTime { get; set; }

        /// <summary>
        /// Update Counter
        /// </summary>
        public int UpdateCounter { get; set; }
        /// <summary>
        /// Access Connection string
        /// </summary>
        public string AccessConnectionString { get; set; }
        /// <summary>
        /// SQl Connection string
        /// </summary>
        public string SqlConnectionString { get; set; }
        /// <summary>
        /// Total Number of Backups
        /// </summary>
        public int BackupsToSave { get; set; }

        /// <summary>
        /// Interval of Progress Bar
        /// </summary>
        public int ProgressBarInterval { get; set; }


        public LauncherConfigData(string fileName)
		{
            _fileName = fileName;				
		}

        /// <summary>
        /// Loads Configuration
        /// </summary>
		public bool LoadConfiguraion ( bool forceReload = false)
		{
			// When the load fails, no property is touched and the values already held stay in
			// place.
			var standartRead = Config.Load(_fileName, forceReload);

			if (standartRead)
			{
                // Every public property is read from the "Launcher" section under a key equal to
                // the property name, so renaming a property changes its configuration key.
                foreach (PropertyInfo prop in typeof(LauncherConfigData).GetProperties())
				{
                    var val = Config.GetVal("Launcher", prop.Name, "");
                    Type type = prop.PropertyType;
         
					try
					{ 
						// A missing or empty value keeps the current value, so defaults survive an
						// incomplete file.
						if (string.IsNullOrEmpty(val))
							continue;					
                        // The type's TypeDescriptor converter turns the text into bool, int or
                        // string, e.g. "True" becomes true and "30" becomes 30.
                        dynamic convertedValue = TypeDescriptor.GetConverter(type).ConvertFromString(val);
						prop.SetValue(this, convertedValue, null);

					}
					catch(Exception e)
					{
						// A value that fails to convert is logged and skipped, and the remaining
						// properties still load.
						_log.ErrorFormat( "Failed to convert or set value to property. <Property = {0}> <Type = {1}> <StrVal = {2}> <Exception = {3}>", prop.Name, type, val, e.Message);
					}
				}
			}
			return standartRead;
		}

        /// <summary>
        /// Saves  Configuration
        /// </summary>
        public bool SaveConfiguration()
        {
            // Every public property is written back, including ones that were never present in the
            // file.
            foreach (PropertyInfo prop in typeof(LauncherConfigData).GetProperties())
            {
                try
                {
                    var val = prop.GetValue(this, null);
                    // The dynamic cast picks the SetVal overload that matches the value's runtime
                    // type.
                    Config.SetVal("Launcher", prop.Name, (dynamic)val);
                }
                catch (Exception e)
                {
                    // A property that fails to save is only logged, and the rest are still
                    // written.
                    _log.ErrorFormat("Exception while saving property. <PropertyName = {0}> <Exception: {1}>", prop.Name, e);
                }
            }

            // Only the result of writing the file is returned, so per-property failures do not
            // make it false.
            return Config.Save(_fileName);
        }
	}

}
