/*
 * Keeps one shared Java child process that serves HTTP on a loopback port. The static constructor
 * creates the single instance and reads an optional XML config beside the assembly. GetURL locks
 * that instance, checks whether the recorded process is still the expected java executable with a
 * port, and otherwise clears state and runs RunProcess. RunProcess deletes temp files, picks two
 * free ports, starts the jar, records PID and ports, then polls the HTTP port for up to about 20
 * seconds. All paths are built from the executing assembly's directory.
 */
namespace Solbetia.CiscoCORE.Translator.JARCommunicator
{
    using Communicator;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Threading;
    using System.Xml.Linq;

    /// <summary>
    /// The java process is started through the inherited Start, so it is added to the list that
    /// ProcessManager's Dispose kills.
    /// </summary>
    internal class JARInvoker : ProcessManager
    {
        /// <summary>
        /// {0} is replaced by the assembly directory, e.g. C:\App gives
        /// C:\App\db\files\common\JavaConfig.xml.
        /// </summary>
        private const string JAVA_CONFIG_FILE = "{0}\\db\\files\\common\\JavaConfig.xml";
        private const string XML_ELEMENT_JAVA_LOCATION = "JavaLocation";
        private const string XML_ELEMENT_ONCHECK_SUPPORTED = "OnCheckSupported";
        private static JARInvoker _instanse = null;
        /// <summary>
        /// Stays true unless the config element's text is exactly "false".
        /// </summary>
        private bool _OnCheckSupported = true;
        /// <summary>
        /// _PID and _port are set together in RunProcess and cleared together in CheckIfProcessRun;
        /// a null _PID means no known process.
        /// </summary>
        private int? _PID;
        private int? _port;
        private int? _port1;
        private string _javaLocation;

        /// <summary>
        /// The instance is built before any static member runs, so lock(_instanse) in GetURL has an
        /// object to lock.
        /// </summary>
        static JARInvoker()
        {
            _instanse = new JARInvoker();
            _instanse.InitJavaConfigurationFromConfigFile();
        }

        private JARInvoker()
        {
        }

