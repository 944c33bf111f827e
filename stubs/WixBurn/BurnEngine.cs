// Stand-in for WiX Burn (the native bundle engine, Windows only) in its dealings with a managed bootstrapper
// application: it creates the application through BootstrapperCore's factory (from the host section of the
// application's config), keeps the engine variables and the log, and runs the application's Detect, Plan, Apply
// and Quit requests in order on its own engine thread, calling the application back as Burn does. The bundle's
// packages and whether the bundle is registered are kept here: Apply executes the planned packages (the
// installers themselves are not run) and registers or unregisters the bundle, so a later Detect sees the result.
// A package named in FailingPackages fails on execute, the rest of the apply is rolled back.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace WixBurn
{
    /// <summary>
    /// Queues each Detect, Plan, Apply and Quit request on a blocking collection that one engine
    /// thread drains, so the application's callbacks run in request order, and Quit wakes
    /// WaitForQuit through a monitor on that same collection. Package states and BundleInstalled
    /// change only in memory: a failing package restores those already executed, and
    /// BundleInstalled changes only when every package succeeds.
    /// </summary>
    public class BurnEngine : MarshalByRefObject, IBootstrapperEngine
    {
        private const int E_FAIL = unchecked((int)0x80004005);
        private const int E_NOTFOUND = unchecked((int)0x80070490);
        private readonly BlockingCollection<Action> _requests = new BlockingCollection<Action>();
        private readonly Dictionary<string, RequestState> _plan = new Dictionary<string, RequestState>();
        private IBootstrapperApplication _ba;
        private LaunchAction _plannedAction;

        public BurnEngine(IEnumerable<string> packageIds, bool bundleInstalled)
        {
            Packages = packageIds.ToDictionary(id => id, id => bundleInstalled ? PackageState.Present : PackageState.Absent);
            BundleInstalled = bundleInstalled;
        }

        /// <summary>The package ids of a bundle's BootstrapperApplicationData.xml.</summary>
        public static IEnumerable<string> ReadPackageIds(string dataFile)
        {
            return XDocument.Load(dataFile).Root.Elements().Where(e => e.Name.LocalName == "WixPackageProperties").Select(e => (string)e.Attribute("Package")).ToList();
        }

        public Dictionary<string, PackageState> Packages { get; }
        public bool BundleInstalled { get; private set; }
        public HashSet<string> FailingPackages { get; } = new HashSet<string>();
        public Dictionary<string, string> StringVariables { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, long> NumericVariables { get; } = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
        public List<string> LogLines { get; } = new List<string>();
        public int? ExitCode { get; private set; }

        /// <summary>
        /// Creates the bootstrapper application named by the current configuration's wix.bootstrapper/host
        /// section, with this engine and the command Burn would pass (action, display, the command line).
        /// </summary>
        public IBootstrapperApplication CreateApplication(LaunchAction action, Display display, string commandLine)
        {
            object command = new Command();
            SetField(command, "action", action);
            SetField(command, "display", display);
            // BootstrapperCore splits a command line with Windows' shell32; no arguments is passed as none.
            SetField(command, "wzCommandLine", string.IsNullOrEmpty(commandLine) ? null : commandLine);
            var typed = (Command)command;
            _ba = new BootstrapperApplicationFactory().Create(this, ref typed);
            return _ba;
        }

        private static void SetField(object boxed, string name, object value)
        {
            typeof(Command).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(boxed, value);
        }

        /// <summary>Starts the engine thread: it runs the requests until Quit.</summary>
        public void Start()
        {
            var thread = new Thread(() =>
            {
                foreach (Action request in _requests.GetConsumingEnumerable())
                {
                    request();
                }
            }) { Name = "Burn engine", IsBackground = true };
            thread.Start();
        }

        /// <summary>Waits until the application quits; its exit code, or null on timeout.</summary>
        public int? WaitForQuit(TimeSpan timeout)
        {
            lock (_requests)
            {
                if (ExitCode == null)
                {
                    Monitor.Wait(_requests, timeout);
                }
                return ExitCode;
            }
        }

        #region IBootstrapperEngine

        public void GetPackageCount(out int count) { count = Packages.Count; }

        public int GetVariableNumeric(string name, out long value)
        {
            return NumericVariables.TryGetValue(name, out value) ? 0 : E_NOTFOUND;
        }

        public int GetVariableString(string name, IntPtr value, ref int valueLength)
        {
            string s;
            if (!StringVariables.TryGetValue(name, out s))
            {
                return E_NOTFOUND;
            }
            if (value == IntPtr.Zero || valueLength <= s.Length)
            {
                valueLength = s.Length + 1;
                return unchecked((int)0x800700EA); // more data
            }
            byte[] bytes = Encoding.Unicode.GetBytes(s + "\0");
            Marshal.Copy(bytes, 0, value, bytes.Length);
            valueLength = s.Length;
            return 0;
        }

        /// <summary>
        /// Always reports not found, even after SetVariableVersion, which stores into the numeric
        /// variables; Burn keeps version variables and returns them.
        /// </summary>
        public int GetVariableVersion(string name, out long value) { value = 0; return E_NOTFOUND; }

        public int FormatString(string format, StringBuilder result, ref int resultLength)
        {
            // Only [Name] references to string variables are replaced; unlike Burn, numeric
            // variables and escapes such as [\[] are left as written.
            string formatted = StringVariables.Aggregate(format, (s, v) => s.Replace("[" + v.Key + "]", v.Value));
            if (result == null || resultLength <= formatted.Length)
            {
                resultLength = formatted.Length + 1;
                return unchecked((int)0x800700EA);
            }
            result.Append(formatted);
            resultLength = formatted.Length;
            return 0;
        }

        public int EscapeString(string str, StringBuilder result, ref int resultLength)
        {
            string escaped = str.Replace("[", "[\\[]").Replace("]", "[\\]]");
            if (result == null || resultLength <= escaped.Length)
            {
                resultLength = escaped.Length + 1;
                return unchecked((int)0x800700EA);
            }
            result.Append(escaped);
            resultLength = escaped.Length;
            return 0;
        }

        /// <summary>
        /// The whole condition is taken as one variable name and is true only if that variable
        /// exists; Burn parses full condition expressions with operators and comparisons.
        /// </summary>
        public void EvaluateCondition(string condition, out bool value) { value = StringVariables.ContainsKey(condition) || NumericVariables.ContainsKey(condition); }

        public void Log(LogLevel level, string message)
        {
            lock (LogLines)
            {
                LogLines.Add(level + ": " + message);
            }
        }

        public void SendEmbeddedError(int errorCode, string message, int uiHint, out int result) { result = 0; }
        public void SendEmbeddedProgress(int progressPercentage, int overallPercentage, out int result) { result = 0; }
        public void SetUpdate(string localSource, string downloadSource, long size, UpdateHashType hashType, byte[] hash, int hashSize) { }
        public void SetLocalSource(string packageOrContainerId, string payloadId, string path) { }
        public void SetDownloadSource(string packageOrContainerId, string payloadId, string url, string user, string password) { }
        public void SetVariableNumeric(string name, long value) { NumericVariables[name] = value; }
        public void SetVariableString(string name, IntPtr value) { StringVariables[name] = Marshal.PtrToStringUni(value); }
        public void SetVariableVersion(string name, long value) { NumericVariables[name] = value; }
        public void CloseSplashScreen() { }
        /// <summary>
        /// Returns success without elevating anything, unlike Burn.
        /// </summary>
        public int Elevate(IntPtr hwndParent) { return 0; }
        public void LaunchApprovedExe(IntPtr hwndParent, string approvedExeForElevationId, string arguments, int waitForInputIdleTimeout) { }

        public void Detect(IntPtr hwndParent) { _requests.Add(RunDetect); }

        public void Plan(LaunchAction action) { _requests.Add(() => RunPlan(action)); }

        public void Apply(IntPtr hwndParent) { _requests.Add(RunApply); }

        public void Quit(int exitCode)
        {
            _requests.Add(() =>
            {
                _ba.OnShutdown();
                lock (_requests)
                {
                    ExitCode = exitCode;
                    Monitor.PulseAll(_requests);
                }
                _requests.CompleteAdding();
            });
        }

        #endregion

        private void RunDetect()
        {
            _ba.OnDetectBegin(BundleInstalled, Packages.Count);
            foreach (var package in Packages.ToList())
            {
                _ba.OnDetectPackageBegin(package.Key);
                _ba.OnDetectPackageComplete(package.Key, 0, package.Value);
            }
            _ba.OnDetectComplete(0);
        }

        private void RunPlan(LaunchAction action)
        {
            _plannedAction = action;
            _plan.Clear();
            _ba.OnPlanBegin(Packages.Count);
            foreach (var package in Packages.ToList())
            {
                RequestState state = action == LaunchAction.Uninstall ? RequestState.Absent : action == LaunchAction.Repair ? RequestState.Repair : RequestState.Present;
                _ba.OnPlanPackageBegin(package.Key, ref state);
                _plan[package.Key] = state;
                ActionState execute = state == RequestState.Absent ? ActionState.Uninstall : state == RequestState.Repair ? ActionState.Repair : state == RequestState.None ? ActionState.None : ActionState.Install;
                _ba.OnPlanPackageComplete(package.Key, 0, package.Value, state, execute, ActionState.None);
            }
            _ba.OnPlanComplete(0);
        }

        private void RunApply()
        {
            var executed = new List<KeyValuePair<string, PackageState>>();
            int status = 0;
            _ba.OnApplyBegin();
            _ba.OnRegisterBegin();
            _ba.OnRegisterComplete(0);
            _ba.OnCacheBegin();
            _ba.OnCacheComplete(0);
            var order = _plannedAction == LaunchAction.Uninstall ? _plan.Keys.Reverse().ToList() : _plan.Keys.ToList();
            _ba.OnExecuteBegin(order.Count);
            for (int i = 0; i < order.Count && status == 0; i++)
            {
                string id = order[i];
                _ba.OnExecutePackageBegin(id, _plan[id] != RequestState.None);
                int packageStatus = FailingPackages.Contains(id) ? E_FAIL : 0;
                if (packageStatus == 0 && _plan[id] != RequestState.None)
                {
                    executed.Add(new KeyValuePair<string, PackageState>(id, Packages[id]));
                    Packages[id] = _plan[id] == RequestState.Absent ? PackageState.Absent : PackageState.Present;
                }
                _ba.OnExecuteProgress(id, 100, (i + 1) * 100 / order.Count);
                _ba.OnExecutePackageComplete(id, packageStatus, ApplyRestart.None, 0);
                status = packageStatus;
            }
            if (status != 0)
            {
                // Rollback: the packages executed so far go back to their state before the apply.
                foreach (var done in Enumerable.Reverse(executed))
                {
                    _ba.OnExecutePackageBegin(done.Key, false);
                    Packages[done.Key] = done.Value;
                    _ba.OnExecutePackageComplete(done.Key, 0, ApplyRestart.None, 0);
                }
            }
            _ba.OnExecuteComplete(status);
            if (status == 0)
            {
                BundleInstalled = _plannedAction != LaunchAction.Uninstall;
            }
            _ba.OnUnregisterBegin();
            _ba.OnUnregisterComplete(0);
            _ba.OnApplyComplete(status, ApplyRestart.None);
        }
    }
}
