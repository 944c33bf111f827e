/*
 * Collects a fixed set of operating system and hardware details from a Windows host over WMI, one
 * WMI class per stage, and reports back to a native caller through function-pointer callbacks.
 * QueryIP builds a scope for the host's root\cimv2 namespace and calls NextRequest, which advances
 * the stage and runs that stage's query on a thread-pool task. GetDataFromCollection stores the
 * chosen properties under the stage name, raises progress and calls NextRequest again, so the
 * stages run one after another rather than in parallel. After the last stage, the result callback
 * fires with an empty error text and the stage returns to Init. GetData and GetInformation then
 * read the stored results.
 */
using Microsoft.Win32;
using System;
using System.Text;
using System.Collections.Generic;
using System.Management;
using System.Threading.Tasks;
using System.Threading;
using LoggerCs;
using System.Runtime.InteropServices;
using System.Linq;

namespace ZenriDex
{
    /// <summary>
    /// An instance runs one stage sequence at a time, but the callbacks, logger, debug flag and
    /// synchronization context are static and shared by every instance.
    /// </summary>
    public class WmiCommandHelper
    {
        public delegate void ProgressCallback(int reqId);

        /// <summary>
        /// Both strings are marshalled as UTF-16 pointers for the native receiver; in the calls
        /// shown, result is empty and errCode is empty on success or holds an exception message.
        /// </summary>
        public delegate void CommandResultCallback([MarshalAs(UnmanagedType.LPWStr)] string result, [MarshalAs(UnmanagedType.LPWStr)] string errCode, int reqId);

        /// <summary>
        /// Filled by InitCallbacks from native function pointers; while null, the matching
        /// notification is skipped.
        /// </summary>
        public static CommandResultCallback _onCommandResultStatic = null;
        public static ProgressCallback _onProgressStatic = null;

        /// <summary>
        /// Property names read from each WMI object of a stage; GetWMIPropertiesList picks the
        /// array for the current stage.
        /// </summary>
        private static string[] _osAttributes = new string[] { "Caption", "Version" };
        private static string[] _processorAttributes = new string[] { "Caption", "Name", "Manufacturer" };
        private static string[] _memoryAttributes = new string[] { "Tag", "Caption", "Capacity", "Speed" };
        private static string[] _diskDriveAttributes = new string[] { "Caption", "Index", "Name", "Size" };
        private static string[] _logicalDriveAttributes = new string[] { "Caption", "Name", "Size", "FreeSpace" };
        private static string[] _networkAttributes = new string[] { "Caption", "Name", "Description", "MACAddress" };
        private static string[] _videoController = new string[] { "Caption", "Name", "AdapterRAM" };

        /// <summary>
        /// Keyed by the QueryStage name, e.g. "Processor"; each list holds one dictionary per
        /// returned WMI object, mapping property name to its string value.
        /// </summary>
        private Dictionary<string, List<Dictionary<string, string>>> _wmiDeviceProperties;

        /// <summary>
        /// NextRequest increments this enum by one, so the stages between Init and DeployData run
        /// in declaration order; Init means idle and DeployData marks the end of a run.
        /// </summary>
        private enum QueryStage
        {
            Init,
            OS,
            Processor,
            Memory,
            DiskDrive,
            LogicalDiskDrive,
            Network,
            VideoController,
            DeployData,
        }

        private const string REQUEST_ID = "RequestId";
        private const string REQUEST_STAGE = "RequestStage";

        private static LoggerCS _logger;
        private static bool _isDebugMode = false;
        /// <summary>
        /// Captured by QueryIP and InitCallbacks; callbacks are posted to it when they are raised
        /// from another thread.
        /// </summary>
        private static SynchronizationContext _syncContext = null;

        /// <summary>
        /// Volatile because worker tasks read it while Destroy sets it from the caller's thread.
        /// </summary>
        private volatile bool _isCanceled = false;
        private int _reqId = -1;
        private ManagementScope _scope;
        /// <summary>
        /// Milliseconds, applied to each searcher in GetAsyncData.
        /// </summary>
        private int _timeOut = 0;
        private QueryStage _stage = QueryStage.Init;
        private string _ipAddr;

        public WmiCommandHelper()
        {
            _timeOut = 0;
            _reqId = -1;
            _isCanceled = false;
            _stage = QueryStage.Init;
            _wmiDeviceProperties = new Dictionary<string, List<Dictionary<string, string>>>();
        }



