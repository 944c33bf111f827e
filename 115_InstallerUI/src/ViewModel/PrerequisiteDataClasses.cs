/*
 * Defines the XML shape of the prerequisite definitions that PrerequisitesControlViewModel checks.
 * Scalar settings map to XML attributes, and the registry, file and update checks map to repeated
 * child elements with no wrapping list element. Each list offers alternative ways to detect the
 * same prerequisite, and IsInstalled is overwritten when the check runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Xml.Serialization;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Newtonsoft.Json;
using InstallerUI.Resources;

namespace InstallerUI.ViewModel
{
    #region Data Classes

    [Serializable]
    public class PrerequisiteData
    {
        [XmlAttribute]
        public string DisplayName { get; set; }

        [XmlAttribute]
        public bool IsInstalled { get; set; }
        
        [XmlElement("RegistryData")]
        public List<RegistryData> RegistryDataList { get; set; }

        [XmlElement("FolderOrFileData")]
        public List<FolderOrFileData> FolderOrFileList { get; set; }

        [XmlElement("KbData")]
        public List<KbData> KbsList { get; set; }

        [XmlAttribute]
        public bool IsAppeandCurrentOsVersion { get; set; }

        /// <summary>
        /// When set, the prerequisite is dropped before checking on Windows 10 or later.
        /// </summary>
        [XmlAttribute]
        public bool ExcludeOnWin10 { get; set; }

        [XmlAttribute]
        public string DownloadUrl { get; set; }
    }

    /// <summary>
    /// Key is a subkey path under HKLM, read in the 64-bit or 32-bit view according to Is64Bit, and
    /// KeyName is a value name in that key. Only one comparison applies, in this order of
    /// precedence: ExpectedValue, then a positive MinimumValue, then MinimumVersion, otherwise any
    /// non-empty value.
    /// </summary>
    [Serializable]
    public class RegistryData
    {
        [XmlAttribute]
        public string Description { get; set; }

        [XmlAttribute]
        public string Key { get; set; }
        
        [XmlAttribute]
        public bool Is64Bit { get; set; }

        [XmlAttribute]
        public string KeyName { get; set; }

        [XmlAttribute]
        public string ExpectedValue { get; set; }

        [XmlAttribute]
        public int MinimumValue { get; set; }

        [XmlAttribute]
        public string MinimumVersion { get; set; }

        /// <summary>
        /// Used only when SearchByFolders is true. It is lowered and looked for as a substring in
        /// KeyName's value under each direct subkey of Key.
        /// </summary>
        [XmlAttribute]
        public string KeyVal { get; set; }

        [XmlAttribute]
        public bool SearchByFolders { get; set; }
    }

    /// <summary>
    /// File is required. It is joined to the named Environment.SpecialFolder if one is given,
    /// otherwise to Folder, otherwise it is used as it stands.
    /// </summary>
    [Serializable]
    public class FolderOrFileData
    {
        [XmlAttribute]
        public string Description { get; set; }

        [XmlAttribute]
        public string Folder { get; set; }

        [XmlAttribute]
        public string File { get; set; }

        [XmlAttribute]
        public string DotNetEnvironmentSpecialFolder { get; set; }
    }

    [Serializable]
    public class KbData
    {
        [XmlAttribute]
        public string Description { get; set; }

        [XmlAttribute]
        public string Kb { get; set; }
    }

    #endregion
}
