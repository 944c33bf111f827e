/*
 * Moves the current user's registry settings in and out of a .reg file by running regedit.exe.
 * Export writes the product key under HKEY_CURRENT_USER to the file named by
 * RoamingManager.RegSettingsCurrentUserFile, and import loads that file back silently. Both go
 * through RunProcess, which waits for regedit to finish, and both turn a failure into a formatted
 * message through RoamingErrorHandler.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using ZenraFen;

namespace Solbetia.RoamingProfilesConfigurator
{
    public class RoamingRegConfiguration
    {
        /// <summary>
        /// Registry.LocalMachine.ToString() yields the root name "HKEY_LOCAL_MACHINE", giving the
        /// full key path that regedit expects.
        /// </summary>
        private static readonly string REG_LOCAL_PATH = string.Concat(Microsoft.Win32.Registry.LocalMachine.ToString(), @"\SOFTWARE\SolbeTia\Solbetia DesignXpert");
        private static readonly string REG_USER_PATH = string.Concat(Microsoft.Win32.Registry.CurrentUser.ToString(), @"\Software\SolbeTia\Solbetia DesignXpert");
        private static readonly string REG_EXECUTION_FILE = @"regedit.exe";

        /// <summary>
        /// Returns false without touching errMsg when the .reg file does not exist; /s suppresses
        /// regedit's confirmation prompt.
        /// </summary>
        public static bool ImportConfiguration(ref string errMsg)
        {
            var regFilename = RoamingManager.RegSettingsCurrentUserFile;
            if (!File.Exists(regFilename))
                return false;

            regFilename = RoamingManager.IsXP() ? RoamingManager.GetCommandPathForXP(regFilename) : regFilename;
                
            var resultUser = RunProcess("/s \"" + regFilename + "\"",ref errMsg);
            if (!resultUser)
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_REGISTRY_CURRENT_USER_IMPORT, ref errMsg);
           
            return true;
        }

        public static bool ExportConfiguration(ref string errMsg)
        {
            // The file path and the key are quoted because both contain spaces; /e writes the key
            // and its subkeys to the file.
            string pathRegString = "\"" + RoamingManager.RegSettingsCurrentUserFile + "\"";
            string pathRegString1 = "\"" + REG_USER_PATH + "\"";

            pathRegString = RoamingManager.IsXP() ? RoamingManager.GetCommandPathForXP(pathRegString) : pathRegString;
            
            var resultUser = RunProcess("/e " + pathRegString + " " + pathRegString1,ref errMsg);
            if (!resultUser)
                return RoamingErrorHandler.HandleErrorMsg(RoamingErrorCode.ERR_REGISTRY_CURRENT_USER_EXPORT, ref errMsg);
           
            return true;
        }

        /// <summary>
        /// Only an exception while starting the process counts as failure, and regedit's exit code
        /// is not inspected. It waits for exit so the caller sees the file already written or
        /// imported.
        /// </summary>
        internal static bool RunProcess(string arguments,ref string errMsg)
        {
            Process process = new Process();

            try
            {
                process.StartInfo.FileName = REG_EXECUTION_FILE;
                process.StartInfo.UseShellExecute = false;
                process = Process.Start(REG_EXECUTION_FILE, arguments);

                if (process != null) process.WaitForExit();
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                return false;
            }
            finally
            {
                if (process != null)
                    process.Dispose();
            }
            return true;
        }
    }
}
