using JalreTix;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Management;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using Solbetia.CiscoCORE.Translator.Implementation;
using DxAPI;
namespace Solbetia.Cache
{
    /// <summary>
    /// Finds or starts the bundled memcached.exe and keeps the chosen port in Port and in a file
    /// under the roaming application data folder.
    /// </summary>
    public class CacheManager
    {
        /// <summary>
        /// The path starts with a backslash because it is appended to the application data folder
        /// by string concatenation, not Path.Combine.
        /// </summary>
        private const string CaheSettingsPath = "\\Solbetia\\DesignXpert\\tmpCache.txt";
        /// <summary>
        /// Port ot memcached server
        /// </summary>
        public static int Port = 11211;

        /// <summary>
        /// Maximum allowed port number
        /// </summary>
        private static int MaxPort = 13000;

        /// <summary>
        /// Size of cahed items
        /// </summary>
        public static string ValueSizeLimit = "5M";

        /// <summary>
        /// IP Address o memcached server
        /// </summary>
        public static string Server = "127.0.0.1";

        /// <summary>
        /// Create cache provider for caching mechanism
        /// </summary>
        public static void CreateCache()
        {
            // Registers a new Cache with the translator, and that cache reads Port whenever it
            // creates a client.
            NreNgConfigConverter.CORECommunicatorSetter.SetCache(new Cache());
        }