        /// <summary>
        /// Raised once per completed stage. Post queues the call without waiting, and the delegate
        /// reads _reqId only when it runs. Without a captured context, or when already on it, the
        /// callback is called directly on the current thread.
        /// </summary>
        public void OnProgress()
        {
            if (!_isCanceled)
            {
                if (_onProgressStatic != null)
                {
                    DebugWriteToLog("WmiCommandHelper.OnProgress - Progress request: {0} was sent to ip: {1}", _reqId, _ipAddr);
                    if (_syncContext != null && _syncContext != SynchronizationContext.Current)
                    {
                        _syncContext.Post(delegate (object f)
                        {
                            _onProgressStatic(_reqId);
                        }, null);
                    }
                    else
                    {
                        _onProgressStatic(_reqId);
                    }
                }
            }
        }
        /// <summary>
        /// Reports the end of a run with the same threading rule as OnProgress; an empty errorText
        /// means every stage finished.
        /// </summary>
        private void OnCommandResult(string errorText)
        {
            if (!_isCanceled)
            {
                if (_onCommandResultStatic != null)
                {
                    DebugWriteToLog("WmiCommandHelper.OnCommandResult - ip: {0} , req id: {1}, err: {2}", _ipAddr, _reqId.ToString(), errorText);
                    if (_syncContext != null && _syncContext != SynchronizationContext.Current)
                    {
                        _syncContext.Post(delegate (object f)
                        {
                            _onCommandResultStatic(string.Empty, errorText, _reqId);
                        }, null);
                    }
                    else
                    {
                        _onCommandResultStatic(string.Empty, errorText, _reqId);
                    }
                }
            }
        }

        /// <summary>
        /// A second call does nothing. Once the flag is set, notifications are suppressed and a
        /// running task stops the chain at its next _isCanceled check, so no further stages start.
        /// </summary>
        public void Destroy()
        {
            if (_isCanceled)
            {
                return;
            }
            _isCanceled = true;
            if (_wmiDeviceProperties != null)
            {
                _wmiDeviceProperties.Clear();
            }
            _wmiDeviceProperties = null;
            DebugWriteToLog("WmiCommandHelper.Destroy - ip: {0}, req id: {1} Destroy request received", _ipAddr, _reqId.ToString());
        }

