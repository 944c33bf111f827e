/*
 * Fetches the configured custom SNMP tables for a device in one multi-table request.
 * GetFilteredCommands supplies the helper's commands that define columns. GenerateCommands turns
 * each command into table parameters built from its positive column indexes. The response lambda
 * captures that command-to-parameters dictionary, so TblResponse can pass both the commands and
 * the returned tables to the node. After an earlier partial result, only tables whose attributes
 * are not yet stored are requested again.
 */
using CSAWrapper.Cli;
using NDEngine.CLI;
using NDEngine.General.Managers;
using NDEngine.SNMP;
using NDEngine.Utils;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace NDEngine.General.States
{
    public class SNMPCustomState : State
    {
        public override string DisplayText => "Getting Custom SNMP Tables...";

        public override string Name => "Custom SNMP";

        public override void DoState(Device device)
        {
            IEnumerable<SNMPCommand> commands = GetFilteredCommands(device);
            Dictionary<SNMPCommand, SnmpTblCommandsParams> originalCommands = GenerateCommands(commands);
            // This request is used only to report completion when there is nothing to fetch or the
            // state already succeeded. The request that is actually enqueued is built later.
            SnmpMultiTblRequest request = new SnmpMultiTblRequest(device, (c1, c2, c3) => TblResponse(originalCommands, c1, c2, c3));
            if (commands == null || commands.Any() == false)
            {
                _log.InfoFormat("{0}: Custom SNMP Tables state completion...", device.IP);
                DiscoveryManager.Inst.OnRequestCompleted(request, null, true);
                return;
            }

            request.Commands = originalCommands.Values.ToList();
            if (device.IsStateCompletedSuccessfully(this))
            {
                _log.InfoFormat("{0}: Custom SNMP Tables state completion...", device.IP);
                DiscoveryManager.Inst.OnRequestCompleted(request, null, true);
                return;
            }

            // Narrowing happens only when the last run ended with PartialResult. Any other earlier
            // outcome requests the full set again.
            if (device.IsStateCompletedWithStatus(this, AsyncResult.ResultValue.PartialResult))
            {
                try
                {
                    // Commands whose attribute names are already stored for this device are
                    // dropped. For example, commands for A, B and C with A stored leave B and C.
                    // If the lookup throws, the error is logged and the full set is requested.
                    List<string> names = commands.Select(x => SNMPCustomStateHelper.GetAttrName(x)).ToList();
                    List<string> doesExist = Discovery.DbDal.GetExistingAttributes(device.Id, names);
                    originalCommands = GenerateCommands(commands.Where(x => doesExist.Contains(SNMPCustomStateHelper.GetAttrName(x)) == false));
                    request.Commands = originalCommands.Values.ToList();

                    _log.DebugFormat("{0}: Partial results were found, retrieving missing data (tables: {1})", device.IP, string.Join(", ", request.Commands.Select(x => x.TblOid)));
                }
                catch (Exception ex)
                {
                    _log.Error(ex);
                }
            }

            // The request is rebuilt from the final command dictionary before it is enqueued. It
            // is enqueued even if narrowing removed every table.
            request = new SnmpMultiTblRequest(device, (c1, c2, c3) => TblResponse(originalCommands, c1, c2, c3));
            request.Commands = originalCommands.Values.ToList();
            
            DiscoveryManager.RequestQueue.Enqueue(request);
        }

        private static Dictionary<SNMPCommand, SnmpTblCommandsParams> GenerateCommands(IEnumerable<SNMPCommand> commands)
        {
            // Column indexes of zero or below are left out, so columns indexed 0, 2 and 5 give the
            // request [2, 5]. ToDictionary throws if the same command object appears twice.
            return commands.ToDictionary(cur => cur, cur => new SnmpTblCommandsParams(cur.OID, cur.Columns?.Where(cur1 => cur1.Index > 0)?.Select(cur1 => cur1.Index)?.ToArray(), null)
            {
                IsSingleKey = cur.IsSingleKey
            });
        }

        public static void TblResponse(Dictionary<SNMPCommand, SnmpTblCommandsParams> commandsDictionary, AsyncResult asyncResult, Dictionary<SnmpTblCommandsParams, DataTable> result, BaseRequest request)
        {
            try
            {
                // The completion state is recorded first, whatever the outcome.
                request.DiscoveryNode.SetCompletionState(asyncResult.Result);

                // Only nodes that are SNMPSupportingDiscoveryNode receive the tables. Other node
                // types get nothing, and no error is raised.
                if (asyncResult.Result == AsyncResult.ResultValue.Success || asyncResult.Result == AsyncResult.ResultValue.PartialResult)
                {
                    _log.InfoFormat("{0}: CSA SNMP ResultValue = {1}. <rows = {1}> <table count = {2}> <tables: {3}>", request.DiscoveryNode.KeyForLog,
                                   asyncResult.Result, result.Count, string.Join(", ", result.Keys.Select(cur => cur.TblOid).ToArray()));
                    (request.DiscoveryNode as SNMPSupportingDiscoveryNode)?.HandleSNMPResults(commandsDictionary, result);
                }
                else
                {
                    request.DiscoveryNode?.HandleFailedSNMPResult(asyncResult);
                    _log.ErrorFormat("{0}: CSA SNMP response Failed. <Result = {1}> <Description = {2}>", request.DiscoveryNode.KeyForLog,
                         asyncResult.Result, asyncResult.Description);
                }
            }
            catch (Exception ex1)
            {
                _log.ErrorFormat("{0}: Exception while trying to save CSA SNMP table. <Exception = {1}>", request.DiscoveryNode.KeyForLog, ex1);
            }
            // This runs after success, failure or an exception, so the request is always marked
            // complete.
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult);
        }

        public static DataTable Convert(SNMPCommand command, DataTable result)
        {
            DataTable returnTable = new DataTable();
            foreach (DataColumn column in result.Columns)
            {
                // A result column whose name equals a configured column index as text takes that
                // column's name. Column "3" with Index 3 named "Speed" becomes "Speed". Columns
                // that do not match keep their original name.
                string name = command.Columns.FirstOrDefault(cur => cur.Index.ToString() == column.ColumnName)?.Name;
                if (string.IsNullOrEmpty(name))
                    name = column.ColumnName;

                returnTable.Columns.Add(name, column.DataType);
            }

            int columnCount = result.Columns.Count;
            foreach (DataRow row in result.Rows)
            {
                DataRow newRow = returnTable.NewRow();
                // Values are copied by position, so the new table keeps the source column order.
                for (int i = 0; i < columnCount; i++)
                {
                    newRow[i] = row[i];
                }
                returnTable.Rows.Add(newRow);
            }
            return returnTable;
        }



        public virtual IEnumerable<SNMPCommand> GetFilteredCommands(Device device)
        {
            // Commands with null or empty Columns are removed. The result is null when the helper
            // returns null.
            return SNMPCustomStateHelper.GetFilteredCommands(device)?.Where(cur => cur.Columns != null && cur.Columns.Any());
        }

        /// <summary>
        /// The state is skipped when no usable commands remain, including the null case.
        /// </summary>
        public override bool ShouldSkip(Device device)
        {
            IEnumerable<SNMPCommand> commands = GetFilteredCommands(device);
            return commands == null || commands.Any() == false;
        }
    }
}
