/*
 * Handles the outcome of a multi-command CLI run against a device. On success or a partial result,
 * each command's output becomes a CliCommandResult, which then passes through an optional cleanup
 * step. The results may fill in missing device identity such as serial, SKU, MAC and name, and are
 * saved to the database and to per-command files. On failure, progress errors are reported
 * instead. In both cases the callback lists failed commands in the result description, caches the
 * server version info on the device, and hands an optional follow-up action to
 * DiscoveryManager.OnRequestCompleted. If the parsed addresses show the device duplicates another,
 * its data is merged into that device, it is deleted, and the request completes early.
 */
using CSAWrapper.Cli;
using static NDEngine.Discovery;
using log4net;
using NDClientWrapper;
using NDCliClient;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Output;
using Device = NDEngine.General.Device;
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.CLI
{
    public class CliResponse
    {
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Entry point with no continuation function and no delayed-stage data, so only the base
        /// processing in CliMultiCmdCallbackEx runs.
        /// </summary>
        public static void CliMultiCmdCallback(AsyncResult asyncResult, MultiCommandCallbackData result, BaseRequest request)
        {
            CliResponse.CliMultiCmdCallbackEx(asyncResult, result, request, null, null);
        }

        /// <summary>
        /// funcShouldContinueMethod is called for each successful command with its output.
        /// forDelayedData.Item1 picks which successful outputs are gathered, and Item2 gets that
        /// dictionary and may return an Action that replaces the one from funcShouldContinueMethod.
        /// Neither action runs here; the chosen one goes to OnRequestCompleted.
        /// </summary>
        public static void CliMultiCmdCallbackEx(AsyncResult asyncResult, MultiCommandCallbackData result, BaseRequest request, Func<string/*command_text*/, string /*command_output*/, Action> funcShouldContinueMethod, Tuple<Func<string, bool>, Func<Dictionary<string, string>, Action>> forDelayedData)
        {
            Device device = request?.DiscoveryNode as Device;
            _log.DebugFormat("{0}: CLI callback received. <result = {1}> <Description = {2}>", device.IP, asyncResult.Result, asyncResult.Description ?? "");

            // Recorded before any branching, so the completion state is set even when the method
            // returns early for a removed duplicate.
            device.SetCompletionState(asyncResult.Result);

            bool breakCliRequestsChainSwitch                = false;
            List<string>                        errorListMsgs               = new List<string>();
            // Created only when a selector exists; null here turns off both the gathering in the
            // loop and the delayed call near the end.
            Dictionary<string, string>          cmdResultsForDelayedStage   = forDelayedData?.Item1 != null ? new Dictionary<string, string>() : null;
            Action                              actionFromhShouldContinueMethod = null;

            // PartialResult takes the same path as Success; the commands that failed are then
            // found one by one through their per-command Error.
            if (asyncResult.Result == AsyncResult.ResultValue.Success || asyncResult.Result == AsyncResult.ResultValue.PartialResult)
            {
                DiscoveryManager.Inst?.ProgessEvent?.Invoke($"{device.IP}: CLI calls succeded");  // MIX20.3
                var matchingNewDevMsg = (request as CliRequest)?.RequestSession?.MatchingMessage; // MIX20.3
                if (!string.IsNullOrEmpty(matchingNewDevMsg)) //MIX20.3
                    DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(matchingNewDevMsg, device.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Info, DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.CLI);

                device.CliCredentialsData.SetRespondingCredential();

                List<CliCommandResult> cliDataList = new List<CliCommandResult>();
                string cmdRes = string.Empty;

                for (int i = 0; i < result.Commands.Length; i++)
                {
                    var command = result.Commands[i];

                    // A command counts as successful only when it has a result entry whose Error
                    // is null or empty; result.Result is read by the same index as
                    // result.Commands, so it must be at least as long.
                    var bSuccess = (result.Result[i] != null && string.IsNullOrEmpty(result.Result[i].Error));
                    // Builds a log summary such as "show version - OK ,show clock - Timeout ,"
                    // with a trailing separator after every command.
                    cmdRes += command + " - " + (bSuccess ? "OK" : (result.Result[i]?.Error != null ? result.Result[i]?.Error : "")) + " ,";

                    if (bSuccess)
                    {
                        CliRequest cliRequest = request as CliRequest;

                        // If the request is not a CliRequest, successful outputs are not
                        // collected, so nothing is cleaned, saved, stored in files or offered to
                        // the continuation functions.
                        if (cliRequest != null)
                        {
                            // find CLI command attributes, or backup them.
                            List<CliAttrNode> cliAttrNodes = cliRequest.Command.CliCommands.ContainsKey(command) ? cliRequest.Command.CliCommands[command]:
                                                                cliRequest.Command.CliCommands.Values.FirstOrDefault();
                            
                            CliCommandResult result1 = new CliCommandResult(command, result.Result[i].Result, cliAttrNodes);


                            cliDataList.Add(result1);

                            // A null return keeps the action from an earlier command: if commands
                            // A, B and C return X, null and null, the action passed on is X.
                            if (funcShouldContinueMethod != null && !breakCliRequestsChainSwitch)
                                // Ask the model whether to continue execution of the remaining commands.
                                actionFromhShouldContinueMethod = funcShouldContinueMethod(command, result.Result[i]?.Result) ?? actionFromhShouldContinueMethod;

                            if (cmdResultsForDelayedStage != null)
                            {
                                // Only outputs the selector accepts are kept; a command repeated
                                // in the list overwrites its earlier output in the dictionary.
                                if (forDelayedData.Item1(command))
                                    cmdResultsForDelayedStage[command] = result.Result[i]?.Result;
                            }
                        }
                    }
                    else
                    {
                        // Only the command name is kept; its error text appears only in the log
                        // summary above.
                        errorListMsgs.Add(command);
                    }
                }

                _log.InfoFormat("{0}: CLI received. results: <{1}>", device.IP, cmdRes);

                bool isRemoved = false;
                // Cleanup runs before the database save and file storage, so any change it makes
                // to the result objects is what gets stored.
                var onCLiRetrievalMethod = (request as CliRequest)?.ResultCleanupMethod;
                if (onCLiRetrievalMethod != null && cliDataList != null)
                {
                    foreach (var cliData in cliDataList)
                    {
                        _log.Info(request?.DiscoveryNode?.KeyForLog + ": cleanup results for " + cliData.Command);
                        onCLiRetrievalMethod(cliData);
                    }
                }

                // True keeps the device and saves its output under the current run; false only
                // happens together with isRemoved, when the device was deleted as a duplicate.
                if (CliResponse.SaveWithBaseDataIfRequired(request, cliDataList, ref isRemoved))
                {
                    Discovery.DbDal.SaveCliData(device.Id, cliDataList, DiscoveryManager.Inst.CurrentRunId);
                }
                else if (isRemoved)
                {
                    // MIX20.7 - device was removed as a duplicate and merged.
                    request.RaiseRequestCompleteEvent(true);
                    // Returning here skips file storage, the error description, version caching
                    // and OnRequestCompleted, since the request completion was already raised
                    // directly.
                    return;
                }

                // Runs after the database save, writing the same (possibly cleaned) results to the
                // configured output folder.
                CliResponse.StoreCliDataInFolder(device, cliDataList);
            }
            else
            {
                // Builds a suffix from the transport description and any detected protocol
                // version, e.g. " Login failed. SSH Version is detected: 2.0.".
                string rslt = string.Empty;
                if (!string.IsNullOrEmpty(asyncResult.Description))
                    rslt += " " + asyncResult.Description;
                
                if(result?.ServerVersionInfo != null)
                    rslt += " " + result?.ServerVersionInfo.ProtocolType + " Version is detected: " + result?.ServerVersionInfo.Version + ".";

                DiscoveryManager.Inst?.ProgessEvent?.Invoke($"{device.IP}: CLI calls failed for '{request.TextForLog()}'.{rslt}");                         // MIX20.3

                DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke($"CLI calls failed for '{request.TextForLog()}'." + rslt, device.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Error, DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.CLI);    // MIX20.3
                // On failure every requested command is listed as failed, with duplicate names
                // removed.
                if (result.Commands != null)
                    errorListMsgs.AddRange(result.Commands.Distinct());
            }

            if (errorListMsgs.Any())
            {
                // Replaces the description with the failed command list, e.g. "Fail to run the
                // commands: show inventory, show clock"; on the failure path the earlier
                // description was already used in the progress messages.
                asyncResult.Description = "Fail to run the commands: " + String.Join(", ", errorListMsgs);
            }

            // Version info is cached on both the success and failure paths; AddOrUpdate keys it by
            // protocol type, so a newer value replaces the entry for the same protocol.
            if (result?.ServerVersionInfo != null)
            {
                if ((request?.DiscoveryNode as Device)?.CachedCLIServiceInfos != null)
                {
                    if (result?.ServerVersionInfo?.ProtocolType != null)
                        (request?.DiscoveryNode as Device)?.CachedCLIServiceInfos.AddOrUpdate(result?.ServerVersionInfo?.ProtocolType, result?.ServerVersionInfo, (c1, c2) => result?.ServerVersionInfo);

                    // NDSIP-19799 
                    (request?.DiscoveryNode as Device)?.AddCLIServerVersionInfo(result?.ServerVersionInfo);
                }
            }

            // Runs after the loop so Item2 sees all selected outputs at once; on the failure path
            // the dictionary is empty but is still passed.
            if (cmdResultsForDelayedStage != null && forDelayedData.Item2 != null)
            {
                Action delayedAction = forDelayedData.Item2(cmdResultsForDelayedStage);
                if (delayedAction != null)
                    actionFromhShouldContinueMethod = delayedAction;
            }

            // actionFromhShouldContinueMethod Processed together with the OnRequestCompleted function, to avoid locks.
            DiscoveryManager.Inst.OnRequestCompleted(request, asyncResult, false, actionFromhShouldContinueMethod);
        }

        /// <summary>
        /// Writes each command's output to
        /// &lt;folder&gt;/cliout_&lt;command&gt;/&lt;prefix&gt;&lt;ip&gt;.txt, only when the
        /// configured folder already exists. Spaces, tabs and shell symbols in the command are
        /// replaced, so "show ip int | inc up" becomes the folder "cliout_show_ip_int_PIPE_inc_up".
        /// </summary>
        public static void StoreCliDataInFolder(Device device, List<CliCommandResult> cliData)
        {
            var discoveryConfig = DiscoveryManager.Inst.DiscoveryConfig;
            // store CLI data
            if (!string.IsNullOrEmpty(discoveryConfig?.CLICommandOutputFolderPath))
            {
                if (System.IO.Directory.Exists(discoveryConfig.CLICommandOutputFolderPath))
                {
                    foreach (var cliCommandResult in cliData)
                    {
                        // A failure for one command is logged and the loop moves on to the next
                        // command.
                        try
                        {
                            var commandName = "cliout_" + cliCommandResult.Command.Replace(' ', '_').Replace('\t', '_').Replace("?", "QM").Replace("|", "PIPE").Replace("*", "STAR").Replace("'", "Quotation").Replace("\"", "DoubleQuotation");
                            var pathDir = System.IO.Path.Combine(discoveryConfig.CLICommandOutputFolderPath, commandName);
                            if (!System.IO.Directory.Exists(pathDir))
                            {
                                System.IO.Directory.CreateDirectory(pathDir);
                            }

                            var fileName = string.Empty;
                            fileName += (discoveryConfig.CLICommandOutputFilePrefix != null ? discoveryConfig.CLICommandOutputFilePrefix : string.Empty);
                            fileName += device.IP.ToString() + ".txt";
                            // WriteAllText overwrites an existing file, so a later run replaces
                            // earlier output for the same device and command.
                            System.IO.File.WriteAllText(System.IO.Path.Combine(pathDir, fileName), cliCommandResult.Result);
                        }
                        catch (Exception e)
                        {
                            _log?.Error(e.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// try to import/merge CLI data from device (another) to current device
        /// if the original device (another) CLI precedence &lt;= devices to be merged (device) CLI precedence
        /// </summary>
        /// <param name="cliData">CLI data of the device to be merged</param>
        /// <param name="another">duplicated device</param>
        public static void MergeCLIDataIfNeed(NDEngine.General.Device device, List<CliCommandResult> cliData, NDEngine.General.Device another)
        {
            var stateManager = NDEngine.General.StatesManager.Instance;
            // When no data is passed in, the device's stored data for its own run is loaded
            // instead.
            if (cliData == null && device != null)
            {
                cliData = Discovery.DbDal.GetCliDataListEx(device.Id, device.RunId);
            }
            // Merging happens only when the device's CLI success rank is at least that of the
            // other device.
            if (stateManager != null && cliData != null && device != null && another != null &&
                stateManager.RunkCLIStateSuccess(device) >= stateManager.RunkCLIStateSuccess(another))
            {
                var anotherCLiData = Discovery.DbDal.GetCliDataListEx(another.Id, another.RunId);

                // Only commands missing from the other device's stored data are copied; commands
                // it already has are not overwritten.
                var differentCommands = cliData.Where(c =>
                                                            //If the original device does not have such command then swap the data
                                                            !anotherCLiData.Any(c1 => c1.Command == c.Command));
                if (differentCommands.Any())
                {
                    // record swap event
                    var msg = String.Format("device {0} CLI data updated by {1} CLI data.", another?.IP?.ToString(), device.IP);
                    DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(msg, another.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Warning, DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.CLI);
                    // Saved under the other device's own run id, not the current run.
                    Discovery.DbDal.SaveCliData(another.Id, differentCommands.ToList(), another.RunId);

                    // MIX20.3 - NDSIP-20646 - update the inventory at least
                    if (another.CurStateName == "Completed")
                        DiscoveryManager.Inst?.HandleCLIDistributionAndMAC(another); 
                                                                                     
                }
            }
        }

        /// <summary>
        /// Returns true in the normal case; returns false only when another device already owns one
        /// of the parsed addresses, after merging data into it and deleting this device, with
        /// isRemoved set to true.
        /// </summary>
        private static bool SaveWithBaseDataIfRequired(BaseRequest request, List<CliCommandResult> cliData, ref bool isRemoved)
        {

            Device device = request?.DiscoveryNode as Device;
            // Identity enrichment runs when the device is not yet saved (Id 0) or lacks a serial,
            // calculated SKU or calculated vendor.
            if (device.Id == 0 || string.IsNullOrEmpty(device.SerialNumber) || string.IsNullOrEmpty(device.CalculatedSKU) || string.IsNullOrEmpty(device.CalculatedVendor))
            {
                // The "show inventory" output is used as raw text for the entity tree; every
                // command's output also goes into the dictionary below.
                string textData = cliData.FirstOrDefault(cur => cur.Command == "show inventory")?.Result;


                // Taken before any store call; it later decides whether the device is moved out of
                // the waiting list.
                bool isNew = device.Id == 0;

                // Grouping keeps the first output per command, so repeated commands cannot make
                // ToDictionary throw on a duplicate key.
                var dict = cliData?.GroupBy(cur => cur.Command)?.ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault()?.Result?.RemoveUnexpectedCLI());
                
                // Enrichment runs when inventory text exists or the parser accepts the other
                // outputs for inventory; otherwise the device is only stored.
                if (!string.IsNullOrEmpty(textData) || ParsingCompound.Inst?.CommandSupportedForInventory(dict) == true)
                {
                    var result = HierachicalInfo.BuildEntityTree(null, textData, null, null, null,
                        null, null, dict);


                    // Only the first root of the built tree supplies the serial, SKU and MAC.
                    var firstHi = result?.FirstOrDefault();

                    string rootSn = firstHi?.GetRootSN();
                    // SKU is filled only when the device has none yet, so an existing SKU is never
                    // replaced.
                    if (firstHi != null && string.IsNullOrEmpty(device.SKU))
                    {
                        var rootSku = firstHi.GetRootSKU();

                        if (!string.IsNullOrEmpty(rootSku))
                        {
                            device.SKU = rootSku;
                        }
                    }
                    // MAC comes from the inventory root first; otherwise from the first parsed
                    // interface with a MAC, normalized by FixMacAddress.
                    if (string.IsNullOrEmpty(device.MACAddress))
                    {
                        if (!string.IsNullOrEmpty(firstHi?.InventoryInfoPart?.MACAddress))
                        {
                            device.MACAddress = firstHi?.InventoryInfoPart?.MACAddress;
                        }
                        else
                        {
                            var s = ParsingCompound.Inst?.ParseInterfaces(dict)?.Where(cur => !string.IsNullOrEmpty(cur.MACAddress)).Select(cur => NDEngine.Utils.GeneralUtils.FixMacAddress(cur.MACAddress))?.FirstOrDefault();

                            if (!string.IsNullOrEmpty(s))
                            {
                                device.MACAddress = s;
                            }
                        }
                    }

                    CLISmartMatchCriteria smartMatchedCriteria = null;
                    // Besides the name, this yields the matched criteria that smart requests use
                    // to update the device's command set.
                    CLIParserHelper.UpdateNameFromCLI(cliData, device, ref smartMatchedCriteria);

                    if ((request as CliRequest)?.IsSmart == true && smartMatchedCriteria != null)
                    {
                        // updating Device Commands
                        CLIParserHelper.UpdateCLICommands((CliRequest)request, cliData, device, smartMatchedCriteria);
                    }

                    // Stored before the device is added to the list; the serial is set afterwards
                    // and stored again.
                    device.StoreFromData();

                    if (isNew)
                    {
                        // MIX20.3 Distribution and MAC Address adding CLI
                        DiscoveryManager.Inst.AddToListAndRemoveFromWaiting(device);
                    }

                    // The root serial is applied only if the device still has no serial after the
                    // store above.
                    if (string.IsNullOrEmpty(device.SerialNumber) && !string.IsNullOrEmpty(rootSn))
                    {
                        NDEngine.General.Managers.DiscoveryManager.TrySetSerial(device, rootSn);
                        device.StoreFromData();
                    }
                }
                else
                {
                    device.StoreFromData();
                }
            }
            else if (device.Id != 0 && string.IsNullOrEmpty(device.Name))
            {
                // update name
                CLISmartMatchCriteria smartMatchedCriteria = null;
                CLIParserHelper.UpdateNameFromCLI(cliData, device, ref smartMatchedCriteria);

                if (CLIParserHelper.UpdateNameFromCLI(cliData, device, ref smartMatchedCriteria))
                {
                    if ((request as CliRequest)?.IsSmart == true && smartMatchedCriteria != null)
                    {
                        // updating Device Commands
                        CLIParserHelper.UpdateCLICommands((CliRequest)request, cliData, device, smartMatchedCriteria);
                    }

                    device.StoreFromData();
                }
            }

            // The address check runs for every saved device, whether or not enrichment ran above.
            if (device.Id != 0)
            {
                // Stays -1 unless TrySaveIpAddressesCLI reports the id of the device that already
                // owns an address.
                int existedDeviceId = -1;
                CLISmartMatchCriteria smartMatchedCriteria = null;
                var ipAddressesCLi = ParsingCompound.Inst?.ParseAddresses(cliData, ref smartMatchedCriteria);          // MIX20.3

                // A false return means another device already holds one of the addresses; a null
                // parse result skips the check entirely.
                if (ipAddressesCLi != null &&
                    !Discovery.DbDal.TrySaveIpAddressesCLI(device.Id, ipAddressesCLi, ref existedDeviceId, DiscoveryManager.Inst.CurrentRunId))
                {
                    var another = DeviceList.Inst.FindById(existedDeviceId);

                    var msg = String.Format("another device {0} already exists with one of the retrieved addresses {1}. {2} is skipped.",
                        another?.IP?.ToString(), String.Join(", ", ipAddressesCLi.Select(row => row.Item1)), device.IP);
                    DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke(msg, device.KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Warning, DiscoveryManager.DiscoveryProgressAreaType.IPArea, DiscoveryManager.DiscoveryProgressProtocolType.CLI);

                    // Data is merged into the other device before this device is removed from the
                    // list and deleted from the database.
                    CliResponse.MergeCLIDataIfNeed(device, cliData, another);
                    DeviceList.Inst.Remove(device);

                    Discovery.DbDal.DeleteDeviceByNodeId(device.Id);
                    isRemoved = true;
                    return false;
                }
            }
            return true;
        }
    }
}
