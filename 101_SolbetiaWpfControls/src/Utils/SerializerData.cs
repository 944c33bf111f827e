/*
 * Persists per-user UI layout: the column order and widths of WPF GridViews as XML, the bounds of
 * the device configuration window as a small XML document, and location data as JSON. Each file
 * path is rebuilt on every call from the roaming application data folder plus a fixed relative
 * folder and file name. SaveData and LoadData work as a pair, as do the Save and Load window-size
 * methods, which write and read the same element and attribute names. Most failures are caught and
 * logged or reported as a false result, while the JSON methods let exceptions pass to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Solbetia.WpfControls.Model;
using ZenraFen;
using JalreTix;
using Newtonsoft.Json;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Utils
{
    /// <summary>
    /// One saved GridView column, identified by its header text, with its width truncated to an
    /// integer.
    /// </summary>
    public class ColumnData
    {
        /// <summary>
        /// A public parameterless constructor lets a serializer create the object before setting
        /// Name and Width.
        /// </summary>
        public ColumnData()
        {
        }
        public ColumnData(string name, int width)
        {
            this.Name = name;
            this.Width = width;
        }
        public string Name { get; set; }
        public int Width { get; set; }
    }

    /// <summary>
    /// Reads and writes per-user layout files in Solbetia\DesignXpert\PREFERENCES under the roaming
    /// application data folder.
    /// </summary>
    public class SerializerData
    {
        private static readonly string XML_PATH_APP = @"Solbetia\DesignXpert\PREFERENCES\";
        private static readonly string VIEWCONFIGURATION_SETTING_XML_FILE_NAME = "ViewConfigureGridSetting.xml";
        private static readonly string REPLACEMATRIX_SETTING_XML_FILE_NAME = "ReplaceMatrixDataGridSetting1.xml";

        private static readonly string REPLACEMATRIX_ALTERNATIVE_SETTING_XML_FILE_NAME = "ReplaceMatrixAlternativeDataGridSetting1.xml";

        private static readonly string REPLACEMATRIX_HISTORY_SETTING_XML_FILE_NAME = "ReplaceMatrixHistoryGridSetting.xml";
        private static readonly string DEVICE_CONFIGURATION_WINDOW_SETTING_XML_FILE_NAME_FORMAT = "DeviceConfigurationWindowSetting{0}.xml";

        private static readonly string LOCATIONS_SCOPE_SETTING_XML_FILE_NAME = "LocationsScopeGridSetting1.xml";

        private static readonly string LOCATIONS_DATA_SETTING_XML_FILE_NAME = "LocationsDataGridSetting1.xml";

        public static string ViewConfigurationSettingsXmlFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), XML_PATH_APP, VIEWCONFIGURATION_SETTING_XML_FILE_NAME); }
        }
        public static string RepaceMatrixSettingsXmlFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), XML_PATH_APP, REPLACEMATRIX_SETTING_XML_FILE_NAME); }
        }



        public static string LocationsScopeSettingsXmlFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), XML_PATH_APP, LOCATIONS_SCOPE_SETTING_XML_FILE_NAME); }
        }


        public static string LocationsDataSettingsXmlFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), XML_PATH_APP, LOCATIONS_DATA_SETTING_XML_FILE_NAME); }
        }


        public static string RepaceMatrixAlternativeSettingsXmlFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), XML_PATH_APP, REPLACEMATRIX_ALTERNATIVE_SETTING_XML_FILE_NAME); }
        }
        public static string RepaceMatrixHistorySettingsXmlFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), XML_PATH_APP, REPLACEMATRIX_HISTORY_SETTING_XML_FILE_NAME); }
        }
        /// <summary>
        /// A null postfix is treated as empty, so null and "" both give
        /// DeviceConfigurationWindowSetting.xml, while "2" gives
        /// DeviceConfigurationWindowSetting2.xml.
        /// </summary>
        public static string GetDeviceConfigurationWindowSettingXmlFilePath(string postfix)
        {
            if (postfix == null)
            {
                postfix = string.Empty;
            }
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), XML_PATH_APP, string.Format(DEVICE_CONFIGURATION_WINDOW_SETTING_XML_FILE_NAME_FORMAT, postfix));
        }

        /// <summary>
        /// Applies a saved layout to the grid and returns true even when no saved column matched.
        /// It returns false only when the path is empty, the file is missing or deserializing
        /// fails.
        /// </summary>
        public static bool LoadData(string settingFilePath, System.Windows.Controls.GridView grid)
        {
            if (string.IsNullOrEmpty(settingFilePath) || !File.Exists(settingFilePath))
                return false;

            List<ColumnData> datas = null;
            try
            {
                datas = DXUtils.DeserializeDataFromXml<List<ColumnData>>(settingFilePath);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Solbetia.WpfControls.Utils.SerializerData.LoadData - Fail to load serialize data " + ex.Message);
                return false;
            }

            if (datas != null && datas.Count > 0)
            {
                // toIndex counts only columns that were found, so unmatched saved names leave no
                // gap. Example: with grid [A, B, C] and saved [C, A], C is found at 2 and moved to
                // 0, giving [C, A, B]; A is then found at 1 and moved to 1, leaving that order
                // unchanged.
                int toIndex = 0;
                foreach (var data in datas)
                {
                    int fromIndex = 0;
                    bool isFindColumn = false;
                    // Header text is compared by exact, case-sensitive string equality, and the
                    // first match wins.
                    for (int i = 0; i < grid.Columns.Count; i++)
                    {
                        if (grid.Columns[i].Header.ToString().Equals(data.Name))
                        {
                            if (i < grid.Columns.Count)
                            {
                                fromIndex = i;
                                // A saved width of zero or less keeps the column's current width;
                                // only its position is restored.
                                if (data.Width > 0)
                                    grid.Columns[i].Width = data.Width;
                                isFindColumn = true;
                            }
                            break;
                        }
                    }

                    if (isFindColumn)
                        grid.Columns.Move(fromIndex, toIndex++);
                }
            }
            return true;
        }


        /// <summary>
        /// Writes the columns in their current display order, which is the order LoadData later
        /// replays.
        /// </summary>
        public static void SaveData(string settingFilePath, System.Windows.Controls.GridView grid)
        {
            if (string.IsNullOrEmpty(settingFilePath))
                return;

            List<ColumnData> data = new List<ColumnData>();
            foreach (System.Windows.Controls.GridViewColumn column in grid.Columns)
                data.Add(new ColumnData(column.Header.ToString(), (int)column.Width));

            // Serialization errors are logged and swallowed, so the caller gets no signal that the
            // file was not written.
            try
            {
                DXUtils.SerializeDataToXml(data, settingFilePath, null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Solbetia.WpfControls.Utils.SerializerData.SaveData - Fail to serialize data " + ex.Message);
            }
        }

        /// <summary>
        /// Writes indented JSON and replaces any existing file; I/O and serialization exceptions
        /// reach the caller.
        /// </summary>
        public static void SerializeLocationsJson(string filePath, IEnumerable<Model.LocationsConfiguration.LocationData> data)
        {
            var jsonSettings = new JsonSerializerSettings { Formatting = Newtonsoft.Json.Formatting.Indented };
            var json = JsonConvert.SerializeObject(data, jsonSettings);
            File.WriteAllText(filePath,json);
        }


        /// <summary>
        /// Returns null when the file does not exist; a file holding malformed JSON throws to the
        /// caller.
        /// </summary>
        public static IEnumerable<Model.LocationsConfiguration.LocationData> DeserializeLocationsJson(string filePath)
        {
            if (!File.Exists(filePath))
                return null;
            var json = File.ReadAllText(filePath);
            return JsonConvert.DeserializeObject<List<Model.LocationsConfiguration.LocationData>>(json);
        }

        /// <summary>
        /// Reads the unsuffixed settings file, the same one that SaveDeviceConfigWindowSize writes.
        /// </summary>
        public static bool LoadDeviceConfigWindowSize(out int Left, out int Top, out int Right, out int Bottom, out int bIsMaximized)
        {
            return LoadDeviceConfigWindowSizeEx(string.Empty, out Left, out Top, out Right, out Bottom, out bIsMaximized);
        }


        public static bool LoadDeviceConfigWindowSizeEx(string postfix, out int Left, out int Top, out int Right, out int Bottom, out int bIsMaximized)
        {
            // Every out value is zeroed first, so callers see zeros on an early false return. A
            // later parse failure can leave some values already parsed.
            Left = 0;
            Top = 0;
            Right = 0;
            Bottom = 0;
            bIsMaximized = 0;
            string settingFilePath = GetDeviceConfigurationWindowSettingXmlFilePath(postfix);
            if (string.IsNullOrEmpty(settingFilePath) || !File.Exists(settingFilePath))
            {
                return false;
            }

            try
            {
                XDocument document = XDocument.Load(settingFilePath);
                if (document != null)
                {
                    // Only the first WindowSettings element anywhere in the document is read. The
                    // query runs when First is called, and a missing element or attribute then
                    // throws, which the catch turns into false.
                    var deviceConfigurationWindowSettings = from ex in document.Descendants("WindowSettings")
                                                            select new
                                                            {
                                                                Left = ex.Attribute("Left").Value,
                                                                Top = ex.Attribute("Top").Value,
                                                                Right = ex.Attribute("Right").Value,
                                                                Bottom = ex.Attribute("Bottom").Value,
                                                                Maimized = ex.Attribute("Maximize").Value
                                                            };
                    if (deviceConfigurationWindowSettings == null)
                        return false;
                    // Maximize is read as an integer flag like the coordinates, so any value that
                    // Int32.TryParse rejects, such as "true" or "1.5", returns false.
                    if (!Int32.TryParse(deviceConfigurationWindowSettings.First().Left, out Left) ||
!Int32.TryParse(deviceConfigurationWindowSettings.First().Top, out Top) ||
!Int32.TryParse(deviceConfigurationWindowSettings.First().Right, out Right) ||
!Int32.TryParse(deviceConfigurationWindowSettings.First().Bottom, out Bottom) ||
!Int32.TryParse(deviceConfigurationWindowSettings.First().Maimized, out bIsMaximized))
                        return false;
                }
            }
            catch
            {
                return false;
            }
            return true;

        }




        public static bool SaveDeviceConfigWindowSize(int Left, int Top, int Right, int Bottom, int bMaximizedMode)
        {
            return SaveDeviceConfigWindowSizeEx(string.Empty, Left, Top, Right, Bottom, bMaximizedMode);
        }

        /// <summary>
        /// Writes a DeviceConfigurationWindow root holding one WindowSettings element with Left,
        /// Top, Right, Bottom and Maximize attributes, the shape that LoadDeviceConfigWindowSizeEx
        /// reads. Any old file is deleted first. Returns false when building or saving the document
        /// throws.
        /// </summary>
        public static bool SaveDeviceConfigWindowSizeEx(string postfix, int Left, int Top, int Right, int Bottom, int bMaximizedMode)
        {
            string settingFilePath = GetDeviceConfigurationWindowSettingXmlFilePath(postfix);
            if (File.Exists(settingFilePath))
                AsposeWrapper.DeleteFile(settingFilePath);
            try
            {
                XDocument xdoc = new XDocument();
                xdoc.Add(new XElement("DeviceConfigurationWindow",
                    new XElement("WindowSettings",
                        new XAttribute("Left", Left),
                        new XAttribute("Top", Top),
                        new XAttribute("Right", Right),
                        new XAttribute("Bottom", Bottom),
                        new XAttribute("Maximize", bMaximizedMode)
                )));
                xdoc.Save(settingFilePath);
            }
            catch
            {
                return false;
            }
            return true;
        }


        public static void ResetDeviceConfigWindowSize()
        {
            ResetDeviceConfigWindowSizeEx(string.Empty);
        }

        /// <summary>
        /// Deletes the settings file for this value, which fills the same slot in the file name as
        /// postfix does elsewhere. The next load with the same value then returns false with all
        /// outputs zero.
        /// </summary>
        public static void ResetDeviceConfigWindowSizeEx(string prefix)
        {
            string settingfilepath = GetDeviceConfigurationWindowSettingXmlFilePath(prefix);
            if (File.Exists(settingfilepath))
                AsposeWrapper.DeleteFile(settingfilepath);
        }

    }

}
