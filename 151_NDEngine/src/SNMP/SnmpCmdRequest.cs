/*
 * Three request types run SNMP queries against one discovery node: a single table, several tables
 * at once, or a list of OID values. Each Run reads the node's current SNMP credentials and SNMP
 * address, builds a new SnmpWrapper whose progress callback forwards to NotifyProgress, logs, and
 * starts an asynchronous query whose results go to the callback given at construction. Run returns
 * true once the query is started, not when it finishes, and false if setup throws. Abort acts
 * through the wrapper made by the latest Run, and the Command or Commands property is read by Run,
 * so it is set beforehand.
 */
using NDEngine.General;
using NDEngine.General.Managers;
using System;
using System.Collections.Generic;
using static NDEngine.SnmpWrapper;

namespace NDEngine.SNMP
{
    public class SnmpTblRequest : BaseRequest
    {
        SnmpTblCommandsParams _command;
        SnmpAsyncTblResponse _responseCallback;
        /// <summary>
        /// Filled by each Run and also read by TextForLog, so it stays null until Run is called.
        /// </summary>
        Models.SnmpCredentialModel _param = null;
        /// <summary>
        /// Stays null until Run, so the null-conditional in Abort makes an early Abort do nothing.
        /// </summary>
        SnmpWrapper wrapper = null;

        public SnmpTblCommandsParams Command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// -1 means no command
        /// </summary>
        public int CommandId { get; set; } = -1;

        public SnmpTblRequest(DiscoveryNode device, SnmpAsyncTblResponse responseCallback) : base(device)
        {
            _responseCallback = responseCallback;
        }

        public override bool Run()
        {
            try
            {
                // The as-casts with null-conditionals mean a node that is not an
                // SNMPSupportingDiscoveryNode passes null credentials and a null address to the
                // wrapper instead of failing here.
                _param = (DiscoveryNode as SNMPSupportingDiscoveryNode)?.GetCurrentSnmpCredentialModel();
                wrapper = new SnmpWrapper((DiscoveryNode as SNMPSupportingDiscoveryNode)?.IPForSnmp?.ToString(), _param,
                    () => { NotifyProgress(); });

                _log.InfoFormat("{0}: Querying SNMP table... <state = {1}>", DiscoveryNode.KeyForLog, DiscoveryNode.CurState.Name);

                // The request itself is handed to the wrapper along with the callback; results
                // arrive later through the callback, not through Run's return value.
                wrapper.GetTableAsync(_command, _responseCallback, this);
                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: <Exception = {1}>", DiscoveryNode.KeyForLog, ex);
                // Only setup failures land here; this code never invokes the response callback for
                // them.
                return false;
            }
        }

        public override void Abort()
        {
            wrapper?.Abort();
        }

        public override string TextForLog()
        {
            // Returns null before Run or when the node supplied no credential model.
            return _param?.TextToDisplay;
        }
    }


    /// <summary>
    /// Same flow as the single-table request, but takes a list of table commands and also reports
    /// progress text through the discovery manager.
    /// </summary>
    public class SnmpMultiTblRequest : BaseRequest
    {
        public List<SnmpTblCommandsParams> Commands { get; set; }
        SnmpAsyncMultiTblResponse _responseCallback;
        SnmpWrapper wrapper = null;
        Models.SnmpCredentialModel _param = null;
        public SnmpMultiTblRequest(DiscoveryNode device, SnmpAsyncMultiTblResponse responseCallback) : base(device)
        {
            _responseCallback = responseCallback;
        }

        public override bool Run()
        {
            try
            {
                _param = (DiscoveryNode as SNMPSupportingDiscoveryNode)?.GetCurrentSnmpCredentialModel();
                wrapper = new SnmpWrapper((DiscoveryNode as SNMPSupportingDiscoveryNode)?.IPForSnmp?.ToString(), _param,
                    () => { NotifyProgress(); });

                _log.InfoFormat("{0}: Querying SNMP multi tables... <state = {1}>", DiscoveryNode.KeyForLog, DiscoveryNode.CurState.Name);

                // Sent only when both the manager instance and an event handler exist.
                DiscoveryManager.Inst?.ProgessEvent?.Invoke($"{DiscoveryNode.KeyForLog}: Collecting SNMP Information...");

                wrapper.GetMultiTableAsync(Commands, _responseCallback, this);

                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: <Exception = {1}>", DiscoveryNode.KeyForLog, ex);
                return false;
            }
        }

        public override void Abort()
        {
            // The cancel message is sent even when no query was ever started.
            DiscoveryManager.Inst?.ProgessEvent?.Invoke($"{DiscoveryNode.KeyForLog}: Canceling SNMP...");
            wrapper?.Abort();
        }

        public override string TextForLog()
        {
            return _param?.TextToDisplay;
        }

    }

    public class SnmpValueRequest : BaseRequest
    {
        private SnmpAsyncValuesResponse _responseCallback;
        private SnmpValCommParams _command;
        Models.SnmpCredentialModel _param = null;
        SnmpWrapper wrapper = null;

        public SnmpValCommParams Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public SnmpValueRequest(DiscoveryNode dev, SnmpAsyncValuesResponse responseCallback) : base(dev)
        {
            _responseCallback = responseCallback;
        }

        public override bool Run()
        {
            try
            {
                _param = (DiscoveryNode as SNMPSupportingDiscoveryNode)?.GetCurrentSnmpCredentialModel();
                wrapper = new SnmpWrapper((DiscoveryNode as SNMPSupportingDiscoveryNode)?.IPForSnmp?.ToString(), _param,
                    () => { NotifyProgress(); });

                _log.InfoFormat("{0}: Querying SNMP value(s)... <state = {1}>", DiscoveryNode.KeyForLog, DiscoveryNode.CurState.Name);

                DiscoveryManager.Inst?.ProgessEvent?.Invoke($"{DiscoveryNode.KeyForLog}: Collecting SNMP Information...");

                // A null Command throws here, which the catch below turns into a logged error and
                // a false result.
                wrapper.GetValuesAsync(_command.Oids, _responseCallback, this);

                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("{0}: <Exception = {1}>", DiscoveryNode.KeyForLog, ex);
                return false;
            }
        }

        public override void Abort()
        {
            DiscoveryManager.Inst?.ProgessEvent?.Invoke($"{DiscoveryNode.KeyForLog}: Canceling SNMP...");
            wrapper?.Abort();
        }

        public override string TextForLog()
        {
            return _param?.TextToDisplay;
        }
    }

}
