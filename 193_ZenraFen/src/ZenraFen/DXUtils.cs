/*
 * Static helpers for a Windows desktop application: JSON, XML and binary serialization to strings
 * and files, registry reads, and reg-file export and import through regedit. They also cover file
 * and folder dialogs, file and folder attributes, reflection-based property comparison, SHA-256
 * file checks and a password-protected support zip. Service mode is switched on by a mapping file
 * next to the executable; it changes where the dialogs start and limits where SaveFileBrowser
 * accepts a path. For the support zip, CreateZipForSupport makes the support temp folder and can
 * call CreateSupportLogFolder, which copies recent logs from three sources into subfolders through
 * CopyFileBasedOnDate and zips each through AddDirectoryToZip. A running size in whole megabytes
 * is checked against the cap before saving. Most helpers swallow exceptions and return null or
 * false, while the XML helpers pass exceptions on to the caller.
 */
using Ionic.Zip;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ZenraFen
{
    public partial class DXUtils
    {
        /// <summary>
        /// Preference folder, relative to the roaming application data folder;
        /// ValidateInfoJsonFilePath combines it with the JSON file name below.
        /// </summary>
        const string DxPreferenceFolder = @"Solbetia\DesignXpert\PREFERENCES\";
        const string JsonFileValidationData = @"DevicesValidationData.json";
        /// <summary>
        /// Relative path of the version settings file, under a db subfolder.
        /// </summary>
        public const string DxFileVersionXml = @"db\VersionSettings.xml";
        /// <summary>
        /// Name of the support temp folder under the roaming application data folder; it holds the
        /// three log subfolders and the generated zip files.
        /// </summary>
        const string SupportTempFolder = "Support";
        /// <summary>
        /// Each of these three subfolder names also becomes a top-level folder inside the support
        /// zip, because AddDirectoryToZip names the zip entry after the folder's last path segment.
        /// </summary>
        const string SupportDxLoggerTempFolder = "DXlogFiles";
        const string SupportNdLoggerTempFolder = "NDlogFiles";
        const string SupportUpdaterTempFolder = "UpdaterLogFiles";
        /// <summary>
        /// Executable started by ExportRegKey and ImportRegKey.
        /// </summary>
        const string RegistryProcessName = "regedit.exe";
        /// <summary>
        /// Only the presence of this file in Application.StartupPath matters for IsDxServiceMode;
        /// its contents are not read here.
        /// </summary>
        public const string AppStreamMappingFile = "DxAppStreamMapping.json";
        /// <summary>
        /// Cap in megabytes for the support zip. Each file or folder size is integer-divided by
        /// 1048576 before being added, so anything under 1 MB counts as 0; three 0.9 MB files add
        /// nothing, while a 300.9 MB attachment counts as 300 and still passes.
        /// </summary>
        const int ZipFileSupportMaxSize = 300;

        /// <summary>
        /// Full path of the device validation JSON file inside the preference folder under roaming
        /// application data.
        /// </summary>
        public static string ValidateInfoJsonFilePath
        {
            get => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DxPreferenceFolder, JsonFileValidationData);
        }
		

        #region Json Utilities
        /// <summary>
        /// Produces indented JSON; any serializer exception is turned into a null return, so
        /// callers must test for null rather than catch.
        /// </summary>
        public static string SerializeJson<T>(T data)
        {
            Newtonsoft.Json.JsonSerializerSettings settings = new JsonSerializerSettings { Formatting = Newtonsoft.Json.Formatting.Indented };

            try
            {
                string content = Newtonsoft.Json.JsonConvert.SerializeObject(data, settings);
                return content;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns null without touching the disk when no path is given. Otherwise it writes the
        /// JSON text and returns that same text, and a write failure such as a missing folder or
        /// denied access also gives null.
        /// </summary>
        public static string SerializeJsonFile<T>(T data, string filePath = null)
        {
            if (string.IsNullOrEmpty(filePath)) return null;

            try
            {
                string content = SerializeJson(data);
                System.IO.File.WriteAllText(filePath, content);
                return content;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns object rather than T, so callers must cast; null input and malformed JSON both
        /// give null.
        /// </summary>
        public static object DeserializeJson<T>(string data)
        {
            if (data == null) return null;

            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(data);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A missing path or file gives null. File.ReadAllText runs outside the try, so read errors
        /// such as a locked file propagate to the caller; only parse errors are turned into null.
        /// </summary>
        public static object DeserializeJsonFile<T>(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return null;

            string jsonFileData = File.ReadAllText(filePath);
            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(jsonFileData);
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region App Stream specific functions
        /// <summary>
        /// Get AppStream Home Path
        /// </summary>
        public static string AppStreamHomePath
        {
            // Home folder under the user profile; it is the default directory in service mode and
            // the base of AppStreamReportPath.
            get => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), @"My Files\Home Folder");
        }

        /// <summary>
        /// Get AppStream HomeProject path
        /// </summary>
        public static string AppStreamHomeprojectsPath
        {
            // Projects folder inside the home folder; in service mode SaveFileBrowser only accepts
            // targets in this folder or beneath it.
            get => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), @"My Files\Home Folder\Projects");
        }

        /// <summary>
        /// Get AppStream Report store path
        /// </summary>
        public static string AppStreamReportPath
        {
            get => System.IO.Path.Combine(AppStreamHomePath, @"Reports");
        }

        /// <summary>
        /// Reads four DWORD values from the 32-bit registry view of HKEY_LOCAL_MACHINE and joins
        /// them with single spaces as unsigned decimals. Any failure, such as a missing key or a
        /// value not stored as a DWORD, ends in the catch and returns null.
        /// </summary>
        public static string GetDxLicense()
        {
            try
            {
                using (RegistryKey lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                using (RegistryKey key = lm.OpenSubKey(@"SOFTWARE\SolbeTia\Solbetia DesignXpert\Registration", false))
                {
                    // A DWORD comes back as a signed int; reinterpreting it as uint shows negative
                    // values as large positives, for example -1 becomes "4294967295".
                    string s1 = ((uint)(int)key.GetValue("Serial Number0", "0")).ToString();
                    string s2 = ((uint)(int)key.GetValue("Serial Number1", "0")).ToString();
                    string s3 = ((uint)(int)key.GetValue("Serial Number2", "0")).ToString();
                    string s4 = ((uint)(int)key.GetValue("Serial Number4", "0")).ToString();
                    string hash = $"{s1} {s2} {s3} {s4}";

                    return hash;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Check DX Service mode
        /// </summary>
        public static bool IsDxServiceMode
        {
            // Checked afresh on every access, so each use of this property, and of the properties
            // built on it, queries the file system.
            get => System.IO.File.Exists(System.IO.Path.Combine(Application.StartupPath, DXUtils.AppStreamMappingFile));
        }

        /// <summary>
        /// Get DX Default directory
        /// </summary>
        public static string GetDxDefaultDirectory
        {
            // Outside service mode this is the user's Documents folder.
            get => IsDxServiceMode ? AppStreamHomePath : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// Returns app data path
        /// </summary>
        public static string AppDataPath
        {
            get => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        /// <summary>
        /// Returns program data path
        /// </summary>
        public static string ProgramDataPath
        {
            get => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }


        #endregion


        #region General Utility Functions(Browsers, Directories , Serialization, etc)

        /// <summary>
        /// Directory browsing
        /// </summary>
        /// <param name="path">begining path</param>
        /// <param name="caption">window caption</param>
        /// <param name="selectedPath">path that user selects, return</param>
        /// <returns>succeed or not, indicated by TRUE or FALSE</returns>
        public static bool OpenDirectoryBrowser(string path, string caption, ref string selectedPath)
        {
            // In service mode the path argument is ignored and the dialog starts in the home
            // folder; a null caption becomes an empty description.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog() { Description = string.IsNullOrEmpty(caption) ? string.Empty : caption, SelectedPath = IsDxServiceMode ? AppStreamHomePath : path };
            DialogResult result = folderBrowserDialog.ShowDialog();
            // selectedPath is assigned even when the user cancels, so callers must look at the
            // return value before using it.
            selectedPath = folderBrowserDialog.SelectedPath;
            return result.Equals(DialogResult.OK);
        }

        /// <summary>
        /// File browsing
        /// </summary>
        /// <param name="filesSelected">files selected by user, return</param>
        /// <param name="filter">filters</param>
        /// <param name="caption">window title</param>
        /// <param name="filterIndex">fileer index</param>
        /// <returns>true if open file successfully. false otherwise</returns>
        public static bool OpenFileBrowser(out string filesSelected, string filter = null, string caption = null, int filterIndex = 1)
        {
            // Always starts in the default directory, the home folder in service mode and
            // Documents otherwise; RestoreDirectory false lets the process's current directory
            // follow the user's navigation.
            System.Windows.Forms.OpenFileDialog fileBrowserDialog = new System.Windows.Forms.OpenFileDialog()
                        {
                            Title = string.IsNullOrEmpty(caption) ? string.Empty : caption,
                            Filter = string.IsNullOrEmpty(filter) ? string.Empty : filter,
                            CheckFileExists = true,
                            CheckPathExists = true,
                            RestoreDirectory = false,
                            InitialDirectory = GetDxDefaultDirectory
                        };
            DialogResult result = fileBrowserDialog.ShowDialog();
            // Assigned whether or not the user confirmed; only a true return means the file
            // exists.
            filesSelected = fileBrowserDialog.FileName;
            return result.Equals(DialogResult.OK);
        }

        /// <summary>
        /// File browsing for WPF application
        /// </summary>
        /// <param name="filesSelected">files selected by user, return</param>
        /// <param name="filter">filters</param>
        /// <param name="caption">window title</param>
        /// <param name="initDir">initial directory</param>
        /// <param name="owner">window owner, for Windows Presentation Foundation(WPF) applications.</param>
        /// <returns>true if open file successfully. false otherwise</returns>
        public static bool OpenFileBrowserWPF(System.Windows.Window owner, string filter, string caption, string initDir, out string filesSelected)
        {
            // Same as OpenFileBrowser but uses the WPF dialog with an owner window; a non-empty
            // initDir takes priority over the default directory.
            Microsoft.Win32.OpenFileDialog fileBrowserDialog = new Microsoft.Win32.OpenFileDialog()
            {
                Title = string.IsNullOrEmpty(caption) ? string.Empty : caption,
                Filter = string.IsNullOrEmpty(filter) ? string.Empty : filter,
                CheckFileExists = true,
                CheckPathExists = true,
                RestoreDirectory = false,
                InitialDirectory = !string.IsNullOrEmpty(initDir) ? initDir : GetDxDefaultDirectory
            };
            bool? result = fileBrowserDialog.ShowDialog(owner);
            filesSelected = fileBrowserDialog.FileName;
            // ShowDialog returns a nullable bool, and a null result is treated as not confirmed.
            return result ?? false;
        }

        /// <summary>
        /// Check path existence
        /// </summary>
        /// <param name="path"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        public static bool DirectoryExists(string path, ref bool res)
        {
            // The existence result is reported only through res; the return value is always true.
            res = Directory.Exists(path);
            return true;
        }

        /// <summary>
        /// Save file browsing
        /// </summary>
        /// <param name="filesSelected">files selected by user, return</param>
        /// <param name="filter">filters</param>
        /// <param name="caption">window title</param>
        /// <returns>true if open file successfully. false otherwise</returns>
        public static bool SaveFileBrowser(ref string filesSelected, string filter = null, string caption = null)
        {
            string path = GetDxDefaultDirectory;
            // Only the file name of the incoming path is kept; its folder is replaced by the
            // default directory, so the dialog always opens there.
            string fileName = string.IsNullOrEmpty(filesSelected) ? string.Empty : System.IO.Path.GetFileName(filesSelected);      // save the file name
            
            System.Windows.Forms.SaveFileDialog fileBrowserDialog = new System.Windows.Forms.SaveFileDialog()
                        {
                            Title = string.IsNullOrEmpty(caption) ? string.Empty : caption,
                            Filter = string.IsNullOrEmpty(filter) ? string.Empty : filter,
                            RestoreDirectory = false,
                            InitialDirectory = path,
                            FileName = fileName
                        };
            DialogResult result = fileBrowserDialog.ShowDialog();
            filesSelected = fileBrowserDialog.FileName;

            // Outside service mode, or when the user cancels, the dialog result is returned
            // without any folder check.
            if (!IsDxServiceMode || result.Equals(DialogResult.Cancel))
                return result.Equals(DialogResult.OK);

            // check save path to be within allowed save path
            string allowedPath = AppStreamHomeprojectsPath;
            string dir = System.IO.Path.GetDirectoryName(filesSelected);
            // Prompts again until the chosen folder is the projects folder itself or lies beneath
            // it, or the user cancels. The equality test is needed because IsSubfolder returns
            // false for the same path. For example, ...\Home Folder\Projects\Site1\a.dat passes,
            // while a file on the desktop shows the message and reopens the dialog.
            while (result.Equals(DialogResult.OK) && !allowedPath.Equals(dir) && !IsSubfolder(allowedPath, dir))
            {
                MessageBox.Show(Resource.IDS_SAVE_PROJECT_APPSTREAM_MSG);
                // Keeps the name the user typed so only the folder needs changing.
                fileBrowserDialog.FileName = System.IO.Path.GetFileName(filesSelected);      // save the file name
                result = fileBrowserDialog.ShowDialog();
                filesSelected = fileBrowserDialog.FileName;
                dir = System.IO.Path.GetDirectoryName(filesSelected);
            }


            return result.Equals(DialogResult.OK);
        }

        /// <summary>
        /// Check whether childPath is a subfolder of parentPath or is the same with parentPath
        /// </summary>
        /// <param name="parentPath"></param>
        /// <param name="childPath"></param>
        /// <returns></returns>
        public static bool IsSubfolder(string parentPath, string childPath)
        {
            // The parent is normalised to end in exactly one separator, because Uri.IsBaseOf
            // ignores whatever follows the last slash of the base. With C:\Proj this gives
            // C:\Proj\, so C:\Proj\x is inside while C:\Projects\x is not.
            Uri parentUri = new Uri(parentPath.TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar);
            Uri childUri = new Uri(childPath);
            // Identical URIs count as not a subfolder, so callers that also accept the parent
            // itself must test equality separately.
            if (parentUri == childUri)
                return false;
            return parentUri.IsBaseOf(childUri);
        }


        /// <summary>
        /// Reads from the 32-bit view of HKEY_LOCAL_MACHINE. An empty argument, a missing subkey or
        /// a missing value all give an empty string, and any value found is returned through
        /// ToString, so a DWORD appears as signed decimal text.
        /// </summary>
        public static string GetLocalMachineRegistryValue(string subKey, string keyValueName)
        {
            if (string.IsNullOrEmpty(subKey) || string.IsNullOrEmpty(keyValueName)) return string.Empty;
            RegistryKey lm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

            using (var rk = lm.OpenSubKey(subKey))
            {
                if (rk == null) return string.Empty;
                return rk?.GetValue(keyValueName)?.ToString() ?? string.Empty;
            }
        }

        /// <summary>
        /// Deserialize data in xml to a specific type
        /// </summary>
        /// <typeparam name="T">Return type</typeparam>
        /// <param name="filePath">File path</param>
        /// <returns>Return type T</returns>
        public static T DeserializeDataFromXml<T>(string filePath)
        {
            // A missing file gives default(T), which is null for reference types, instead of an
            // exception.
            if (!File.Exists(filePath)) return default(T);

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            using (TextReader textReader = new StreamReader(filePath))
            {
                XmlTextReader xmlReader = new XmlTextReader(textReader);
                // External resolution is disabled, so DTDs and entity references are not loaded
                // from other files or URLs while reading.
                xmlReader.XmlResolver = null;
                try
                {
                    // Reading the first node before deserializing makes an empty or malformed file
                    // fail here, and the exception is passed on to the caller.
                    xmlReader.Read();
                }
                catch (Exception e)
                {
                    throw e;
                }

                T t = (T)xmlSerializer.Deserialize(xmlReader);
                textReader.Close();

                return t;
            }
        }

        /// <summary>
        /// Serialize data in type to xml
        /// </summary>
        /// <typeparam name="T">Data type</typeparam>
        /// <param name="t">Data</param>
        /// <param name="filePath">File path</param>
        /// <param name="inNameSpaces">Xml namespaces used in serialization</param>
        public static void SerializeDataToXml<T>(T t, string filePath, XmlSerializerNamespaces inNameSpaces = null)
        {
            // Uses the runtime type of t, so a derived instance is written with its own members; a
            // null t throws NullReferenceException before the try.
            XmlSerializer xmlSerializer = new XmlSerializer(t.GetType());
            try
            {
                // Append xml namespaces if it is null
                if (inNameSpaces == null)
                {
                    // An empty prefix mapped to an empty namespace stops XmlSerializer from adding
                    // the default xsi and xsd declarations to the root element.
                    inNameSpaces = new XmlSerializerNamespaces();
                    inNameSpaces.Add("", "");
                }
                // StreamWriter creates or overwrites the file and writes UTF-8.
                using (TextWriter textWriter = new StreamWriter(filePath))
                {
                    xmlSerializer.Serialize(textWriter, t, inNameSpaces);
                    textWriter.Close();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Serialize data in type to xml
        /// </summary>
        /// <typeparam name="T">Data type</typeparam>
        /// <param name="t">Data</param>
        /// <param name="inNameSpaces">Xml namespaces used in serialization</param>
        public static string SerializeDataToXmlString<T>(T t, XmlSerializerNamespaces inNameSpaces = null)
        {
            // Same as SerializeDataToXml but returns the text; because StringWriter reports
            // UTF-16, the XML declaration in the result names utf-16.
            XmlSerializer xmlSerializer = new XmlSerializer(t.GetType());
            try
            {
                // Append xml namespaces if it is null
                if (inNameSpaces == null)
                {
                    inNameSpaces = new XmlSerializerNamespaces();
                    inNameSpaces.Add("", "");
                }
                using (StringWriter textWriter = new StringWriter())
                {
                    xmlSerializer.Serialize(textWriter, t, inNameSpaces);
                    return textWriter.ToString();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deserialize type from string
        /// </summary>
        /// <typeparam name="T">data type</typeparam>
        /// <param name="data">string</param>
        /// <returns></returns>
        public static T DeserializeDataFromXmlString<T>(string data)
        {
            // Null data makes StringReader throw, and malformed XML makes Deserialize throw; both
            // are passed on to the caller.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            try
            {
                using (var reader = new StringReader(data))
                {
                    T res = (T)xmlSerializer.Deserialize(reader);

                    return res;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Serialize an object to given file path
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataObject"></param>
        /// <param name="binaryFilePath"></param>
        /// <returns></returns>
        public static bool SerializeBinary<T>(T dataObject, string binaryFilePath)
        {
            // Returns false for a null object or empty path and for any failure, such as a type
            // not marked serializable. FileMode.Create truncates an existing file before writing,
            // so a failure partway can leave it empty or partial.
            if (dataObject == null || string.IsNullOrEmpty(binaryFilePath)) return false;

            Stream iostream = null;

            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                iostream = new FileStream(binaryFilePath, FileMode.Create, FileAccess.Write, FileShare.Write);
                binaryFormatter.Serialize(iostream, dataObject);
            }
            catch
            {
                return false;
            }
            finally
            {
                iostream?.Close();
            }
            return true;
        }

        /// <summary>
        /// Deserialize an object from given file path
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="binaryFilePath"></param>
        /// <param name="dataObject"></param>
        /// <returns></returns>
        public static bool DesSrializeBinary<T>(string binaryFilePath, ref T dataObject)
        {
            // On any failure, including a stored object that cannot be cast to T, dataObject keeps
            // its previous value and false is returned.
            if (string.IsNullOrEmpty(binaryFilePath)) return false;
            Stream iostream = null;
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                iostream = new FileStream(binaryFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                dataObject = (T)binaryFormatter.Deserialize(iostream);
            }
            catch
            {
                return false;
            }
            finally { iostream?.Close(); }
            return true;
        }

        /// <summary>
		/// Export registry key to a reg file 
		/// </summary>
		/// <param name="filePath">Reg file path</param>
		/// <param name="regKey">Key path (tip: part of model number can be used here)</param>
		public static void ExportRegKey(string filePath, RegistryKey regKey)
        {
            // A null key or empty path does nothing. The key's ToString gives its full name, such
            // as HKEY_CURRENT_USER\Software\X, and both the file path and the key name are wrapped
            // in quotes so spaces survive.
            if (regKey == null || string.IsNullOrEmpty(filePath)) return;
            string outPath = "\"" + filePath + "\"";
            string regPath = "\"" + regKey + "\"";
            Process regProcess = new Process();
            try
            {
                regProcess.StartInfo.FileName = RegistryProcessName;
                regProcess.StartInfo.UseShellExecute = false;
                // Runs regedit with /e to export the key to the file, then blocks the calling
                // thread until it exits; no success result is reported.
                regProcess = Process.Start(RegistryProcessName, "/e " + outPath + " " + regPath);
                regProcess?.WaitForExit();
            }
            finally
            {
                regProcess?.Dispose();
            }
        }
        /// <summary>
		/// Import registry key file to registry
		/// </summary>
		/// <param name="filePath">Reg file path</param>
		public static void ImportRegKey(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return;

            Process regProcess = new Process();
            try
            {
                regProcess.StartInfo.FileName = RegistryProcessName;
                regProcess.StartInfo.UseShellExecute = false;
                // Quotes are removed from the path so it can be wrapped in a single pair; /s
                // imports without a confirmation prompt, and the call blocks until regedit exits.
                regProcess = Process.Start(RegistryProcessName, "/s \"" + filePath.Replace("\"", string.Empty) + "\"");
                regProcess?.WaitForExit();
            }
            finally
            {
                regProcess?.Dispose();
            }
        }


        /// <summary>
        /// Generic method to check if all the properties with values of source are present inside target
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="bRecursive"></param>
        /// <returns></returns>
        public static bool PropertiesWithValuesEquals<T>(T source, T target, bool bRecursive, bool bIgnoreEmptyFields)
        {
            // Works from the compile-time type T. It collects the properties that hold a value in
            // target and requires source to hold an equal value in each; properties null in target
            // are not compared. For example, target {Name="A", Ip=null} and source {Name="A",
            // Ip="1.2"} compare only Name and give true.
            if (source == null || target == null) return false;

            Type type = typeof(T);
            List<PropertyInfo> propList = CreateListPropertiesNotEmpty(target, bRecursive, bIgnoreEmptyFields, type);

            foreach (PropertyInfo propInfoTemp in propList)
            {
                object sourceObject = type.GetProperty(propInfoTemp.Name).GetValue(source, null);
                object targetObject = type.GetProperty(propInfoTemp.Name).GetValue(target, null);

                if ((sourceObject == null || targetObject == null) && (sourceObject != targetObject)) return false;
                // Uses the source value's Equals, so reference types without an override match
                // only when both sides hold the same instance.
                if (!sourceObject.Equals(targetObject)) return false;
            }
            return true;
        }
        public static void SetTLS()
        {
			// Sets the process-wide protocol list used by later ServicePointManager-based
			// connections such as HttpWebRequest and WebClient, enabling TLS 1.0, 1.1 and 1.2; the
			// leading 0 adds nothing.
			ServicePointManager.SecurityProtocol = 0 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Generic method to check if all the properties with values of source contain in target
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="bRecursive"></param>
        /// <returns></returns>
        public static bool PropertiesWithValuesContains<T>(T source, T target, bool bRecursive, bool bIgnoreEmptyFields)
        {
            // Same selection and null handling as PropertiesWithValuesEquals, except that string
            // properties match by substring. For example, a source "Panel-01 East" contains a
            // target "East" and passes, while other types still need Equals.
            if (source == null || target == null) return false;

            Type type = typeof(T);
            List<PropertyInfo> propList = CreateListPropertiesNotEmpty(target, bRecursive, bIgnoreEmptyFields, type);

            foreach (PropertyInfo propInfoTemp in propList)
            {
                object sourceObject = type.GetProperty(propInfoTemp.Name).GetValue(source, null);
                object targetObject = type.GetProperty(propInfoTemp.Name).GetValue(target, null);

                if ((sourceObject == null || targetObject == null) && (sourceObject != targetObject)) return false;

                // Matches System.String by its simple type name.
                if (type.GetProperty(propInfoTemp.Name).PropertyType.Name.Equals("String"))
                {
                    if (!sourceObject.ToString().Contains(targetObject.ToString())) return false;
                }
                else
                {
                    if (!sourceObject.Equals(targetObject)) return false;
                }

            }
            return true;
        }

        /// <summary>
        /// With bRecursive, GetProperties also returns inherited public properties; without it,
        /// only public instance properties declared on the type itself. Nested objects are not
        /// walked; they are compared as whole values through Equals.
        /// </summary>
        private static List<PropertyInfo> CreateListPropertiesNotEmpty<T>(T target, bool bRecursive, bool bIgnoreEmptyFields, Type type)
        {
            List<PropertyInfo> propList = new List<PropertyInfo>();

            PropertyInfo[] firstProperties = bRecursive ? type.GetProperties() : type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
            firstProperties.ToList().ForEach(pi =>
            {
                if (type.GetProperty(pi.Name).GetValue(target, null) != null)
                {
                    if (!bIgnoreEmptyFields)
                        propList.Add(pi);
                    else
                    {
                        // With bIgnoreEmptyFields, a value whose ToString is empty, such as "", is
                        // also skipped; an int 0 is kept because its text is "0".
                        if (!string.IsNullOrEmpty(type.GetProperty(pi.Name).GetValue(target, null).ToString()))
                            propList.Add(pi);
                    }
                }
            });
            return propList;
        }

        /// <summary>
        /// Check if the given file's hash value is correct compared to Solbetia's hash value
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsHashEqual(string filePath, string hash)
        {
            // A null or empty expected hash skips the check entirely and returns true without
            // opening the file.
            if (!string.IsNullOrEmpty(hash))
            {
                string checksum = "";
                string hashComputed = "";

                try
                {
                    using (FileStream fs = File.OpenRead(filePath))
                    {
                        SHA256CryptoServiceProvider sHA256 = new SHA256CryptoServiceProvider();
                        byte[] fileData = sHA256.ComputeHash(fs);
                        // SoapHexBinary renders the digest as uppercase hex without separators,
                        // and the later comparison is case-sensitive, so the expected hash must be
                        // uppercase.
                        checksum = new System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary(fileData).ToString();

                        // The digest is also formed byte-reversed, so a hash supplied in either
                        // byte order is accepted; bytes 0A 1B ... 9F give "0A1B...9F" and
                        // "9F...1B0A".
                        Array.Reverse(fileData);
                        hashComputed = new System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary(fileData).ToString();
                    }
                    return hash.Equals(hashComputed) || hash.Equals(checksum);
                }
                catch
                {
                    // A missing or unreadable file gives false.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the value of the attribute on the first element, in document order, that has the
        /// given name and carries that attribute. The names carry no namespace, so namespaced
        /// elements do not match; a missing file, a parse error or no match gives null.
        /// </summary>
        public static string GetValueFromXmlFile(string configFile, string element, string attribute)
        {
            if (!File.Exists(configFile)) return null;

            try
            {
                var doc = XDocument.Load(configFile);
                var nodes = doc.Descendants(element);
                string ret = nodes
                            .Select(node => new { node, xAttribute = node.Attribute(attribute) })
                            .Where(c => c.xAttribute != null)    // checkif node has attribute
                            .Where(c => c.node.HasAttributes && c.xAttribute != null)
                            .Select(c => c.xAttribute.Value) // select attribute value
                            .FirstOrDefault();
                return ret;
            }
            catch
            {
                return null;
            }
        }

        public static string GetOperationSystem
        {
            get => Environment.OSVersion.ToString();
        }

        public static bool IsEmailValid(string mailAddress)
        {
            if (Regex.IsMatch(mailAddress, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"))
                return Regex.Replace(mailAddress, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*", string.Empty).Length == 0;
            return false;
        }

        /// <summary>
        /// For each log source it ensures a subfolder, copies files written in the last 7 days and
        /// adds the subfolder to the zip only if at least one file was copied. The updater source
        /// merges two folders into one subfolder, so a file name present in both ends up with the
        /// copy from the second folder.
        /// </summary>
        private static void CreateSupportLogFolder(ZipFile zipFile, ref long zipFileSize)
        {
            string suppTempFolder = GetSupportTempFolder;
            CreateTempDirectory(suppTempFolder);
            // DesignXpert
            string dxLogTempFolder = System.IO.Path.Combine(suppTempFolder, SupportDxLoggerTempFolder);
            if (CreateTempDirectory(dxLogTempFolder))
            {
                if (CopyFileBasedOnDate(GetDesignXpertLogFolderPath, dxLogTempFolder, 7))
                    AddDirectoryToZip(zipFile, dxLogTempFolder, ref zipFileSize);
            }
            // Network Discovery
            string ndLogTempFolder = System.IO.Path.Combine(suppTempFolder, SupportNdLoggerTempFolder);
            if (CreateTempDirectory(ndLogTempFolder))
            {
                if (CopyFileBasedOnDate(GetNetworkDiscoveryLogFolderPath, ndLogTempFolder, 7))
                    AddDirectoryToZip(zipFile, ndLogTempFolder, ref zipFileSize);
            }
            // Updater
            string updaterLogTempFolder = System.IO.Path.Combine(suppTempFolder, SupportUpdaterTempFolder);
            if (CreateTempDirectory(updaterLogTempFolder))
            {
                GetUpdaterLogFolderPath(out string logFolderAppData, out string logFolderPrograms);
                bool copySuccessAppData = CopyFileBasedOnDate(logFolderAppData, updaterLogTempFolder, 7);
                bool copySuccessPrograms = CopyFileBasedOnDate(logFolderPrograms, updaterLogTempFolder, 7);
                if (copySuccessAppData || copySuccessPrograms)
                    AddDirectoryToZip(zipFile, updaterLogTempFolder, ref zipFileSize);
            }
        }
        /// <summary>
        /// Adds the folder under an entry named after its last path segment and adds its current
        /// size to the running total in whole megabytes; 5.8 MB adds 5.
        /// </summary>
        private static void AddDirectoryToZip(ZipFile zipFile, string directory, ref long zipdFileSize)
        {
            if (zipFile == null) return;
            zipFile.AddDirectory(directory, System.IO.Path.GetFileName(directory));
            zipdFileSize += GetDirectorySize(new DirectoryInfo(directory), true) / 1048576;
        }
        /// <summary>
        /// Builds a zip named with a new GUID in the support temp folder and returns its path. It
        /// returns null when the folder cannot be created, or after showing an error box on any
        /// failure, including the size cap.
        /// </summary>
        public static string CreateZipForSupport(byte[] dataInfo, string zipPassword, string attachFile = null, bool collectLogFile = false)
        {
            string suppTempFolder = GetSupportTempFolder;
            if (!CreateTempDirectory(suppTempFolder)) return null;

            string temppath = System.IO.Path.Combine(suppTempFolder, Guid.NewGuid().ToString() + ".zip");

            try
            {

                // When the file does not exist, this ZipFile constructor starts an empty archive
                // that is written to that path only by Save.
                using (ZipFile zip = new ZipFile(temppath))
                {
                    long zipFileSize = 0;           // zipFile size that is going to create 
                    zip.Comment = string.Format(Resource.IDS_ZIP_FILE_CREATED_BY_MSG, DateTime.Now);
                    zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestSpeed;
                    zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                    // DotNetZip applies Password and Encryption to entries added after they are
                    // set, so these lines must stay before any entry is added for all entries to
                    // be AES-256 encrypted.
                    zip.Password = zipPassword;
                    // Add log files
                    if (collectLogFile)
                        CreateSupportLogFolder(zip, ref zipFileSize);

                    // The caller's bytes are stored as Info.xml at the archive root; they are not
                    // counted toward the size cap.
                    zip.AddEntry(@"Info.xml", dataInfo);

                    // Add attach file
                    if (!string.IsNullOrEmpty(attachFile) && File.Exists(attachFile))
                    {
                        zipFileSize += new FileInfo(attachFile).Length / 1048576;   // unint is MB
                        // The "\\" directory places the attached file at the archive root.
                        zip.AddFile(attachFile, "\\");
                    }

                    // Checked before Save, so an oversize request writes no archive. For example,
                    // 120 MB of logs plus a 200 MB attachment total 320 and throw, which the catch
                    // turns into a message and null.
                    if (zipFileSize > ZipFileSupportMaxSize) throw new Exception(Resource.IDS_ZIP_FILE_TO_LARGE_MSG);
                    // Zip64 extensions are written only when sizes or entry counts need them.
                    zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                    zip.Save();
                }

            }
            catch (Exception ee)
            {
                MessageBox.Show(Resource.IDS_ZIP_FILE_FAILED_MSG + ": " + ee.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            return temppath;
        }


        /// <summary>
        /// Check log file creation time before "pastDays" day and place it in the lof folder
        /// </summary>
        /// <param name="logDirectory"></param>
        /// <param name="logSupportDirectory"></param>
        /// <param name="pastDays"></param>
        /// <returns></returns>
        private static bool CopyFileBasedOnDate(string logDirectory, string logSupportDirectory, int pastDays)
        {
            // Returns false for a missing folder, an empty folder, no recent files or any copy
            // error, even after some copies succeeded. Age is measured from the last write time;
            // with pastDays 7, a file written 6.5 days ago is copied and one written 7.2 days ago
            // is not.
            if (!Directory.Exists(logDirectory)) return false;

            try
            {
                // get all files in log path
                string[] fileNames = System.IO.Directory.GetFiles(logDirectory, "*.*");
                if (fileNames.Length == 0) return false;

                // check file creation time and copy file to the "log" folder in support temp floader
                bool bRes = false;
                foreach (string logFile in fileNames.Select(logFile => new
                {
                    logFile,
                    fileDate = File.GetLastWriteTime(logFile)
                })
                .Where(c => (DateTime.Now - c.fileDate).TotalDays <= pastDays)
                .Where(c => c.logFile != null)
                .Select(c => c.logFile))
                {
                    // Only the top-level files of the log folder are copied, flat into the support
                    // folder, overwriting any same-named file.
                    File.Copy(logFile, logSupportDirectory + "\\" + Path.GetFileName(logFile), true);
                    bRes = true;
                }
                return bRes;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Clears the read-only flag on every file beneath the folder before deleting, because a
        /// recursive delete stops at read-only files. Errors in that first pass propagate, while
        /// errors in the delete itself are swallowed.
        /// </summary>
        public static void DeleteDirectory(string directoryName)
        {
            if (!System.IO.Directory.Exists(directoryName))
                return;
            string[] files = System.IO.Directory.GetFiles(directoryName, "*.*", System.IO.SearchOption.AllDirectories);

            // remove readonly bit before deletion
            foreach (var file in files)
            {
                System.IO.FileAttributes fileAttribute = System.IO.File.GetAttributes(file);
                // Files without the read-only flag are left as they are.
                if ((fileAttribute & System.IO.FileAttributes.ReadOnly) != System.IO.FileAttributes.ReadOnly)
                    continue;
                fileAttribute = RemoveFileAttribute(fileAttribute, System.IO.FileAttributes.ReadOnly);
                System.IO.File.SetAttributes(file, fileAttribute);
            }
            try
            {
                System.IO.Directory.Delete(directoryName, true);
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Recreates source as a same-named subfolder of target and copies its files and subfolders
        /// recursively, overwriting existing files; for example, C:\a\Logs copied into D:\b gives
        /// D:\b\Logs. It returns false only when either folder is missing at the top level, and
        /// copy errors propagate.
        /// </summary>
        public static bool CopyDirectory(System.IO.DirectoryInfo source, System.IO.DirectoryInfo target)
        {
            System.IO.DirectoryInfo newDirectoryInfo;
            if (!source.Exists || !target.Exists) return false;

            newDirectoryInfo = target.CreateSubdirectory(source.Name);
            source.GetFiles().ToList().ForEach(file =>
            {
                try
                {
                    file.CopyTo(System.IO.Path.Combine(newDirectoryInfo.FullName, file.Name), true);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            });
            source.GetDirectories().ToList().ForEach(d => CopyDirectory(d, newDirectoryInfo));
            return true;
        }

        /// <summary>
        /// Clears only the given bits; ReadOnly|Archive with ReadOnly removed gives Archive.
        /// </summary>
        public static FileAttributes RemoveFileAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }

        /// <summary>
        /// Size in bytes of the folder's files, plus every nested folder when includeSubDir is set;
        /// an inaccessible folder throws.
        /// </summary>
        public static long GetDirectorySize(DirectoryInfo dInfo, bool includeSubDir)
        {
            // Enumerate all the files
            long totalSize = dInfo.EnumerateFiles().Sum(file => file.Length);

            // If using sub folders, enumarate them and sum the resu
            if (includeSubDir)
                totalSize += dInfo.EnumerateDirectories().Sum(dir => GetDirectorySize(dir, true));

            return totalSize;
        }


        /// <summary>
        /// True when the folder already exists or was created; a creation error gives false.
        /// </summary>
        public static bool CreateTempDirectory(string directoryPath)
        {
            if (Directory.Exists(directoryPath))
                return true;

            try
            {
                Directory.CreateDirectory(directoryPath);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// A missing or empty path gives false instead of throwing.
        /// </summary>
        public static bool IsFileReadOnly(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return false;

            FileAttributes fileAttribute = File.GetAttributes(filePath);
            return (fileAttribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        /// <summary>
        /// Clearing only writes attributes when the flag is set; setting re-reads the current
        /// attributes and adds ReadOnly.
        /// </summary>
        public static void SetFileReadOnly(string filePath, bool bReadOnly = true)
        {
            if (string.IsNullOrEmpty(filePath)) return;
            if (!File.Exists(filePath)) return;
            FileAttributes fileAttribute = File.GetAttributes(filePath);

            if (!bReadOnly)
            {
                if ((fileAttribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fileAttribute = RemoveAttribute(fileAttribute, FileAttributes.ReadOnly);
                    File.SetAttributes(filePath, fileAttribute);
                }
            }
            else
                File.SetAttributes(filePath, File.GetAttributes(filePath) | FileAttributes.ReadOnly);
        }

        /// <summary>
        /// Create directory
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        public static bool CreateDirectory(string directoryPath)
        {
            // Directory.CreateDirectory also succeeds for an existing folder and creates missing
            // parents, so true means the folder now exists; any error gives false.
            try
            {
                Directory.CreateDirectory(directoryPath);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears the folder's read-only attribute when it is set and leaves it untouched
        /// otherwise.
        /// </summary>
        public static void SetDirectoryReadOnly(string DirectoryPath)
        {
            if (IsFolderReadOnly(DirectoryPath))
            {
                DirectoryInfo dInfo = new DirectoryInfo(DirectoryPath);
                //set readonly to false
                dInfo.Attributes = dInfo.Attributes & ~FileAttributes.ReadOnly;
            }
        }

        /// <summary>
        /// True when the ReadOnly bit is present in the folder's attributes; a missing folder
        /// throws from the attribute read.
        /// </summary>
        static bool IsFolderReadOnly(string DirectoryPath)
        {
            DirectoryInfo dInfo = new DirectoryInfo(DirectoryPath);
            //flag if directory is readonly
            return ((int)dInfo.Attributes & (int)FileAttributes.ReadOnly) > 0;
        }

        /// <summary>
        /// Same bit clearing as RemoveFileAttribute.
        /// </summary>
        static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }

        /// <summary>
        /// Built by plain concatenation under the roaming application data folder;
        /// CreateZipForSupport and CreateSupportLogFolder use it as the parent of all support
        /// files.
        /// </summary>
        public static string GetSupportTempFolder
        {
            get => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Solbetia\DesignXpert\" + SupportTempFolder;
        }

        /// <summary>
        /// Log folders read by CreateSupportLogFolder; a missing folder makes CopyFileBasedOnDate
        /// return false, so that source is simply left out of the zip.
        /// </summary>
        static string GetDesignXpertLogFolderPath
        {
            get => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Solbetia\DesignXpert\log");
        }
        static string GetNetworkDiscoveryLogFolderPath
        {
            get => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Solbetia\ND\log");
        }

        /// <summary>
        /// The updater logs come from two places, roaming application data and the 32-bit Program
        /// Files folder; either may be missing without stopping the other.
        /// </summary>
        static void GetUpdaterLogFolderPath(out string logFolderAppData, out string logFolderPrograms)
        {
            logFolderAppData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Solbetia\Runner");
            logFolderPrograms = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"Solbetia\NewUpdater\Logs");
        }
        #endregion
    }
}
