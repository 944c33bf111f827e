/*
 * Holds process-wide static values describing the installed application, its license and the
 * machine it runs on, with no logic of its own. All code that assigns or reads them shares one
 * copy across the process, and each string starts as null and each flag as false until set.
 */
namespace Solbetia.WpfControls.Utils
{
    public class DxInfo
    {
        public static string ApplicationPath { get; set; }
        public static string ProductVersion { get; set; }
        public static string LibVersion { get; set; }
        public static string SerialNumber { get; set; }
        public static string DxFileVersion { get; set; }
        public static string UpdaterVersion { get; set; }
        public static string Os { get; set; }
        public static string DbType { get; set; }
        public static bool Is64BitOperatingSystem { get; set; }
        public static string DotNetVersion { get; set; }
        public static string FreeSpace { get; set; }
        public static string TimeLastBoot { get; set; }
        public static string DxLicense { get; set; }
        public static bool IsAppstream { get; set; }

    }
}