        /// <summary>
        /// tests equality o two path including relative paths
        /// </summary>
        /// <param name="path1">path #1</param>
        /// <param name="path2">path #2</param>
        /// <returns>true if paths are the same</returns>
        private static bool IsSamePath(string path1, string path2)
        {
            // Empty or null paths never reach GetFullPath, which would throw on them. Two empty
            // values still count as equal.
            if (String.IsNullOrEmpty(path1) || String.IsNullOrEmpty(path2))
            {
                return path1 == path2;
            }

            string full1 = Path.GetFullPath(path1);
            string full2 = Path.GetFullPath(path2);
            return String.Equals(full1, full2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Test if memcached server is running and available
        /// </summary>
        /// <returns>Result of the test</returns>
        public static bool IsCacheServerRunning(int port)
        {
            // Only memcached processes started from the application's own executable count, so
            // instances started elsewhere are ignored.
            string serverPath = GetServerPath();
            //We get all processed by their name.
            Process[] memcachedProcesses = GetProcesses("memcached", serverPath);

            if (memcachedProcesses == null)
            {
                return false;
            }

            //This is an exceptional state. We have found multiple instances of memcached.exe in the machine.
            if (memcachedProcesses.Length != 1 || port == 0)
            {
                //Let's kill all memcached.exe process. They will be run again later by this method request, in safe state.
                foreach (Process intance in memcachedProcesses)
                {
                    intance.Kill();
                }

                return false;
            }

            //lets try to set/get something in memcached.
            using (var client = new CacheClient(port))
            {
                string tstKey = "TestKey1";
                string tstValue = "TestValue";

                //we check if we have any data stored in memcached, so we dont requrie to create any new item in memcached.
                var val = client.Get(tstKey) as string;
                // A value left by an earlier check proves the server is reachable without writing
                // again.
                if (!string.IsNullOrEmpty(val))
                {
                    return true;
                }

                //at first time, it is normal that we cannot find the key.
                var tstSetres = client.Store(Enyim.Caching.Memcached.StoreMode.Set, tstKey, tstValue);
                if (tstSetres == false)
                {
                    val = client.Get(tstKey) as string;
                    if (String.IsNullOrEmpty(val))
                    {
                        //memcached is accessible but it cannot set/get the key, so we kill the process and request it to be started again in future when this method gets called.
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            //all instances of memcached are killed.
            foreach (Process intance in memcachedProcesses)
            {
                intance.Kill();
            }

            return false;
        }

        /// <summary>
        /// Gets caahe server path
        /// </summary>
        /// <returns>Path of the server</returns>
        public static string GetServerPath()
        {
            // The executable is expected in a memcached subfolder of the application directory.
            return Path.Combine(Application.ActiveApplication.AppPath, @"memcached\memcached.exe");
        }

        /// <summary>
        /// Gets all instances of given executable module.
        /// </summary>
        /// <param name="name">name of the executable module</param>
        /// <param name="serverPath">full path to the executable module</param>
        /// <returns></returns>
        public static Process[] GetProcesses(string name, string serverPath)
        {
            //get all processes by name.
            Process[] allProcesses = Process.GetProcessesByName(name);

            //filter all the processes which lies in given path.
            if (allProcesses.Length > 0)
            {
                // This null check and the one on the Where result below can never succeed, because
                // both values are always non-null.
                if (allProcesses == null)
                {
                    return null;
                }
                IEnumerable<Process> result = allProcesses.Where(cur => IsSamePath(ProcessExecutablePath(cur), serverPath));
                if (result == null)
                {
                    return null;
                }
                return result.ToArray();
            }
            // Returns null instead of an empty array when no process has the name, and
            // IsCacheServerRunning relies on that to return false early.
            return null;
        }

        /// <summary>
        /// Get full path of the exe file of process
        /// </summary>
        /// <param name="process"></param>
        /// <returns></returns>
        private static string ProcessExecutablePath(Process process)
        {
            try
            {
                // MainModule can throw for processes of another bitness or with restricted access,
                // so WMI is queried instead.
                return process.MainModule.FileName;
            }
            catch
            {
                string query = "SELECT ExecutablePath, ProcessID FROM Win32_Process WHERE ProcessID = " + process.Id;
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject item in searcher.Get())
                    {
                        object id = item["ProcessID"];
                        object path = item["ExecutablePath"];

                        if (path != null && id.ToString() == process.Id.ToString())
                        {
                            return path.ToString();
                        }
                    }
                }
            }
            // An unresolvable path gives "", which never matches the server path, so that process
            // is excluded.
            return "";
        }

        /// <summary>
        /// Starts memcached server processx
        /// </summary>
        /// <returns>True if server is running</returns>
        public static bool StartCacheServer()
        {
            // The file holds only the port number on its first line. If the line is missing or
            // unparsable, the port stays 0.
            string settingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + CaheSettingsPath;

            int runningPort = 0;

            if (File.Exists(settingsFilePath))
            {
                using (StreamReader sr = File.OpenText(settingsFilePath))
                {
                    string s = sr.ReadLine();
                    if (!string.IsNullOrEmpty(s))
                    {
                        int res = 0;
                        if(int.TryParse(s, out res))
                        {
                            runningPort = res;
                        }
                    }
                }
            }

            //checking if cache server is running
            if (IsCacheServerRunning(runningPort))
            {
                Port = runningPort;
                return true;
            }

            try
            {
                // The search starts at the current Port and stops before MaxPort, so ports 11211
                // to 12999 are tried by default.
                if (!TestIfPortAvailable(Port))
                {
                    bool isFound = false;

                    for (int cur = Port; cur < MaxPort; cur++)
                    {
                        if (TestIfPortAvailable(cur))
                        {
                            Port = cur;
                            isFound = true;
                            break;
                        }
                    }

                    if(isFound == false)
                    {
                        return false;
                    }
                }

                ProcessStartInfo procStartInfo = new ProcessStartInfo(GetServerPath());
                procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // Only the port is passed to memcached. ValueSizeLimit is not applied here.
                procStartInfo.Arguments = "-p " + Port.ToString();

                Process proc = Process.Start(procStartInfo);
                if (proc == null)
                {
                    return false;
                }

                // The port is saved only after a successful start, so the next launch can reuse
                // the running server. This throws if the folder does not exist.
                using (StreamWriter sw = File.CreateText(settingsFilePath))
                {
                    sw.Write(Port.ToString());
                }

                return true;
            }
            catch(Exception e)
            {
                var logger = ElterixLogger.Instance?.DefaultLogger;
                logger?.WriteError(e.ToString());
                return false;
            }
        }


        /// <summary>
        /// Checks only active TCP listeners on all addresses, not existing connections or UDP. The
        /// port can still be taken between this check and memcached starting.
        /// </summary>
        public static bool TestIfPortAvailable(int port)
        {
            bool isAvailable = true;

            // Evaluate current system tcp connections. This is the same information provided
            // by the netstat command line application, just in .Net strongly-typed object
            // form.  We will look through the list, and if our port we would like to use
            // in our TcpClient is occupied, we will set isAvailable to false.
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] tcpConnInfoArray = ipGlobalProperties.GetActiveTcpListeners();

            foreach (IPEndPoint tcpi in tcpConnInfoArray)
            {
                if (tcpi.Port == port)
                {
                    isAvailable = false;
                    break;
                }
            }

            return isAvailable; // returns a boolean
        }
    }
}
