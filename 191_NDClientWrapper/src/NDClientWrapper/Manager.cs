/*
 * A static logging hub and factory for the CLI wrapper and helper classes. The logging actions are
 * held in static fields, and LogInfo and LogError drop messages until a caller sets them. An
 * optional cliconfig.xml next to the assembly controls two switches. Its debug attribute turns
 * wrapper debug output on or off when InitLogger runs. Its helper attribute decides, each time a
 * helper is made, whether the NDCLiCommandHelper or the NDCLiCommandHelperEx class is built. The
 * file is read again on every such call, so edits take effect without a restart.
 */
using Renci.SshNet;
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Linq;

namespace NDClientWrapper
{
    public class Manager
    {
        static Action<string> _logInfo;
        static Action<string> _logError;

        public static void InitLogger(Action<string> logInfo, Action<string> logError)
        {
            _logInfo = logInfo;
            _logError = logError;

            // The loggers are set first so that an error while reading the config is reported
            // through them.
            var config = LoadConfigXML();
            var element = config?.Descendants("config")?.FirstOrDefault();
            var v = element?.Attribute("debug")?.Value;
            // Debug is on only when the attribute is exactly "1". A missing file, element or
            // attribute, or any other value, turns it off.
            if (v != null && v == "1")
            {
                BaseCliClientWrapper.EnableDebugMode();
            }
            else
            {
                BaseCliClientWrapper.DisableDebugMode();
            }
        }

        /// <summary>
        /// Sets only the loggers and leaves the debug switch as it was.
        /// </summary>
        public static void InitLoggerSimple(Action<string> logInfo, Action<string> logError)
        {
            _logInfo = logInfo;
            _logError = logError;
        }

        public static void LogInfo(string error)
        {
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
                var target = Assembly.GetExecutingAssembly().Location;
                // Looks for the file in the directory of this assembly, not in the current working
                // directory.
                var cfgfile = Path.Combine(new FileInfo(target).Directory.FullName, "cliconfig.xml");
                if (!File.Exists(cfgfile))
                    return null;

                return XDocument.Load(cfgfile);
            }
            catch (Exception ex)
            {
                Manager.LogInfo(ex.ToString());
                Manager.LogError(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// A constant, so every caller reads true.
        /// </summary>
        public static bool InvokeWithTimer => true;

        public static BaseCliClientWrapper CreateSSHWrapper()
        {
            return new RenciSSHClientWrapper();
        }

        /// <summary>
        /// Reads the config file again on each call. Only a helper attribute of exactly "1" gives
        /// true.
        /// </summary>
        public static bool IsOrgHelper()
        {
            var config = LoadConfigXML();
            var element = config?.Descendants("config")?.FirstOrDefault();
            var v = element?.Attribute("helper")?.Value;
            if (!string.IsNullOrEmpty(v) && v == "1")
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Every overload follows the same rule: NDCLiCommandHelper when IsOrgHelper is true,
        /// otherwise NDCLiCommandHelperEx, with the arguments passed through unchanged.
        /// </summary>
        public static ICLiCommandHelperIntf CreateCLiCommandHelper(BaseCliClientWrapper client, IClientOutput clientOutput = null)
        {
            if (IsOrgHelper())
            {
                Manager.LogInfo($"Fallback: NDCLiCommandHelper is created");
                return new NDCLiCommandHelper(client, clientOutput);
            }

            return new NDCLiCommandHelperEx(client, clientOutput);
        }

        public static ICLiCommandHelperIntf CreateCLiCommandHelper(string protocolType)
        {
            if (IsOrgHelper())
            {
                Manager.LogInfo($"Fallback: NDCLiCommandHelper is created");
                return new NDCLiCommandHelper(protocolType);
            }

            return new NDCLiCommandHelperEx(protocolType);
        }

        public static ICLiCommandHelperIntf CreateCLiCommandHelper(string protocolType, CommandResultCallback onCommandResult, ProgressCallback onProgress)
        {
            if (IsOrgHelper())
            {
                Manager.LogInfo($"Fallback: NDCLiCommandHelper is created");
                return new NDCLiCommandHelper(protocolType, onCommandResult, onProgress);
            }

            return new NDCLiCommandHelperEx(protocolType, onCommandResult, onProgress);
        }

        /// <summary>
        /// Takes native function pointers instead of delegates, for callers that pass callbacks as
        /// raw pointers.
        /// </summary>
        public static ICLiCommandHelperIntf CreateCLiCommandHelper(string protocolType, IntPtr onCommandResult, IntPtr onProgress)
        {
            if (IsOrgHelper())
            {
                Manager.LogInfo($"Fallback: NDCLiCommandHelper is created");
                return new NDCLiCommandHelper(protocolType, onCommandResult, onProgress);
            }

            return new NDCLiCommandHelperEx(protocolType, onCommandResult, onProgress);
        }

    }
}