        /// <summary>
        /// Returns false after Destroy or while a run is active (stage not Init). A true result
        /// only means the first stage was scheduled; the data arrives later and completion is
        /// signalled through the result callback.
        /// </summary>
        public bool QueryIP(string hostAddr, string userName, string password, int timeOut, int requestID)
        {
            if (_isCanceled)
            {
                DebugWriteToLog("WmiCommandHelper.QueryIP - Already canceled the query to ip {0}", _ipAddr);
                return false;
            }
            if (_stage != QueryStage.Init)
            {
                return false;
            }
            // Captures the caller's context so the callbacks are marshalled back to it.
            _syncContext = SynchronizationContext.Current;
            _reqId = requestID;
            _timeOut = timeOut;
            _wmiDeviceProperties.Clear();
            _ipAddr = hostAddr;
            _scope = CreateNewManagementScope(hostAddr, userName, password);
            if (_scope != null)
            {
                NextRequest();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes a header line per category, then one 'name'='value' line per stored property,
        /// with no separator between devices of the same category.
        /// </summary>
        public void GetData(ref String outData)
        {
            StringBuilder propertiesInformationStringBuilder = new StringBuilder();
            foreach (KeyValuePair<string, List<Dictionary<string, string>>> category in _wmiDeviceProperties)
            {
                propertiesInformationStringBuilder.Append(string.Format("category='{0}''{1}", category.Key, Environment.NewLine));
                foreach (var devDictionary in category.Value)
                {
                    foreach (var entry in devDictionary)
                    {
                        propertiesInformationStringBuilder.Append(string.Format("'{0}'='{1}'{2}", entry.Key, entry.Value, Environment.NewLine));
                   }
                }
            }
            outData = propertiesInformationStringBuilder.ToString();
        }

        /// <summary>
        /// The category must equal a stage name such as "LogicalDiskDrive"; if that stage stored
        /// nothing, this returns false and wmiInfoList is null.
        /// </summary>
        public bool GetInformation(string category, out List<Dictionary<string, string>> wmiInfoList)
        {
            bool wmiInfoFound = _wmiDeviceProperties.TryGetValue(category, out wmiInfoList);
            DebugWriteToLog("WmiCommandHelper.GetInformation - ip: {0}, id: {1}, category: {2}, Number of components: {3}", _ipAddr, _reqId.ToString(), category, wmiInfoList != null ? wmiInfoList.Count.ToString() : "0");
            return wmiInfoFound;
        }

        /// <summary>
        /// Network and VideoController return bare class names; SelectQuery accepts a class name
        /// and selects all of its instances. The logical disk query keeps only DriveType 3, which
        /// WMI uses for local disks. Init and DeployData fall through to an empty string.
        /// </summary>
        private string GetQuery()
        {
            switch (_stage)
            {
                case QueryStage.OS:
                    return "SELECT * FROM Win32_OperatingSystem";
                case QueryStage.Processor:
                    return "SELECT * FROM Win32_Processor";
                case QueryStage.Memory:
                    return "SELECT * FROM Win32_PhysicalMemory";
                case QueryStage.DiskDrive:
                    return "SELECT * FROM Win32_DiskDrive";
                case QueryStage.LogicalDiskDrive:
                    return "SELECT * FROM Win32_LogicalDisk WHERE DriveType=3";
                case QueryStage.Network:
                    return "Win32_NetworkAdapter";
                case QueryStage.VideoController:
                    return "Win32_VideoController";
            }
            DebugWriteToLog("WmiCommandHelper.GetQuery - For IP: {0} case not supported: {1}", _ipAddr, _stage.ToString());
            return string.Empty;
        }

        /// <summary>
        /// Returns null for Init and DeployData; GetDataFromCollection then adds an empty
        /// dictionary for each object.
        /// </summary>
        private string[] GetWMIPropertiesList(QueryStage stage)
        {
            switch (stage)
            {
                case QueryStage.OS:
                    return _osAttributes;
                case QueryStage.Processor:
                    return _processorAttributes;
                case QueryStage.Memory:
                    return _memoryAttributes;
                case QueryStage.DiskDrive:
                    return _diskDriveAttributes;
                case QueryStage.LogicalDiskDrive:
                    return _logicalDriveAttributes;
                case QueryStage.Network:
                    return _networkAttributes;
                case QueryStage.VideoController:
                    return _videoController;
            }
            DebugWriteToLog("WmiCommandHelper.GetWMIPropertiesList - For IP: {0} case not supported: {1}", _ipAddr, _stage.ToString());
            return null;
        }

        /// <summary>
        /// First called from QueryIP to move Init to OS, then after each stage. For example, after
        /// VideoController the increment gives DeployData, so completion is reported and the stage
        /// is reset so that QueryIP can start a new run.
        /// </summary>
        private void NextRequest()
        {
            if (_isCanceled)
            {
                return;
            }
            _stage++;
            if (_stage == QueryStage.DeployData)
            {
                OnCommandResult(string.Empty);
                _stage = QueryStage.Init;
                return;
            }
            AsyncWrapper();
        }

        private ManagementScope CreateNewManagementScope(string server, string user, string password)
        {
            // Builds a path of the form \\server\root\cimv2.
            ManagementScope scope = new ManagementScope(@"\\" + server + @"\root\cimv2");
            try
            {
                // Impersonate lets the remote side act with the given credentials, and
                // PacketPrivacy encrypts each WMI packet.
                ConnectionOptions connection = new ConnectionOptions()
                {
                    Username = user,
                    Password = password,
                    Impersonation = ImpersonationLevel.Impersonate,
                    Authentication = AuthenticationLevel.PacketPrivacy
                };
                scope.Options = connection;
                return scope;
            }
            catch (Exception ex)
            {
                WriteToLog("WmiCommandHelper.CreateNewManagementScope - Exception for IP: {0} was thrown with the message: {1}", _ipAddr, ex.Message);
            }
            return null;
        }

        private void AsyncWrapper()
        {
            // Runs on the default thread-pool scheduler, not the captured context, which is why
            // the callbacks post back through _syncContext.
            Task.Factory.StartNew(() => { GetAsyncData(); }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }

        private void GetAsyncData()
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(_scope, new SelectQuery(GetQuery())))
                {
                    // The five-argument TimeSpan treats _timeOut as milliseconds, e.g. 5000 gives
                    // five seconds.
                    searcher.Options.Timeout = new TimeSpan(0, 0, 0, 0, _timeOut);
                    // Get returns without waiting for every object; the objects are fetched as the
                    // collection is enumerated in GetDataFromCollection.
                    searcher.Options.ReturnImmediately = true;
                    ManagementObjectCollection coll = searcher.Get();
                    // Checked after Get, so a Destroy during the query skips storing results and
                    // ends the chain.
                    if (!_isCanceled)
                    {
                        GetDataFromCollection(coll);
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the error is reported but NextRequest is not called, so the
                // remaining stages do not run.
                DebugWriteToLog("WmiCommandHelper.GetAsyncData - Exception for IP: {0} , request: {1}, error message: {2}", _ipAddr, _stage.ToString(), ex.Message);
                OnCommandResult(ex.Message);
            }
        }

        /// <summary>
        /// Appends to the stage's existing list if one exists; QueryIP clears the dictionary before
        /// a run so that lists do not grow across runs.
        /// </summary>
        public void GetDataFromCollection(System.Management.ManagementObjectCollection coll)
        {
            List<Dictionary<string, string>> devAttributesCollection;
            if (!_wmiDeviceProperties.TryGetValue(_stage.ToString(), out devAttributesCollection))
            {
                devAttributesCollection = new List<Dictionary<string, string>>();
                _wmiDeviceProperties.Add(_stage.ToString(), devAttributesCollection);
            }

            string[] wmipropertiesToInclude = GetWMIPropertiesList(_stage);
            foreach (ManagementObject item in coll)
            {

                Dictionary<string, String> newDevContext = new Dictionary<string, string>();
                if (wmipropertiesToInclude != null)
                {
                    foreach (string attribute in wmipropertiesToInclude)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(attribute))
                            {
                                // A null property value throws on ToString; the exception is
                                // caught and logged, and the key is left out for that object.
                                newDevContext[attribute] = item[attribute].ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            DebugWriteToLog("WmiCommandHelper.GetDataFromCollection - Exception for IP: {0}, Stage: {1}, Property: {2}, Error: {3}", _ipAddr, _stage.ToString(), attribute, ex.Message);
                        }
                    }                    
                }
                // Added even when empty, so the list count equals the number of objects returned.
                devAttributesCollection.Add(newDevContext);

            }
            // Both calls run on the current worker thread, so the next stage's task is started
            // from inside the previous one.
            OnProgress();
            NextRequest();
        }