        public static string GetURL(ILogger logger)
        {
            string url = "";
            // The lock makes check-and-start one step, so two concurrent callers cannot each start
            // a java process.
            lock (_instanse)
            {
                try
                {
                    if (!_instanse.CheckIfProcessRun(logger))
                    {
                        _instanse.RunProcess(logger);
                    }

                    if (_instanse._port.HasValue)
                    {
                        url = "http://127.0.0.1:" + _instanse._port.Value + "/cisco";
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                    LogError(logger, e.ToString());
                }
                finally
                {
                    logger?.Flush();
                }
            }

            return url;
        }
        private bool GetJavaConfigFilePath(out string javaConfigFilePath)
        {
            javaConfigFilePath = string.Format(JAVA_CONFIG_FILE, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

            return File.Exists(javaConfigFilePath);
        }
        private void InitJavaConfigurationFromConfigFile()
        {
            string javaConfigFilePath = null;
            if (GetJavaConfigFilePath(out javaConfigFilePath))
            {
                XDocument javaConfigXmlDocument = XDocument.Load(javaConfigFilePath);

                XElement onCheckSupportedNode = javaConfigXmlDocument.Descendants(XML_ELEMENT_ONCHECK_SUPPORTED).FirstOrDefault();
                if (onCheckSupportedNode != null)
                {
                    // "False" or "FALSE" leaves support enabled.
                    if (onCheckSupportedNode.Value != null && onCheckSupportedNode.Value == "false")
                    {
                        _OnCheckSupported = false;
                    }
                }

                XElement javaLocationNode = javaConfigXmlDocument.Descendants(XML_ELEMENT_JAVA_LOCATION).FirstOrDefault();
                if (javaLocationNode != null)
                {
                    // The path comes from the element's value attribute, not its text, and is
                    // resolved against db\files\common in GetJavaPath.
                    var javaLocationNodeValueAttribute = javaLocationNode.Attribute("value");
                    if (javaLocationNodeValueAttribute != null)
                    {
                        _javaLocation = javaLocationNodeValueAttribute.Value;
                    }
                }
            }
        }
        public static bool OnCheckSupported
        {
            get
            {
                return _instanse == null ? true : _instanse._OnCheckSupported;
            }
        }

        private bool IsItCorrectProces(Process pr, ILogger logger)
        {
            // The process counts as ours when our Java path appears inside its module file name.
            // Reading MainModule can throw for a process that cannot be inspected; the catch in
            // CheckIfProcessRun then treats it as not running.
            return pr.MainModule.FileName.IndexOf(GetJavaPath(logger)) >= 0;
        }

        private bool CheckIfProcessRun(ILogger logger)
        {
            try
            {
                // With no recorded PID, any java process running our Java executable is treated as
                // a leftover and killed before a new one is started, so it does not keep holding
                // ports.
                if (!_PID.HasValue)
                {
                    // recover from process crach;
                    Process[] procs = Process.GetProcessesByName("java");
                    if (procs != null)
                    {
                        foreach (Process proc in procs)
                        {
                            if (IsItCorrectProces(proc, logger))
                            {
                                proc.Kill();
                            }
                        }
                    }
                }
                else
                {
                    // GetProcessById throws when no process has that ID; the catch then falls
                    // through to the reset below.
                    var p = Process.GetProcessById(_PID.Value);
                    if (IsItCorrectProces(p, logger))
                    {
                        if (_port.HasValue)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogError(logger, e.ToString());
                Trace.WriteLine(e.ToString());
            }

            // Reached on every path except a live process with a port, so the caller always starts
            // fresh after a false result.
            _PID = null;
            _port = null;
            return false;
        }

        private void DeleteTempFiles(ILogger logger)
        {
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.CreateNoWindow = true;
            processInfo.UseShellExecute = false;
            // The batch file runs in the JAR directory and WaitForExit blocks until it finishes,
            // so cleanup completes before java starts. It is started with Process.Start, not the
            // inherited Start, so it is not tracked.
            processInfo.FileName = GetJARDIRPath(logger) + "\\DelTmpFiles.bat";
            processInfo.WorkingDirectory = GetJARDIRPath(logger);
            Process process = Process.Start(processInfo);
            process.WaitForExit();
        }

        private void RunProcess(ILogger logger)
        {
            DeleteTempFiles(logger);
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.CreateNoWindow = true;
            processInfo.UseShellExecute = false;
            processInfo.FileName = GetJavaPath(logger);
            // The first port is the first free one from 8080; the second prefers 8009, otherwise
            // the next free one from 8080 that is not the first.
            var port = GetAvalablePort();
            var port1 = GetAvalablePort1(port);
            processInfo.Arguments = "-Xms512m -Xmx512m -Dclient.property=./core_client_en.properties -jar ciscoconfigurator.jar --httpListenAddress=127.0.0.1 --httpPort=" + port.ToString() + " --ajp13ListenAddress=127.0.0.1 --ajp13Port=" + port1.ToString();
            processInfo.WorkingDirectory = GetJARDIRPath(logger);
            Process process = Start(processInfo);
            // State is recorded before TestProcess, which changes nothing, so GetURL returns a URL
            // even if the service never answered during the wait.
            _PID = process.Id;
            _port = port;
            _port1 = port1;
            TestProcess();
        }

        private void TestProcess()
        {
            if (!_port.HasValue)
            {
                return;
            }
            DateTime now = DateTime.Now;
            bool first_time = true;
            // Waits 2 s first, then every 500 ms, until 20 s after the start time; the first
            // non-empty response ends the wait. Errors such as refused connections while the
            // server starts are swallowed.
            while ((DateTime.Now) < (now + new TimeSpan(0, 0, 20)))
            {
                if (first_time)
                {
                    Thread.Sleep(2 * 1000);
                    first_time = false;
                }
                else
                {
                    Thread.Sleep(500);
                }

                string url = "http://127.0.0.1:" + _port;
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        var s = client.DownloadString(url);
                        if (!string.IsNullOrEmpty(s))
                        {
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private static int GetAvalablePort()
        {
            int port = 8080;
            // If every port from 8080 to 8999 is taken, the loop ends and 9000 is returned without
            // being checked.
            for (port = 8080; port < 9000; port++)
            {
                if (TestIfPortAvailable(port))
                {
                    return port;
                }
            }

            return port;
        }

        private static int GetAvalablePort1(int ignorePort)
        {
            // try 8009
            int port = 8009;
            // 8009 is not compared with ignorePort because the first port always comes from 8080
            // or above.
            if (TestIfPortAvailable(port))
            {
                return port;
            }
            port = 8080;
            for (; port < 9000; port++)
            {
                if (port == ignorePort)
                {
                    continue;
                }
                if (TestIfPortAvailable(port))
                {
                    return port;
                }
            }

            return port;
        }

        private static string GetRootPath(ILogger logger)
        {
            string path = string.Empty;
            try
            {
                // If this throws, the path stays empty, so every path built from it starts with a
                // backslash.
                FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
                path = fi.Directory.FullName;
                System.Diagnostics.Trace.WriteLine("Path=" + path);
            }
            catch (Exception e)
            {
                LogError(logger, e.ToString());
                Trace.WriteLine(e.ToString());
            }

            return path;
        }

        private static string GetJavaPath(ILogger logger)
        {
            string javaFile = "";
            // A configured location that is missing on disk falls back to the bundled jre6 path.
            // That fallback is returned even when it does not exist; the problem is only logged.
            if (!string.IsNullOrEmpty(_instanse._javaLocation))
            {
                javaFile = string.Format("{0}\\db\\files\\common\\{1}", GetRootPath(logger), _instanse._javaLocation);
                if (File.Exists(javaFile))
                {
                    return javaFile;
                }
            }

            javaFile = string.Format("{0}\\db\\files\\common\\{1}", GetRootPath(logger), @"jre6\bin\java.exe");

            if (!File.Exists(javaFile))
            {
                LogError(logger, string.Format("{0} is not exist!", javaFile));
            }

            return javaFile;
        }

        internal static string GetJARDIRPath(ILogger logger)
        {
            // This directory is the java working directory and also holds the jar, the cleanup
            // batch file and the dat folder.
            return GetRootPath(logger) + "\\db\\files\\CISCO\\CORE";
        }

        private static void LogError(ILogger logger, string msg)
        {
            // A null logger is allowed; the message is then dropped.
            logger?.Error("JARInvoker: " + msg);
        }

        private static void LogInfo(ILogger logger, string msg)
        {
            logger?.Info("JARInvoker: " + msg);
        }

        public static DateTime GetJarDateTime(ILogger logger)
        {
            // The fixed fallback date is returned if reading the jar's write time throws.
            DateTime jarDate = new DateTime(2011, 1, 1);
            try
            {
                string jarfilename = GetJARDIRPath(logger) + "\\ciscoconfigurator.jar";
                if (!string.IsNullOrEmpty(jarfilename))
                {
                    jarDate = File.GetLastWriteTime(jarfilename);
                }
            }
            catch
            {
            }

            return jarDate;
        }


        /// <summary>
        /// Only active TCP listeners are compared. Nothing reserves the port, so it can be taken
        /// between this check and the java start.
        /// </summary>
        public static bool TestIfPortAvailable(int port)
        {
            bool isPortAvailable = true;

            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] tcpListeners = ipGlobalProperties.GetActiveTcpListeners();

            foreach (IPEndPoint endpoint in tcpListeners)
            {
                if (endpoint.Port == port)
                {
                    isPortAvailable = false;
                    break;
                }
            }

            return isPortAvailable;
        }
    }
}
