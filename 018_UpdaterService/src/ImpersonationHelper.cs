using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using log4net;

namespace UpdaterService
{
    /// <summary>
    /// Starts a program for the signed-in user. The Windows service runs as LocalSystem in session 0
    /// and takes the user's session for it; a service run by mono-service runs as the user who
    /// started it, so the program is started as that user.
    /// </summary>
    internal static class ImpersonationHelper
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static bool CreateProcessAsCurrentUser(string appPath, string args)
        {
            if (!File.Exists(appPath))
            {
                _log.ErrorFormat("Cannot start process as user, no such file. <Path = {0}>", appPath);
                return false;
            }

            try
            {
                Process.Start(new ProcessStartInfo(appPath, args ?? string.Empty) { UseShellExecute = false });
                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to start process as user. <Path = {0}> <Exception = {1}>", appPath, ex);
                return false;
            }
        }
    }
}