        /// <summary>
        /// Does nothing without a logger, and any exception from the logger is discarded so that
        /// logging cannot break a query.
        /// </summary>
        public void WriteToLog(string text, params object[] args)
        {
            try
            {
                if (_logger != null)
                {
                    _logger.DebugFormat(text, args);
                }
            }
            catch (Exception)
            {                
            }
        }

        public  void DebugWriteToLog(string text, params object[] args)
        {
            if (_isDebugMode)
            {
                WriteToLog(text, args);
            }
        }

        /// <summary>
        /// Each delegate is set only on its first non-zero pointer; later pointers are ignored. The
        /// current synchronization context is captured on each call, and the method returns true in
        /// every case.
        /// </summary>
        public static bool InitCallbacks(IntPtr onCommandResult, IntPtr onProgress)
        {
            if ((onCommandResult != IntPtr.Zero) && (_onCommandResultStatic == null))
            {
                _onCommandResultStatic = (CommandResultCallback)Marshal.GetDelegateForFunctionPointer(onCommandResult, typeof(CommandResultCallback));
            }
            if ((onProgress != IntPtr.Zero) && (_onProgressStatic == null))
            {
                _onProgressStatic = (ProgressCallback)Marshal.GetDelegateForFunctionPointer(onProgress, typeof(ProgressCallback));
            }
            _syncContext = SynchronizationContext.Current;
            return true;
        }

        /// <summary>
        /// Creates a new logger on each call, replacing the one shared by all instances.
        /// </summary>
        public static void SetLogAndDebugMode(string userLogFileName, bool isDebugMode)
        {
            _isDebugMode = isDebugMode;
            _logger = LoggerCS.Create(userLogFileName);
        }

    }
}
