/*
 * Queries SNMP agents over UDP for single values and whole tables. Versions 1 and 2 use community
 * strings; version 3 uses user-based credentials. The constructor fixes the version, credentials
 * and transport settings, and CreateAgentParameters and CreateUdpTarget then build a target for an
 * operation, running version 3 discovery before any request. GetValues sends one GetNext for a
 * list of OIDs, GetTable walks a table with GetNext one row per round trip, and GetTableUsingBulk
 * walks it with GetBulk, merging rows by instance ID. These reset the shared _asyncResult (and,
 * for tables, _dataTable), which the Async wrappers read after the call and pass to their
 * callbacks from a long-running task; Abort, called from another thread, disposes the target kept
 * in a field and sets a flag several failure paths check to report Canceled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SnmpSharpNet;
using log4net;
using System.Threading;
using System.Threading.Tasks;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Models;
using NDEngine.SNMP;

namespace NDEngine
{
    public class SnmpWrapper
    {
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Row interval for progress reporting in GetTable: whenever the walked line count is a
        /// multiple of 20 (20, 40, 60 and so on), a status message is logged and the progress
        /// events are raised.
        /// </summary>
        private static int logSteps = 20;

        /// <summary>
        /// Set only by Abort and never reset by any member, so once an instance is aborted, the
        /// failure paths that test it report Canceled from then on; volatile because Abort runs on
        /// a different thread from the worker task that reads it.
        /// </summary>
        private volatile bool isAborted = false;
        /// <summary>
        /// Invoked after each SNMP request that returns without throwing, and again at each
        /// progress step in GetTable; may be null.
        /// </summary>
        private Action notifyProgessEvent;
        /// <summary>
        /// The UdpTarget of the operation in progress, kept so Abort can dispose it from another
        /// thread; operations set it when they create a target and clear it to null at the end of
        /// their normal path.
        /// </summary>
        UdpTarget target = null;
        private SnmpVersion _snmpVer;
        private bool _useGetBulk;
        /// <summary>
        /// MaxRepetitions for GetBulk requests; set only for versions 2 and 3, so it stays 0 for
        /// version 1, where GetBulk is off.
        /// </summary>
        private int _bulkSize;
        /// <summary>
        /// Transport settings copied from the credentials and passed unchanged to each UdpTarget
        /// that is built.
        /// </summary>
        private int _port = 0;
        private int _timeout = 0;
        private int _retries = 0;
        /// <summary>
        /// Name of the DataTable column holding each row's instance ID; requested columns are named
        /// by their numbers as strings, so columns {1, 3} give a table with columns "0", "1" and
        /// "3".
        /// </summary>
        private string INSTANCE_ID_COLUMN_NAME = "0";
        /// <summary>
        /// Community string for versions 1 and 2; version 3 leaves it null and authenticates with
        /// the user fields below instead.
        /// </summary>
        private OctetString _community;
        private string _ipAddr;
        private string _userName;
        /// <summary>
        /// Version 3 security settings start at None and are overwritten only for version 3
        /// credentials, then converted to library types by TranslateAuthentication and
        /// TranslatePrivacy.
        /// </summary>
        private SnmpV3AuthType _authenticationType = SnmpV3AuthType.None;
        private string _authPassword;
        private SnmpV3EncType _privacyType = SnmpV3EncType.None;
        private string _privacyPassword;
        /// <summary>
        /// A default CancellationToken, which can never be canceled, so tasks started with it
        /// always run and stopping them depends on Abort.
        /// </summary>
        private static CancellationToken _token = new CancellationToken();

        //GetTable fields
        private string _tableOid;
        /// <summary>
        /// Columns requested by the current GetTable call; the multi-key walk replaces it with only
        /// the columns that answered their probe, so its positions line up with requestOid and with
        /// the varbinds of each request.
        /// </summary>
        private int[] _colArr;
        /// <summary>
        /// True only when GetTable was asked for single-key mode with exactly column 1;
        /// GetColumnNameAndInstanceId reads it, and GetTableUsingBulk never sets it, so a bulk walk
        /// parses OIDs with whatever value the last GetTable call on this instance left.
        /// </summary>
        private bool _singleKey = false;
        /// <summary>
        /// Result table of the last table walk, returned by the walk methods and handed to
        /// callbacks by the Async wrappers.
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// Outcome of the last operation; each synchronous operation replaces it with an Unknown
        /// result at the start and sets Result and Description as it goes.
        /// </summary>
        private AsyncResult _asyncResult;

        /// <summary>
        /// A null credential makes the constructor return before anything is stored, the IP address
        /// and progress callback included, leaving all fields at their defaults.
        /// </summary>
        public SnmpWrapper(string ip, SnmpCredentialModel cred, Action notifyProgessEvent)
        {
            if (cred == null)
            {
                return;
            }
            this._ipAddr = ip;
            this._port = cred.Port;
            this._timeout = cred.Timeout;
            this._retries = cred.Retries;
            this.notifyProgessEvent = notifyProgessEvent;
            // Version 1 forces GetBulk off, since that PDU type exists only from SNMPv2 on;
            // version 3 skips the community and reads its passwords through the credential's
            // getter methods; any other number throws ArgumentOutOfRangeException.
            switch (cred.Version)
            {
                case 1:
                    this._community = new OctetString(cred.CommunityRead);
                    this._snmpVer = SnmpVersion.Ver1;
                    this._useGetBulk = false;
                    break;
                case 2:
                    this._community = new OctetString(cred.CommunityRead);
                    this._snmpVer = SnmpVersion.Ver2;
                    this._useGetBulk = cred.UseGetBulk;
                    this._bulkSize = cred.BulkSize;
                    break;
                case 3:
                    this._snmpVer = SnmpVersion.Ver3;
                    this._userName = cred.Username;
                    this._useGetBulk = cred.UseGetBulk;
                    this._bulkSize = cred.BulkSize;
                    this._authenticationType = cred.SnmpV3AuthType;
                    this._authPassword = cred.GetAuthenticationPassword();
                    this._privacyType = cred.SnmpV3EncType;
                    this._privacyPassword = cred.GetPrivacyPassword();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void GetTableAsync(
            SnmpTblCommandsParams command,
            SnmpAsyncTblResponse responseCallback,
            BaseRequest request)
        {
            // The command's parameters are read before the task starts; the callback later
            // receives the shared _asyncResult and _dataTable that the chosen walk left behind.
            var tableOid = command.TblOid;
            var rows = command.Columns;
            var linesToGet = command.LinesToGet;
            var optionalColumnTypesDict = command.ColumnTypesDict;
            Task.Factory.StartNew(() =>
            {
                // GetBulk is used only when enabled and linesToGet is negative or above 2: with
                // bulk on, -1 or 10 go to GetTableUsingBulk, while 0, 1 or 2 go to the GetNext
                // walk; the bulk walk has no line limit and reads until the table ends.
                if (_useGetBulk && (linesToGet < 0 || linesToGet > 2))
                {
                    GetTableUsingBulk(tableOid, rows, linesToGet, optionalColumnTypesDict);
                }
                else
                {
                    GetTable(tableOid, rows, linesToGet, optionalColumnTypesDict, command.IsSingleKey);
                }
                // Failures a walk records in _asyncResult still reach the callback here; only
                // exceptions escaping the task go to the continuation below.
                responseCallback(_asyncResult, _dataTable, request);
            }, _token, TaskCreationOptions.LongRunning, TaskScheduler.Default).ContinueWith(taskResult =>
            {
                _log.ErrorFormat("Exception while trying to get table. <IP = {0}> <TableOid = {1}>, <Exception = {2}>",
                    (request.DiscoveryNode as SNMPSupportingDiscoveryNode)?.IPForSnmp,
                    tableOid,
                    taskResult.Exception);

                // The description is the full text of the task's AggregateException rather than a
                // message, and _dataTable is whatever the failed walk had filled.
                _asyncResult = new AsyncResult(AsyncResult.ResultValue.Fail, taskResult.Exception.ToString());
                responseCallback(_asyncResult, _dataTable, request);
            }, TaskContinuationOptions.NotOnRanToCompletion);
        }

        /// <summary>
        /// Fetches several tables one after another on a single long-running task and reports once
        /// with a dictionary keyed by the command objects. Unlike GetTableAsync, it uses GetBulk
        /// for every table whenever bulk is enabled, whatever linesToGet is.
        /// </summary>
        public void GetMultiTableAsync(List<SnmpTblCommandsParams> commands, SnmpAsyncMultiTblResponse responseCallback,
                                        SnmpMultiTblRequest request)
        {
            Task.Factory.StartNew(() =>
            {
                var strTblOid = string.Empty;
                var dataTables = new Dictionary<SnmpTblCommandsParams, DataTable>();
                try
                {
                    var failedTables = new List<string>();
                    foreach (var command in commands)
                    {
                        // Abort is checked only between tables; an abort during a walk surfaces
                        // through that walk's result or exception. Tables already gathered make
                        // this early result PartialResult, none make it Canceled.
                        if (isAborted)
                        {
                            var result = new AsyncResult(dataTables.Count > 0 ? AsyncResult.ResultValue.PartialResult : AsyncResult.ResultValue.Canceled, "");
                            responseCallback(result, dataTables, request);
                            return;
                        }

                        strTblOid = command.TblOid;
                        var columns = command.Columns;
                        var linesToGet = command.LinesToGet;
                        var optionalColumnTypesDict = command.ColumnTypesDict;

                        if (_useGetBulk)
                        {
                            GetTableUsingBulk(strTblOid, columns, linesToGet, optionalColumnTypesDict);
                        }
                        else
                        {
                            GetTable(strTblOid, columns, linesToGet, optionalColumnTypesDict,command.IsSingleKey);
                        }
                        // Any outcome other than Success, PartialResult or Canceled included,
                        // counts the table as failed and leaves its rows out. The same command
                        // instance twice in the list makes Dictionary.Add throw, which ends in the
                        // catch below.
                        if (_asyncResult.Result == AsyncResult.ResultValue.Success)
                        {
                            dataTables.Add(command, _dataTable);
                        }
                        else
                        {
                            failedTables.Add(strTblOid);
                        }
                    }
                    var allResult = new AsyncResult(AsyncResult.ResultValue.Unknown, "");
                    // No failures gives Success, also for an empty command list; failures with at
                    // least one table gathered give PartialResult; all failing gives Fail. With
                    // three tables where one fails, the result is PartialResult described as "Fail
                    // to retrieve tables: " followed by that table's OID.
                    allResult.Result = failedTables.Any() ? dataTables.Any() ? AsyncResult.ResultValue.PartialResult : AsyncResult.ResultValue.Fail : AsyncResult.ResultValue.Success;
                    if (failedTables.Any())
                    {
                        allResult.Description = "Fail to retrieve tables: " + string.Join(", ", failedTables);
                    }
                    responseCallback(allResult, dataTables, request);
                }
                catch (Exception ex)
                {
                    // Catches exceptions from the walks and from the callback calls inside the
                    // try, so a throwing callback is invoked a second time; strTblOid names the
                    // last table started.
                    _log.ErrorFormat("Exception while trying to get table. <IP = {0}> <TableOid = {1}>, <Exception = {2}>",
                        (request.DiscoveryNode as SNMPSupportingDiscoveryNode)?.IPForSnmp,
                        strTblOid,
                        ex);

                    // An aborted instance reports Canceled without a message, otherwise Fail with
                    // the exception message; either becomes PartialResult when some tables were
                    // already collected.
                    _asyncResult = isAborted ? new AsyncResult(dataTables.Count > 0 ? AsyncResult.ResultValue.PartialResult : AsyncResult.ResultValue.Canceled, "")
                                            : new AsyncResult(dataTables.Count > 0 ? AsyncResult.ResultValue.PartialResult : AsyncResult.ResultValue.Fail, ex.Message);
                    responseCallback(_asyncResult, dataTables, request);
                }
            }, _token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Runs GetValues on a long-running task and passes its dictionary and the shared
        /// _asyncResult to the callback, which may be null. An exception escaping GetValues or the
        /// callback is only logged, and no callback follows.
        /// </summary>
        public void GetValuesAsync(
            List<string> oids,
            SnmpAsyncValuesResponse responseCallback,
            BaseRequest request)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var result = GetValues(oids);
                    if (responseCallback != null)
                    {
                        responseCallback(_asyncResult, result, request);
                    }
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat(
                        "{0}: Exception while trying to get SNMP values. <Exception = {1}>",
                        (request.DiscoveryNode as SNMPSupportingDiscoveryNode)?.IPForSnmp,
                        ex);
                }
            }, _token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Despite its name, runs synchronously on the caller's thread; it builds AgentParameters
        /// from the community string with only the version set, with no version 3 discovery or
        /// credentials.
        /// </summary>
        public void GetValusAsync2(List<string> oids, SnmpAsyncValuesResponse responseCallback, BaseRequest request)
        {
            _asyncResult = new AsyncResult(AsyncResult.ResultValue.Unknown, "");
            Dictionary<string, object> result = null;
            AgentParameters param = new AgentParameters(_community);
            param.Version = this._snmpVer;
            IpAddress agent = new IpAddress(_ipAddr);
            // Assigned to the field as well so Abort can dispose it while a request is pending.
            UdpTarget target = this.target = new UdpTarget((System.Net.IPAddress)agent, _port, _timeout, _retries);
            try
            {
                // Create Oid array from incoming vector
                Oid[] oidsArr = new Oid[oids.Count];
                Pdu pdu = new Pdu(PduType.GetNext);

                for (int i = 0; i < oids.Count; i++)
                {
                    // Create Oid vector to borrow OidCollection object and ensure proper format
                    Oid tempOid = new Oid(oids[i]);
                    oidsArr[i] = tempOid;
                    Vb vb = new Vb(tempOid);
                    pdu.VbList.Add(vb);
                }

                SnmpPacket reply = null;
                // The event lets the thread wait for the RequestAsync callback; it is also set
                // when RequestAsync reports it did not start or when either call throws, so the
                // wait below does not block on those paths.
                var evt = new ManualResetEvent(false);
                try
                {
                    // A blocking Request is sent first; if RequestAsync then starts, its callback
                    // replaces reply with the packet it receives.
                    reply = target.Request(pdu, param);
                    notifyProgessEvent?.Invoke();

                    if (!target.RequestAsync(pdu, param, (res, pack) => { reply = pack; evt.Set(); }))
                    {
                        evt.Set();
                    }
                }
                catch (Exception ex)
                {
                    evt.Set();
                    // Processing continues after the wait, and each branch below sets Result
                    // again, replacing this value.
                    _asyncResult.Result = AsyncResult.ResultValue.Fail;
                    _asyncResult.Description = ex.Message;
                }

                evt.WaitOne();

                // Make sure we received a response
                if (reply != null)
                {
                    // Make sure we have a valid respond - no error
                    if (reply.Pdu.ErrorStatus != 0)
                    {
                        // A non-zero error status fails the call, naming the status and the index
                        // of the varbind it refers to.
                        _asyncResult.Result = AsyncResult.ResultValue.Fail;
                        _asyncResult.Description = "Error in SNMP reply. Error " + reply.Pdu.ErrorStatus.ToString() +
                                     " index " + reply.Pdu.ErrorIndex.ToString();
                    }
                    else
                    {
                        int rootsNum = 0;
                        bool fullResult = true;
                        result = new Dictionary<string, object>();
                        // Varbind i of the reply is paired with requested OID i; GetNext returns
                        // the next OID after the one asked for, so the value is kept only while it
                        // is still under that OID. Asking for 1.3.6.1.2.1.1.5 and getting
                        // 1.3.6.1.2.1.1.5.0 stores the value under the caller's string
                        // "1.3.6.1.2.1.1.5"; a reply from another subtree is skipped and marks the
                        // result partial.
                        for (int i = 0; i < reply.Pdu.VbCount; i++)
                        {
                            Vb vb = reply.Pdu.VbList[i];
                            Oid root = oidsArr[i];
                            if (root.IsRootOf(vb.Oid))
                            {
                                rootsNum++;
                                result.Add(oids[i], vb.Value);
                            }
                            else
                            {
                                fullResult = false;
                                _asyncResult.Result = AsyncResult.ResultValue.PartialResult;
                                _asyncResult.Description = "Partial Result...";
                            }
                        }

                        // Success only when every varbind matched; an empty reply list also counts
                        // as Success with an empty dictionary.
                        if (fullResult)
                        {
                            _asyncResult.Result = AsyncResult.ResultValue.Success;
                        }
                    }
                }
                else
                {
                    _asyncResult.Result = AsyncResult.ResultValue.Fail;
                    _asyncResult.Description = "No response received from SNMP agent.";
                }
                target.Close();
            }
            finally
            {
                target?.Dispose();
            }
            this.target = null;
            if (responseCallback != null)
            {
                responseCallback(_asyncResult, result, request);
            }
        }

        /// <summary>
        /// Fetches the value following each given OID with one GetNext request and returns them
        /// keyed by the caller's OID strings, or null when the target cannot be built, the request
        /// throws or the reply is invalid. The outcome, including PartialResult when some OIDs had
        /// nothing under them, goes to _asyncResult rather than the return value.
        /// </summary>
        protected Dictionary<string, object> GetValues(List<string> oids)
        {
            _asyncResult = new AsyncResult(AsyncResult.ResultValue.Unknown, "");
            Dictionary<string, object> result = null;
            try
            {
                var agentParams = CreateAgentParameters();
                // The target goes into the field too, so Abort can dispose it mid-request; the
                // using block disposes it on every exit, the early returns included.
                using (var tgt = this.target = CreateUdpTarget(agentParams))
                {
                    // CreateUdpTarget returns null when the target cannot be built or version 3
                    // discovery fails.
                    if (tgt == null)
                    {
                        _asyncResult.Result = AsyncResult.ResultValue.Fail;
                        _asyncResult.Description = "Failed to initialize SNMP request.";
                        return null;
                    }

                    // Create Oid array from incoming vector
                    Oid[] oidsArr = new Oid[oids.Count];
                    Pdu pdu = new Pdu(PduType.GetNext);

                    for (int i = 0; i < oids.Count; i++)
                    {
                        // Create Oid vector to borrow OidCollection object and ensure proper format
                        Oid tempOid = new Oid(oids[i]);
                        oidsArr[i] = tempOid;
                        Vb vb = new Vb(tempOid);
                        pdu.VbList.Add(vb);
                    }

                    SnmpPacket reply = null;
                    try
                    {
                        reply = tgt.Request(pdu, agentParams);
                        notifyProgessEvent?.Invoke();
                    }
                    catch (Exception ex)
                    {
                        // Abort disposes the same target, so an exception while isAborted is set
                        // is reported as Canceled rather than Fail.
                        if (isAborted)
                        {
                            _asyncResult.Result = AsyncResult.ResultValue.Canceled;
                        }
                        else
                        {
                            _asyncResult.Result = AsyncResult.ResultValue.Fail;
                            _asyncResult.Description = ex.Message;
                        }
                        return null;
                    }

                    string errorStr;
                    // EOF checking is on here: a reply whose varbinds are all EndOfMibView is
                    // rejected, so asking only for OIDs past the end of the agent's MIB yields
                    // null and Fail with "Unexpected SNMP Reply".
                    if (IsValidResponse(reply, true, out errorStr))
                    {
                        bool fullResult = true;
                        result = new Dictionary<string, object>();
                        // Same pairing as in GetValusAsync2: a value is kept only when the
                        // returned OID is still under the requested one, and duplicate strings in
                        // oids make Dictionary.Add throw into the outer catch.
                        for (int i = 0; i < reply.Pdu.VbCount; i++)
                        {
                            Vb vb = reply.Pdu.VbList[i];
                            Oid root = oidsArr[i];
                            if (root.IsRootOf(vb.Oid))
                            {
                                result.Add(oids[i], vb.Value);
                            }
                            else
                            {
                                fullResult = false;
                                _asyncResult.Result = AsyncResult.ResultValue.PartialResult;
                                _asyncResult.Description = "Partial Result...";
                            }
                        }
                        if (fullResult)
                        {
                            _asyncResult.Result = AsyncResult.ResultValue.Success;
                        }
                    }
                    else
                    {
                        if (isAborted)
                        {
                            _asyncResult.Result = AsyncResult.ResultValue.Canceled;
                        }
                        else
                        {
                            _asyncResult.Result = AsyncResult.ResultValue.Fail;
                            _asyncResult.Description = errorStr;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Fail without a description; result is returned as it stood, so it may be null or
                // a partly filled dictionary.
                _log.ErrorFormat("{0}: <Exception = {1}>", _ipAddr, ex);
                _asyncResult.Result = AsyncResult.ResultValue.Fail;
            }

            // Outside the using block this names the field, cleared so Abort does not dispose a
            // finished target.
            target = null;
            return result;
        }

        /// <summary>
        /// Builds a UdpTarget from the stored address, port, timeout and retries. For version 3 it
        /// first runs engine discovery with the secure parameters and only then sets user,
        /// authentication and privacy on that same object, which later requests reuse. Returns null
        /// on discovery failure or any exception, which callers report as a failed initialization.
        /// </summary>
        private UdpTarget CreateUdpTarget(IAgentParameters agentParams)
        {
            UdpTarget target = null;
            try
            {
                target = new UdpTarget((System.Net.IPAddress)new IpAddress(_ipAddr), _port, _timeout, _retries);
                if (_snmpVer == SnmpVersion.Ver3)
                {
                    // The cast holds because CreateAgentParameters returns SecureAgentParameters
                    // exactly for version 3.
                    SecureAgentParameters param = (SecureAgentParameters)agentParams;
                    if (!target.Discovery(param))
                    {
                        _log.ErrorFormat("{0}: SNMP V3 Discovery failed. Unable to continue...", _ipAddr);
                        return null;
                    }
                    AuthenticationDigests authenticationType = TranslateAuthentication(_authenticationType);
                    PrivacyProtocols privacyType = TranslatePrivacy(_privacyType);
                    param.authPriv(_userName, authenticationType, _authPassword, privacyType, _privacyPassword);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: Exception while creating UdpTarget. <Exception = {1}>", _ipAddr, ex);
                target = null;
            }
            return target;
        }

        private bool IsValidResponse(SnmpPacket result, bool checkEOF, out string errorStr)
        {
            // Checks a reply in a fixed order and stops at the first problem: no packet, a Report
            // PDU, a non-zero error status, then, when checkEOF is set, a non-empty varbind list
            // made entirely of EndOfMibView. errorStr holds the message for that first problem and
            // stays empty when the reply is valid.
            bool isValidResponse = false;
            errorStr = string.Empty;
            if (result == null)
            {
                errorStr = "No response received from SNMP agent.";
            }
            else if (result.Pdu.Type == PduType.Report)
            {
                // Version 3 agents signal errors with Report PDUs; for a version 3 packet
                // SNMPV3ReportError supplies the message, otherwise this generic text is used.
                string message = "Report packet received";
                SnmpV3Packet v3Pakcet = result as SnmpV3Packet;
                if (v3Pakcet != null)
                {
                    message = SNMPV3ReportError.TranslateError(v3Pakcet);
                }
                errorStr = $"Error in SNMP reply - '{message}'";
            }
            else if (result.Pdu.ErrorStatus != 0)
            {
                _log.ErrorFormat("{0}: Error in SNMP reply. Error {1} index {2}", _ipAddr, result.Pdu.ErrorStatus, result.Pdu.ErrorIndex);
                errorStr = "Error in SNMP reply.";
            }
            else if (checkEOF && result.Pdu.VbList.Count > 0 && result.Pdu.VbList.All(c => c != null && c.Value is EndOfMibView))
            {
                // Table walks pass checkEOF false and detect the end of the table themselves; a
                // single EndOfMibView among other values does not trip this check.
                _log.Error($"all responces of {_ipAddr} have EndOfMibView type");
                errorStr = "Unexpected SNMP Reply";
            }
            else
            {
                isValidResponse = true;
            }

            return isValidResponse;
        }

        private IAgentParameters CreateAgentParameters()
        {
            // Versions 1 and 2 share community-based parameters that differ only in version;
            // version 3 returns empty secure parameters that CreateUdpTarget fills after
            // discovery.
            switch (_snmpVer)
            {
                case SnmpVersion.Ver1:
                    {
                        return new AgentParameters(_community) { Version = _snmpVer };
                    }
                case SnmpVersion.Ver2:
                    {
                        return new AgentParameters(_community) { Version = _snmpVer };
                    }
                case SnmpVersion.Ver3:
                    {
                        return new SecureAgentParameters();
                    }
                default:
                    throw new ArgumentOutOfRangeException("Bad SNMP version");
            }
        }

        private SnmpSharpNet.AuthenticationDigests TranslateAuthentication(SnmpV3AuthType authenticationType)
        {
            // Maps the stored authentication type to the library enum, SHA becoming SHA1; an
            // unlisted value is logged and treated as no authentication.
            switch (authenticationType)
            {
                case SnmpV3AuthType.None:
                    return SnmpSharpNet.AuthenticationDigests.None;
                case SnmpV3AuthType.MD5:
                    return SnmpSharpNet.AuthenticationDigests.MD5;
                case SnmpV3AuthType.SHA:
                    return SnmpSharpNet.AuthenticationDigests.SHA1;
            }

            _log.ErrorFormat("Failed to parse AuthenticationType - returning none. <AuthenticationType = {0}>", authenticationType);
            return SnmpSharpNet.AuthenticationDigests.None;
        }

        private SnmpSharpNet.PrivacyProtocols TranslatePrivacy(SnmpV3EncType privacyType)
        {
            // Maps the stored privacy type to the library enum one to one; an unlisted value is
            // logged and treated as no privacy.
            switch (privacyType)
            {
                case SnmpV3EncType.None:
                    return SnmpSharpNet.PrivacyProtocols.None;
                case SnmpV3EncType.DES:
                    return SnmpSharpNet.PrivacyProtocols.DES;
                case SnmpV3EncType.AES128:
                    return SnmpSharpNet.PrivacyProtocols.AES128;
                case SnmpV3EncType.AES192:
                    return SnmpSharpNet.PrivacyProtocols.AES192;
                case SnmpV3EncType.AES256:
                    return SnmpSharpNet.PrivacyProtocols.AES256;
                case SnmpV3EncType.TripleDES:
                    return SnmpSharpNet.PrivacyProtocols.TripleDES;

            }

            _log.ErrorFormat("Failed to parse PrivacyType - returning none. <PrivacyType = {0}>", privacyType);
            return SnmpSharpNet.PrivacyProtocols.None;
        }

        public DataTable GetTable(
            string tableOid,
            int[] columnsToGet,
            int linesToGet,
            Dictionary<int, SnmpValueType> optionalColumnTypesDict,
            bool singleKey)
        {
            // Walks a table with GetNext and returns a DataTable with one row per walk step, row n
            // holding the n-th instance found in each column. Multi-key mode first probes each
            // column alone to learn which have data, then requests those together; single-key mode
            // starts the combined request at once. Only linesToGet -1 means no limit: any other
            // value stops the walk once the table has that many rows, so 0 or a negative other
            // than -1 stops before the first combined request.
            _asyncResult = new AsyncResult(AsyncResult.ResultValue.Unknown, "");
            _tableOid = tableOid;
            _colArr = columnsToGet;
            // Example: singleKey true with columns {1} enables single-key mode; singleKey true
            // with {1, 2} or {3} falls back to the multi-key walk.
            _singleKey = singleKey && columnsToGet.Count() == 1 && columnsToGet[0] == 1;// for single key optimization

            try
            {
                IAgentParameters param = CreateAgentParameters();
                _dataTable = CreateDataTable(columnsToGet);

                // Stored in the field too for Abort; the finally block below disposes this local.
                UdpTarget target = this.target = CreateUdpTarget(param);
                try
                {
                    // The early return hands back the empty table with its columns already
                    // created.
                    if (target == null)
                    {
                        _asyncResult.Result = AsyncResult.ResultValue.Fail;
                        _asyncResult.Description = "Failed to initialize SNMP request.";
                        return _dataTable;
                    }

                    Oid[] requestOid = null;
                    Oid discoveryOid = new Oid(_tableOid);
                    Pdu requestPacket = new Pdu(PduType.GetNext);

                    int line = 0;
                    bool stop = false;

                    if (_singleKey)
                    {
                        // single key is optimization that enables getting data without sending a lot of setNext requests from first request.
                        // the Vb list must include all GetNext oid requests, and not only root oid.
                        requestOid = new Oid[_colArr.Length];
                        // Each start OID is the table OID followed by the column number, so table
                        // T with column 1 starts at T.1.
                        for (int n = 0; n < _colArr.Length; n++)
                        {
                            var column = _colArr[n];
                            Oid requestStartOid = new Oid(_tableOid);
                            requestStartOid.Add(column);
                            requestOid[n] = requestStartOid;
                            Vb vbNext = new Vb(requestStartOid);
                            requestPacket.VbList.Add(vbNext);
                        }
                    }
                    else
                    {
                        /*
                         * In case of multiple keys, we need to find out who responded to a particular column.
                         * check if any non-null values exist for the defined "root" oids, i.e. the columns we are scanning.
                         * add all columns that have a not-null response to requestOid.
                         * in case no value exists for any of the columns, we exit the iteration.
                         * */

                        List<Oid> requestOidToQualifiedColumns = new List<Oid>();
                        List<int> newColArr = new List<int>();
                        for (int i = 0; i < _colArr.Length; i++)
                        {
                            var column = _colArr[i];
                            Oid requestStartOid = new Oid(_tableOid);
                            requestStartOid.Add(column);
                            Vb vbNext = new Vb(requestStartOid);
                            Pdu requestPacktet = new Pdu(PduType.GetNext);
                            requestPacktet.VbList.Add(vbNext);

                            // Each probe is its own single-varbind GetNext, so a column without
                            // data is dropped instead of leaving a gap in the combined request.
                            SnmpPacket result = target.Request(requestPacktet, param);
                            notifyProgessEvent?.Invoke();
                            string errorStr;
                            // A probe counts only when the reply is valid and its value is under
                            // the probed column and not EndOfMibView; the check below also
                            // requires it to be under the table.
                            if (IsValidResponse(result, false, out errorStr) && AnyResponse(result, new[] { requestStartOid }))
                            {
                                var vb = result.Pdu.VbList?.FirstOrDefault();
                                //do not handle set-response, not relevant in this case
                                if (discoveryOid.IsRootOf(vb.Oid) && requestStartOid.IsRootOf(vb.Oid))
                                {
                                    // Row 0 is created by the first column that answers and takes
                                    // its instance ID from that column's OID; later columns only
                                    // fill their cells.
                                    if (_dataTable.Rows.Count <= line)
                                    {
                                        AddNewRowWithInstanceID(vb.Oid.ToString(), line);
                                    }

                                    _dataTable.Rows[line][_colArr[i].ToString()] = GetOidStrValue(vb, _colArr[i], optionalColumnTypesDict);
                                    //add the oid that came with response, if any.
                                    var v = new Vb(vb.Oid);
                                    // The column's start OID becomes its root for later checks,
                                    // while the returned OID goes into the combined request so the
                                    // next GetNext continues after the value just stored.
                                    requestOidToQualifiedColumns.Add(requestStartOid);
                                    requestPacket.VbList.Add(v);
                                    newColArr.Add(_colArr[i]);
                                }
                            }
                        }

                        // No column answered, so the table is empty: Success with only the column
                        // headers, and the main loop never runs.
                        if (!requestPacket.VbList.Any())
                        {
                            _asyncResult.Result = AsyncResult.ResultValue.Success;
                            stop = true;
                        }

                        requestOid = requestOidToQualifiedColumns.ToArray();
                        // Columns dropped here keep their DataTable columns but stay empty; line
                        // becomes 1 because the probes already filled row 0.
                        _colArr = newColArr.ToArray();
                        line++;
                    }

                    while (!stop)
                    {
                        SnmpPacket response = null;
                        try
                        {
                            // Example with linesToGet 5: once five rows exist the walk ends with
                            // Success without another request.
                            if (linesToGet == -1 || _dataTable.Rows.Count < linesToGet)
                            {
                                response = target.Request(requestPacket, param);
                                notifyProgessEvent?.Invoke();
                            }
                            else
                            {
                                _asyncResult.Result = AsyncResult.ResultValue.Success;
                                break;
                            }
                        }
                        catch (SnmpException ex)
                        {
                            // When isAborted is set, rows already read are discarded and the
                            // result is Canceled.
                            if (isAborted)
                            {
                                _asyncResult.Result = AsyncResult.ResultValue.Canceled;
                                if (_dataTable?.Rows != null)
                                {
                                    _dataTable.Rows.Clear();
                                }
                                this.target = null;
                                break;
                            }

                            // SNMP agent may not support getting tables or other general failure
                            _log.InfoFormat("{0}: Exception while getting SNMP table. <TableOid = {1}> <IsPartialResult = {2}> <Exception = {3}>", _ipAddr, _tableOid, line > 0, ex);
                            // Other SNMP exceptions end the walk with Fail but keep the rows read
                            // so far; exceptions of other types go to the outer catch.
                            _asyncResult.Result = AsyncResult.ResultValue.Fail;
                            _asyncResult.Description = ex.Message;
                            break;
                        }

                        string errorStr;
                        if (IsValidResponse(response, false, out errorStr))
                        {
                            // Each reply's OIDs become the next request, so all columns advance by
                            // one instance per round trip.
                            requestPacket = new Pdu(PduType.GetNext);
                            // True when at least one column still returns a value under its own
                            // root; when none does, the first varbind falls into the else branch
                            // below and the walk stops.
                            var isAnyResponse = AnyResponse(response, requestOid);
                            //response.Pdu may be less than columns we ask for due to optimization: "handling of faster device"
                            for (int i = 0; i < response.Pdu.VbCount; i++)
                            {
                                var vb = response.Pdu.VbList[i];
                                //do not handle set-response, not relevant in this case
                                if (discoveryOid.IsRootOf(vb.Oid) && (_singleKey || isAnyResponse))
                                {
                                    // In multi-key mode a column whose reply has moved past its
                                    // own root gets no value in this row, but its returned OID is
                                    // still sent next, keeping varbind i paired with requestOid[i]
                                    // and _colArr[i]. Single-key mode stores every varbind under
                                    // the table without a column check.
                                    if (_singleKey || requestOid[i].IsRootOf(vb.Oid))
                                    {
                                        // The row for this step is created by the first stored
                                        // value, and its instance ID comes from that value's OID.
                                        if (_dataTable.Rows.Count <= line)
                                        {
                                            AddNewRowWithInstanceID(vb.Oid.ToString(), line);
                                        }

                                        _dataTable.Rows[line][_colArr[i].ToString()] = GetOidStrValue(vb, _colArr[i], optionalColumnTypesDict);
                                    }
                                    //add the oid that came with response, if any.
                                    var v = new Vb(vb.Oid);
                                    requestPacket.VbList.Add(v);
                                }
                                else
                                {
                                    // A varbind outside the table, or a reply where no column
                                    // answered, ends the walk with Success; values stored earlier
                                    // in this reply stay.
                                    _asyncResult.Result = AsyncResult.ResultValue.Success;
                                    stop = true;
                                    break; // break out of the "for" loop
                                }
                            }

                            // line advances once per reply even when no value was stored in it.
                            line++;
                            if (line % logSteps == 0)
                            {
                                var statusMessage = $"{line} rows of {tableOid} table were scanned...";
                                _log.Info(statusMessage);
                                // The status message also goes to the global discovery progress
                                // event when a DiscoveryManager instance exists.
                                DiscoveryManager.Inst?.ProgessEvent?.Invoke(statusMessage);
                                notifyProgessEvent?.Invoke();
                            }
                        }
                        else
                        {
                            // An invalid reply (no packet, a Report or an error status) ends the
                            // walk with Fail, keeping the rows read so far.
                            stop = true;
                            _asyncResult.Result = AsyncResult.ResultValue.Fail;
                            _asyncResult.Description = errorStr;
                        }
                    }
                }
                finally
                {
                    target?.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Reached by non-SNMP exceptions anywhere in the walk, such as parsing or
                // DataTable errors; the same Canceled-or-Fail split applies as for request
                // failures.
                _log.ErrorFormat("{0}: <Exception = {1}>", _ipAddr, ex);
                if (isAborted)
                {
                    _asyncResult.Result = AsyncResult.ResultValue.Canceled;
                    if (_dataTable?.Rows != null)
                    {
                        _dataTable.Rows.Clear();
                    }
                }
                else
                {
                    _asyncResult.Result = AsyncResult.ResultValue.Fail;
                    _asyncResult.Description = ex.Message;
                }
            }

            // Outside the try block the local target is out of scope, so this clears the field for
            // Abort; the early return for a null target skips it with the field already null.
            target = null;
            return _dataTable;
        }

        public void Abort()
        {
            // Marks the instance aborted and disposes whatever target is in use, swallowing any
            // exception from Dispose. With no operation running the field is null and only the
            // flag changes, which still affects later calls on this instance.
            isAborted = true;
            try
            {
                target?.Dispose();
            }
            catch (Exception)
            {
                //nothing for now
            }
        }

        /// <summary>
        /// Only uses GetBulk request for scanning tables with maxRepetitions (bulkSize) maximum.
        /// Notice that this method doesn't support instance ID column 
        /// (first column as the code can't verify what is the instance-id column in this case).
        /// </summary>
        /// <param name="tableOid"></param>
        /// <param name="columnsToGet"></param>
        /// <param name="linesToGet"></param>
        /// <param name="optionalColumnTypesDict"></param>
        /// <returns></returns>
        public DataTable GetTableUsingBulk(
            string tableOid,
            int[] columnsToGet,
            int linesToGet,
            Dictionary<int, SnmpValueType> optionalColumnTypesDict)
        {
            // Unlike GetTable, this walk has no line limit and does not check isAborted; values
            // are matched to rows by instance ID, so one instance's values land in one row
            // whatever order the replies bring them in.
            _asyncResult = new AsyncResult(AsyncResult.ResultValue.Unknown, "");
            _tableOid = tableOid;
            // The primary key on column "0" is what lets GetDataRowByInstanceId look rows up with
            // Rows.Find.
            _dataTable = CreateDataTable(columnsToGet, true);
            IAgentParameters param = CreateAgentParameters();

            UdpTarget target = this.target = CreateUdpTarget(param);
            try
            {
                if (target == null)
                {
                    _asyncResult.Result = AsyncResult.ResultValue.Fail;
                    _asyncResult.Description = "Failed to initialize SNMP request";
                    return _dataTable;
                }
                Oid discoveryOid = new Oid(tableOid);
                // GetBulk with no non-repeaters and MaxRepetitions set to _bulkSize returns up to
                // that many successors of the single OID per request, starting at the table OID
                // itself.
                Pdu requestPacket = new Pdu(PduType.GetBulk);
                requestPacket.VbList.Add(discoveryOid);
                requestPacket.NonRepeaters = 0;
                requestPacket.MaxRepetitions = this._bulkSize;
                bool stop = false;
                // Agents return a table column by column in ascending OID order, so once the walk
                // passes the largest requested column the rest is not needed.
                var maxCol = columnsToGet.Max();
                while (!stop)
                {
                    SnmpPacket reply = null;
                    try
                    {
                        reply = target.Request(requestPacket, param);
                        notifyProgessEvent?.Invoke();
                    }
                    catch (Exception ex)
                    {
                        // Any request exception ends the walk with Fail; rows already read stay in
                        // the table.
                        _log.InfoFormat("{0}: Exception while getting SNMP table. <TableOid = {1}> <IsPartialResult = {2}> <Exception = {3}>", _ipAddr, _tableOid, _dataTable.Rows.Count > 0, ex);
                        _asyncResult.Result = AsyncResult.ResultValue.Fail;
                        _asyncResult.Description = ex.Message;
                        break;
                    }

                    string errorStr;
                    if (IsValidResponse(reply, false, out errorStr))
                    {
                        int column = -1;
                        Oid lastOid = null;
                        foreach (Vb vb in reply.Pdu.VbList)
                        {
                            // Running into EndOfMibView stops the walk, and the table is then
                            // complete, so the result is Success.
                            if (vb.Value is EndOfMibView)
                            {
                                _asyncResult.Result = AsyncResult.ResultValue.Success;
                                _asyncResult.Description = "End of MIB reached";
                                stop = true;
                                break;
                            }

                            lastOid = vb.Oid;
                            //do not handle set-response, not relevant in this case
                            if (discoveryOid.IsRootOf(lastOid) && column <= maxCol)
                            {
                                string instanceId, colName;
                                GetColumnNameAndInstanceId(vb.Oid.ToString(), out colName, out instanceId);
                                // A column name that does not parse sets column to 0 and is
                                // skipped; parsed columns that were not requested are skipped too.
                                if (int.TryParse(colName, out column) && columnsToGet.Contains(column))
                                {
                                    // The vb.Oid is ensured to start with (match) tableOid.
                                    // vb.Oid string is of this pattern:
                                    // tableOid.n.m, where n is the index of the column (the parsed column number),
                                    // and m is the "row ID" (or the value of instance ID column) 
                                    var dataRow = GetDataRowByInstanceId(instanceId);
                                    dataRow[colName] = GetOidStrValue(vb, column, optionalColumnTypesDict);
                                }
                            }
                            else
                            {
                                _asyncResult.Result = AsyncResult.ResultValue.Success;
                                stop = true;
                                break; // break out of the "for" loop
                            }
                        }

                        // If we reached here, all the values of the response are not end-of-mib and starts with tableOid
                        if (!stop)
                        {
                            // The next GetBulk resumes from the last OID of this reply, replacing
                            // the request's single varbind.
                            requestPacket.VbList.Clear();
                            requestPacket.VbList.Add(lastOid);
                        }
                    }
                    else
                    {
                        // An invalid reply ends the walk with Fail, keeping the rows read so far.
                        stop = true;
                        _asyncResult.Result = AsyncResult.ResultValue.Fail;
                        _asyncResult.Description = errorStr;
                    }
                }
            }
            finally
            {
                target?.Dispose();
            }
            // Reached only when nothing escaped the try block; the early return for a null target
            // leaves the field null already.
            this.target = null;
            return _dataTable;
        }

        private void GetColumnNameAndInstanceId(string vbOidStr, out string columnName, out string instanceId)
        {
            var revision = vbOidStr.Substring(this._tableOid.Length + 1);

            if (_singleKey)
            {
                instanceId = revision;
                columnName = "1";
                return;
            }

            var split = revision.Split(new[] { '.' }, 2);
            columnName = split[0];
            instanceId = split[1];
        }

        private DataRow GetDataRowByInstanceId(string instanceId)
        {
            // Returns the row with this instance ID, appending a new one with only the ID set when
            // none exists; Rows.Find needs the primary key, which only the bulk walk sets.
            var dataRow = _dataTable.Rows.Find(instanceId);

            if (dataRow == null)
            {
                dataRow = _dataTable.NewRow();
                dataRow[INSTANCE_ID_COLUMN_NAME] = instanceId;

                _dataTable.Rows.Add(dataRow);
            }

            return dataRow;
        }

        private DataTable CreateDataTable(int[] columnsToGet, bool setInstanceIdAsPrimaryKey = false)
        {
            // Builds an empty table with the string instance-ID column first and one string column
            // per requested number, so every value is stored as text. Duplicate column numbers
            // make Columns.Add throw DuplicateNameException.
            DataTable dataTable = new DataTable("SnmpTable");

            DataColumn instanceIdColumn = new DataColumn(INSTANCE_ID_COLUMN_NAME, typeof(string));
            dataTable.Columns.Add(instanceIdColumn);
            if (setInstanceIdAsPrimaryKey)
            {
                dataTable.PrimaryKey = new DataColumn[] { instanceIdColumn };
            }

            foreach (var columToGet in columnsToGet)
            {
                dataTable.Columns.Add(columToGet.ToString(), typeof(string));
            }

            return dataTable;
        }

        private void AddNewRowWithInstanceID(string vbOid, int rowNum)
        {
            // Appends a row, then writes the instance ID parsed from vbOid into row rowNum; that
            // row is the one just added only when rowNum equals the previous row count, which
            // holds while line and Rows.Count move together.
            DataRow row = _dataTable.NewRow();
            _dataTable.Rows.Add(row);
            string instanceId;
            string columnToGet;
            GetColumnNameAndInstanceId(vbOid, out columnToGet, out instanceId);
            _dataTable.Rows[rowNum][INSTANCE_ID_COLUMN_NAME] = instanceId;
        }

        private string GetOidStrValue(Vb vb, int column, Dictionary<int, SnmpValueType> optionalColumnTypesDict)
        {
            try
            {
                // Uses ToString, or a hex string when the optional type map marks the column as
                // Hex and the value is an OctetString; a Hex column holding another type keeps its
                // ToString text and is logged. Any exception is logged and yields an empty string,
                // so a bad value does not stop a walk.
                string oidStrVal = vb.Value.ToString();
                SnmpValueType expType;
                if (optionalColumnTypesDict != null &&
                    optionalColumnTypesDict.TryGetValue(column, out expType) &&
                    expType == SnmpValueType.Hex)
                {
                    var oidVal = vb.Value as OctetString;
                    if (oidVal != null)
                    {
                        oidStrVal = oidVal.ToHexString();
                    }
                    else
                    {
                        _log.ErrorFormat("Failed to cast value as OctetString. <IP = {0}> <Oid = {1}> <OidVal = {2}> <Column = {3}>",
                            _ipAddr,
                            vb.Oid,
                            vb.Value,
                            column);
                    }
                }
                return oidStrVal;
            }

            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to get oid str. <IP = {0}> <Oid = {1}> <OidVal = {2}> <Column = {3}> <Exception = {4}>", _ipAddr, vb.Oid, vb.Value, column, ex);
                return "";
            }
        }

        private static bool AnyResponse(SnmpPacket result, Oid[] queyrOids)
        {
            // True when at least one varbind i is still under queyrOids[i] and is not
            // EndOfMibView, meaning at least one column still has data; an empty reply gives
            // false.
            bool isAny = false;
            for (int i = 0; i < result.Pdu.VbCount; i++)
            {
                if (queyrOids[i].IsRootOf(result.Pdu.VbList[i].Oid) && !(result.Pdu.VbList[i].Value is EndOfMibView))
                {
                    isAny = true;
                    break;
                }
            }

            return isAny;
        }
    }
}
