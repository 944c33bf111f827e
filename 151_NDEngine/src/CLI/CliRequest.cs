/*
 * Runs CLI commands against a discovered device through a CliWrapper and lets two optional
 * callbacks add more commands while the request runs. The constructor wraps those callbacks: the
 * per-version loader records whether it returned any commands, and once it has, the
 * additional-commands callback returns null without being called. Both results go through
 * HandleInjectedAddrtinalData, which merges the first session of returned commands into
 * Command.CliCommands and keeps later sessions in RestCommands. Run takes the device's current
 * credentials, builds the wrapper with the wrapped callbacks, and sends the current command keys.
 * Abort forwards to that wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NDCliClient;
using NDClientWrapper;
using NDEngine.General;
using NDEngine.Models;
using NDEngine.General.Managers;

namespace NDEngine.CLI
{
    #region CliRequestSession

    public class CliRequestSession
    {
        public ParsingNode<ICLIBruteForceMatchingDelayed> DelayedInfo { get; internal set; }

        public bool DelayHandled { get; internal set; }

        public LinkedList<Dictionary<string, List<CliAttrNode>>> BackupListOfCommands { get; internal set; }

        public bool SystemAndCustomInvoked { get; internal set; }

        public string MatchingMessage { get; set; }
    }

    #endregion

    public class CliRequest : BaseRequest
    {
        #region Private Static Data-Member...

        private static int? _maxNumOfRequests;

        #endregion

        #region C'Tors...

        static CliRequest()
        {
            try
            {
                // The setting is read once per process with 5 as the fallback. A value of zero or
                // less leaves the static limit null.
                var maxRequests = GlobalSettings.Instance.GetGlobalSetting<int>("MaxConcurrentCLIRequests", 5);
                if (maxRequests > 0) _maxNumOfRequests = maxRequests;
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        #endregion

        #region Public Static Properties...

        public static int? DefaultNumOfCLIRequests
        {
            get { return _maxNumOfRequests; }
        }

        #endregion

        #region Public Properties...

        public bool EnPassworsNeeded { get; set; } = true;

        public CliRequestSession RequestSession { get; set; }

        #endregion

        private bool _loadCommandsPerVersionMethodSucceded = false;

        private readonly CliAsyncResponseCallback _callback;

        private CliWrapper _cliWrapper;

        internal CliCredentialModel _cliParam;

        private Func<CLIServerVersionInfo, AdditinalCommans> _loadCommandsPerVersionMethod;

        internal Func<Dictionary<string, string>, AdditinalCommans> _getAdditinalCommands;

        public CliRequest(Device device, CliAsyncResponseCallback callback, Func<CLIServerVersionInfo, AdditinalCommansData> loadCommandsPerVersionMethod = null, Func<Dictionary<string, string>, AdditinalCommansData> getAdditinalCommands = null)
            : base(device)
        {
            _callback = callback;

            // Both fields stay null when the matching argument is null, so the wrapper receives no
            // callback for that case.
            _loadCommandsPerVersionMethod = null;
            _getAdditinalCommands = null;

            if (loadCommandsPerVersionMethod != null)
            {
                _loadCommandsPerVersionMethod = c =>
                {
                    var ret = loadCommandsPerVersionMethod(c);

                    // This flag is true only when the loader returned a non-empty command set. The
                    // additional-commands wrapper below reads it to skip its own callback.
                    _loadCommandsPerVersionMethodSucceded = ret?.CommandsData != null && ret.CommandsData.Any();

                    return HandleInjectedAddrtinalData(ret);
                };
            }

            if(getAdditinalCommands != null)
            {
                _getAdditinalCommands = c =>
                {
                    if(_loadCommandsPerVersionMethodSucceded)
                    {
                        return null;
                    }

                   var ret = getAdditinalCommands(c);

                   return HandleInjectedAddrtinalData(ret);
                };
            }

        }

        private AdditinalCommans HandleInjectedAddrtinalData(AdditinalCommansData ret)
        {
            if (ret != null && ret.ToInvokeEnable)
            {
                EnPassworsNeeded = true;
            }

            // Merging needs Command. Without it, the raw keys are returned at the end of the
            // method.
            if (ret != null && Command != null)
            {
                if (ret.CommandsData != null && ret.CommandsData.Any())
                {
                    IsSmart = false;
                }

                // Because && binds tighter than ||, the dictionary is replaced whenever the new
                // data is non-empty, which drops earlier commands. It is also created when none
                // exists yet.
                if (ret.CommandsData != null && ret.CommandsData.Any() || Command.CliCommands == null)
                {
                    Command.CliCommands = new Dictionary<string, List<CliAttrNode>>();
                }

                // Only the first session is merged into the live command set. Any remaining
                // sessions are queued below.
                var restCommands = CliStateBase.SplitToSessions(ret.CommandsData);

                if (restCommands.Any())
                {
                    foreach (var c in restCommands.FirstOrDefault())
                    {
                        List<CliAttrNode> tmp = null;
                        if (!Command.CliCommands.TryGetValue(c.Key, out tmp) || tmp == null)
                        {
                            Command.CliCommands.Add(c.Key, c.Value?.ToList());
                        }
                        else
                        {
                            // Entries that match an existing one on both Name and Pref are
                            // skipped. For example, existing [A/p1] plus incoming [A/p1, B/p1]
                            // adds only B/p1.
                            var z = c.Value?.Where(c1 => !tmp.Any(c2 => c2.Name == c1.Name && c2.Pref == c1.Pref));
                            if (z != null && z.Any()) tmp.AddRange(z);
                        }
                    }

                    restCommands.RemoveFirst();

                    // Queued sessions are stored only the first time. If RestCommands already
                    // exists, later leftovers are not appended.
                    if (restCommands.Any() && RestCommands == null)
                    {
                        RestCommands = new LinkedList<Dictionary<string, List<CliAttrNode>>>();
                        foreach (var r in restCommands)
                        {
                            RestCommands.AddLast(r);
                        }
                    }

                    // The reply lists every key of the merged dictionary, not only the keys just
                    // received.
                    return new AdditinalCommans()
                    {
                        Commands = Command.CliCommands.Keys,
                        ToInvokeEnable = ret == null ? false : ret.ToInvokeEnable
                    };
                }
            }

            if (ret == null)
            {
                return null;
            }

            // This path is reached when Command is null or no sessions came back. It returns the
            // callback's own keys unchanged.
            return new AdditinalCommans()
            {
                Commands = ret.CommandsData?.Keys,
                ToInvokeEnable = ret.ToInvokeEnable
            };
        }

        #region Public Properties...

        public CliParams Command { get; set; }

        public ExtendedCLParams CLIParams { get; set; }

        public bool IsSmart { get; set; }

        public LinkedList<Dictionary<string, List<CliAttrNode>>> RestCommands { get; set; }

        #endregion

        #region Overriden Properties...

        public override int? MaxNumOfParallerRequests
        {
            get
            {
                int? configuredMax = DiscoveryConfiguration?.NumConcurrentCLIRequests;
                // A null or non-positive configured value fails the comparison, so the static
                // default is used. For example, a configured 0 with a setting of 5 gives 5.
                return configuredMax > 0 ? configuredMax : _maxNumOfRequests;
            }
        }

        public DateTime? _startTime { get; set; }

        public Action<CliCommandResult> ResultCleanupMethod { get; internal set; }

        #endregion

        #region Overriden Methods...

        public override bool Run()
        {
            var device = DiscoveryNode as Device;

            try
            {
                // The previous credential is kept so the start time can be reset when the current
                // credential changes between runs.
                var localCliCred = _cliParam;
                _cliParam = device.CliCredentialsData.GetCurrent();

                _log.InfoFormat("{0}: Querying CLI ({1})... <state = {2}>", device.IP, _cliParam?.CliConnectionType, DiscoveryNode.CurState.Name);

                _cliWrapper = new CliWrapper(device.IP.ToString(), 
                                             _cliParam, 
                                             _loadCommandsPerVersionMethod, 
                                             _getAdditinalCommands,
                                             cur => NotifyProgress());

                DiscoveryManager.Inst?.ProgessEvent?.Invoke(string.Format(("{0}: CLI calls..."), device.IP));

                // The start time is set on the first run and again after a credential change.
                // Retries with the same credential keep the original time.
                if (!_startTime.HasValue || localCliCred != _cliParam)
                {
                    _startTime = DateTime.Now;
                }

                // Command must be set before Run. Any exception here, including a null Command, is
                // logged and turns into a false result.
                return _cliWrapper.SendCliRequest(Command.CliCommands.Keys.ToArray(), _callback, this);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while sending CLI request <Exception = {1}>", device.IP, ex);
            }

            return false;
        }

        public override void Abort()
        {
            // Before Run has created a wrapper, this does nothing.
            if (_cliWrapper != null)
            {
                _cliWrapper.Abort();
            }
        }

        #endregion

        public override string TextForLog()
        {
            // This is null until a credential has been assigned, which Run does on each call.
            return _cliParam?.TextToDisplay;
        }
    }
}
