/*
 * Holds the process-wide logging callbacks and picks which SSH client and command-helper classes
 * to create, based on attributes of the first config element in cliconfig.xml beside the executing
 * assembly. The file is reread on every factory call, so edits affect later creations without a
 * restart. InitLogger should run first: until then LogInfo and LogError drop messages. It also
 * sets the client debug flag from the same file.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Reflection;

namespace NDClientWrapper
{
    public class Manager
    {
        private static Action<string> _logInfo = null;
        private static Action<string> _logError = null;

        public static void InitLogger(Action<string> logInfo, Action<string> logError)
        {
            // Loggers are stored before the config is read, so a load failure in LoadConfigXML can
            // already be logged.
            _logInfo = logInfo;
            _logError = logError;

            var xmlInfo = LoadConfigXML();
            var debug = (xmlInfo?.Descendants("config")?.FirstOrDefault())?.Attribute("debug")?.Value;
            // Only the exact value "1" turns debug on; a missing file, element or attribute, or
            // any other value, turns it off.
            if (!string.IsNullOrEmpty(debug) && debug == "1")
            {
                BaseCliClientWrapper.EnableDebugMode();
            }
            else
            {
                BaseCliClientWrapper.DisableDebugMode();
            }
        }

        public static void LogInfo(string error)
        {
            // Before InitLogger, or with a null logger, the message is dropped without error.
            _logInfo?.Invoke(error);
        }

        public static void LogError(string error)
        {
            _logError?.Invoke(error);
        }

        private static XDocument LoadConfigXML()
        {
            try
            {
                var filePath = Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName, "cliconfig.xml");
                if (!File.Exists(filePath))
                {
                    // A missing file is not an error; callers treat null as all defaults.
                    return null;
                }
                return XDocument.Load(filePath);
            }
            catch (Exception ex)
            {
                // Errors such as malformed XML go to both logs and yield null, the same as a
                // missing file.
                LogInfo(ex.ToString());
                LogError(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Create instance of class which implements BaseCliClientWrapper object
        /// </summary>
        /// <returns>BaseCliClientWrapper class</returns>
        public static BaseCliClientWrapper CreateSSHWrapper()
        {
            var xmlInfo = LoadConfigXML();
            var sshCliClient = (xmlInfo?.Descendants("config")?.FirstOrDefault())?.Attribute("ssh")?.Value;
            // No file or no attribute selects RenciSSHClientWrapper; "1" and "2" select the
            // alternatives, and any other value, such as "3", also falls back to
            // RenciSSHClientWrapper.
            if (string.IsNullOrEmpty(sshCliClient))
            {
                return new RenciSSHClientWrapper();
            }

            if (sshCliClient == "1")
            {
                LogInfo("Fallback: NDSshClientWrapper is created");
                return new NDSshClientWrapper();
            }
            else if (sshCliClient == "2")
            {
                LogInfo("Fallback: RenciSSHClientWrapperAlter is created");
                return new RenciSSHClientWrapperAlter();
            }
            return new RenciSSHClientWrapper();
        }
        /// <summary>
        /// True only when the helper attribute is exactly "1"; this chooses between
        /// NDCLiCommandHelper and NDCLiCommandHelperEx in every CreateCLiCommandHelper overload
        /// below.
        /// </summary>
        public static bool IsOrgHelper()
        {
            var xmlInfo = LoadConfigXML();
            var helper = (xmlInfo?.Descendants("config")?.FirstOrDefault())?.Attribute("helper")?.Value;
            if (!string.IsNullOrEmpty(helper) && helper == "1")
            {
                return true;
            }
            return false;
        }

        public static ICLiCommandHelperIntf CreateCLiCommandHelper(BaseCliClientWrapper client, IClientOutput clientOutput = null)
        {
            if (IsOrgHelper())
            {
                LogInfo("Fallback: NDCLiCommandHelper is created");
                return new NDCLiCommandHelper(client, clientOutput);
            }
            return new NDCLiCommandHelperEx(client, clientOutput);
        }
        public static ICLiCommandHelperIntf CreateCLiCommandHelper(string protocolType)
        {
            if (IsOrgHelper())
            {
                LogInfo("Fallback: NDCLiCommandHelper is created");
                return new NDCLiCommandHelper(protocolType);
            }
            return new NDCLiCommandHelperEx(protocolType);
        }
        public static ICLiCommandHelperIntf CreateCLiCommandHelper(string protocolType, CommandResultCallback onCommandResult, ProgressCallback onProgress)
        {
            if (IsOrgHelper())
            {
                LogInfo("Fallback: NDCLiCommandHelper is created");
                return new NDCLiCommandHelper(protocolType, onCommandResult, onProgress);
            }
            return new NDCLiCommandHelperEx(protocolType, onCommandResult, onProgress);
        }
        public static ICLiCommandHelperIntf CreateCLiCommandHelper(string protocolType, IntPtr onCommandResult, IntPtr onProgress)
        {
            if (IsOrgHelper())
            {
                LogInfo("Fallback: NDCLiCommandHelper is created");
                return new NDCLiCommandHelper(protocolType, onCommandResult, onProgress);
            }
            return new NDCLiCommandHelperEx(protocolType, onCommandResult, onProgress);
        }
    }
}
