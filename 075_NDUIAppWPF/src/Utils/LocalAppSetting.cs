using System;
using System.Reflection;
using Microsoft.Win32;

namespace NDUIApp.WPF.Utils
{
    /// <summary>
    /// The application's local settings, kept per user under HKCU\Software\Solbetia\Discovery: the
    /// folders the file dialogs last used (the user's documents until one is chosen) and whether the
    /// startup page is skipped; and what the application is: its version, its file type, the
    /// external system it collects for, and its licence, which is limited to AssetXpert (AX): the
    /// exports and uploads need a signed-in user holding that licence.
    /// </summary>
    public static class LocalAppSetting
    {
        public enum LicenseType
        {
            None,
            AX
        }

        private const string KeyPath = "Software\\Solbetia\\Discovery";

        public static string InitalProjectDirectory { get => Folder(nameof(InitalProjectDirectory)); set => Save(nameof(InitalProjectDirectory), value); }
        public static string InitalSettingDirectory { get => Folder(nameof(InitalSettingDirectory)); set => Save(nameof(InitalSettingDirectory), value); }
        public static string InitalRangeDirectory { get => Folder(nameof(InitalRangeDirectory)); set => Save(nameof(InitalRangeDirectory), value); }
        public static string InitalExportExcelDirectory { get => Folder(nameof(InitalExportExcelDirectory)); set => Save(nameof(InitalExportExcelDirectory), value); }
        public static string InitalExportJsonDirectory { get => Folder(nameof(InitalExportJsonDirectory)); set => Save(nameof(InitalExportJsonDirectory), value); }
        public static string InitialExportZipDirectory { get => Folder(nameof(InitialExportZipDirectory)); set => Save(nameof(InitialExportZipDirectory), value); }
        public static string InitialCLiCommandsDirectory { get => Folder(nameof(InitialCLiCommandsDirectory)); set => Save(nameof(InitialCLiCommandsDirectory), value); }
        public static string InitialSNMPCommandsDirectory { get => Folder(nameof(InitialSNMPCommandsDirectory)); set => Save(nameof(InitialSNMPCommandsDirectory), value); }

        /// <summary>The startup page (new or open a discovery file) is skipped when the setting is 1.</summary>
        public static bool NoStartapPage => Read(nameof(NoStartapPage)) == "1";

        public static string VersionNumber => typeof(LocalAppSetting).Assembly.GetName().Version.ToString();

        public static LicenseType LicenseLimitedType => LicenseType.AX;

        public static bool IsLicenseLimited => LicenseLimitedType != LicenseType.None;

        public static bool CanExportToZipFile => true;

        /// <summary>Discovery files are zipped discovery databases (.ndf).</summary>
        public static string FileDialogFilter => "Discovery files (*.ndf)|*.ndf";

        public static string GetExternalSystemName()
        {
            return "CSA";
        }

        private static string Folder(string name)
        {
            string folder = Read(name);
            return string.IsNullOrEmpty(folder) ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : folder;
        }

        private static string Read(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key?.GetValue(name) as string;
            }
        }

        private static void Save(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value ?? string.Empty);
            }
        }
    }
}
