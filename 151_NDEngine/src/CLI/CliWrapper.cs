/*
 * Runs a list of CLI commands against one address over Telnet or SSH through NDCLiCommandHelperEx.
 * Attempts are retried on timeouts, stuck sessions or unexpected responses until the retry count
 * from the credentials runs out. SendCliRequest stores the callback, request and commands, then
 * starts the first attempt. RunMultiCommands spends one retry and builds a fresh helper for each
 * attempt, and OnMultiCommandResult either retries or turns the outcome into an AsyncResult for
 * the callback. Abort destroys the helper, blocks further attempts and reports a failure through
 * the same path.
 */
using log4net;
using NDClientWrapper;
using NDEngine.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using NDEngine.General;
using NDEngine.Utils;
using NDEngine.General.Managers;

namespace NDEngine.CLI
{
    public class CliWrapper
    {
        protected static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Cleared after the first delivery, so a later result from a destroyed helper cannot
        /// invoke the callback a second time.
        /// </summary>
        private CliAsyncResponseCallback _onCliAsyncResponseCallback = null;
        private CliCredentialModel       _credentialsModel   = null;
        private string                   _ipAddress          = null;
        /// <summary>
        /// Decremented before every attempt, the first included: with Retries 3, the counter goes
        /// 2, 1 and 0, so three timed-out attempts are made before giving up.
        /// </summary>
        private int                      _retries            = 0;
        private string[]                 _commands           = null;
        private NDCLiCommandHelperEx     _cliHelper          = null;
        Func<CLIServerVersionInfo, AdditinalCommans> _loadCommandsPerVersionMethod;
        Func<Dictionary<string, string>, AdditinalCommans> _getAdditinalCommands;
        private BaseRequest _request = null;                       // NDSIP-19799
        private string _cliType;                                   // NDSIP-19799
        /// <summary>
        /// Set once an attempt ends with a valid response; while retries remain, any later result
        /// then counts as a reason to retry.
        /// </summary>
        System.Nullable<bool> containsValidResponse = false;       // NDSIP-19005

        private Action<int> _notifyProgress = null;

        public CliWrapper(string ipAddr, CliCredentialModel credentialsModel,
            Func<CLIServerVersionInfo, AdditinalCommans> loadCommandsPerVersionMethod, // NDSIP-19224
            Func<Dictionary<string, string>, AdditinalCommans> getAdditinalCommands,   // NDSIP-19057
            Action<int> notifyProgress)
        {
            _ipAddress = ipAddr;

            _credentialsModel = credentialsModel;
            _retries = credentialsModel.Retries;
            _loadCommandsPerVersionMethod = loadCommandsPerVersionMethod;
            _getAdditinalCommands          = getAdditinalCommands;

            _notifyProgress = notifyProgress;
        }

        private void OnMultiCommandResult(MultiCommandCallbackData result, int reqId)
        {
            // A response is treated as bad when it carries an error and the server sent a
            // non-empty initial buffer.
            bool bBadResponse = (!string.IsNullOrEmpty(result?.Error) && !string.IsNullOrEmpty(result?.ServerVersionInfo?.IntialBuffer));// NDSIP-19005

            bool hasPreviousSuccessRet = containsValidResponse == true && _retries > 0;

            //NDSIP-19501 - check for the retry if CLI Discovery is Stopped
            var retry = !DiscoveryManager.Inst.IsStopping &&  _retries > 0 && (result.StuckAfterTimer || (result.Error != null && (result.Error.ToLower().Contains("timeout") || result.Error.ToLower().Contains("timed out") || bBadResponse || hasPreviousSuccessRet)));
            string logMsg = _ipAddress + ", " + _credentialsModel.TextToDisplay;
            if (retry)
            {
                _log.DebugFormat(result.StuckAfterTimer ? "{0} Stuck after timer, retrying CLI commands..." : hasPreviousSuccessRet ? "{0} previously has valid response, retrying CLI commands..." : bBadResponse ? "{0}: Unexpected response, retrying CLI commands..." : "{0}: Timeout reached, retrying CLI commands...", logMsg);
                _cliHelper?.Destroy();
                _cliHelper = null;

                // If a new attempt starts, this result is dropped; if the attempt cannot start,
                // the code falls through and reports this result.
                if (RunMultiCommands())
                {
                    return;
                }
            }
            else
            {
                _log?.Info(logMsg + ":  No retry. " + result.Error);
            }

            AsyncResult asyncResult = new AsyncResult(AsyncResult.ResultValue.Unknown, "");
            asyncResult.Description = result.Error;
            asyncResult.Result      = AsyncResult.ResultValue.Fail;

            // With no per-command results while discovery is stopping, the outcome is Canceled
            // rather than Fail.
            if(result.Result == null && DiscoveryManager.Inst.IsStopping)       // NDSIP-19057 Canceled
            {
                asyncResult.Result = AsyncResult.ResultValue.Canceled;
            }
            else if (_cliHelper != null && _cliHelper.ContainsValidResponse() == true)      // NDSIP-19005
            {
                // Any command with an error makes the whole outcome PartialResult; otherwise it is
                // Success.
                var errorCommands = result?.Result?.Any(resultData => !string.IsNullOrEmpty(resultData?.Error)) == true;
                asyncResult.Result = errorCommands ? AsyncResult.ResultValue.PartialResult : AsyncResult.ResultValue.Success;
                containsValidResponse = true;
            }

            if (_onCliAsyncResponseCallback != null)
            {
                _onCliAsyncResponseCallback(asyncResult, result, _request);
                _onCliAsyncResponseCallback = null;

                if (_cliHelper != null)
                {
                    _cliHelper.Destroy();
                    _cliHelper = null;
                }
            }
        }

        public bool SendCliRequest(string[] commands, CliAsyncResponseCallback callback, BaseRequest request)
        {
            _onCliAsyncResponseCallback = callback;
            _request = request;                             // NDSIP-19799

            _commands = commands;
            _cliType = (_credentialsModel.CliConnectionType == NDEngine.General.CliConnectionTypeEnum.Telnet) ? "Telnet" : "SSH";       // NDSIP-19799 - Remove CliHelper

            // Called on every send, before the first attempt is built.
            NDCLiCommandHelperEx.InitCliRegEx();     // NDSIP-20349 - Performance improvments
            return RunMultiCommands();
        }

        private bool RunMultiCommands()
        {
            // Once aborted, no new attempt starts, so the retry branch in OnMultiCommandResult
            // falls through to reporting the result.
            if (_isAborted)
            {
                return false;
            }

            _retries--;

            _cliHelper = new NDCLiCommandHelperEx(_cliType, OnMultiCommandResult,
                new ProgressCallback((cur, msg) =>
                {
                    _notifyProgress?.Invoke(cur);
                    DiscoveryManager.Inst?.ProgessEvent?.Invoke(msg);
                }), _loadCommandsPerVersionMethod, _getAdditinalCommands);

            if ((_credentialsModel != null) && _commands.Any())
            {
                // Enable character by default.
                bool enablePassowrdNeeded = (_request as CliRequest)?.EnPassworsNeeded ?? true;
                // enablePassowrdNeeded defaults to true when the request is not a CliRequest or
                // leaves the flag unset.
                try
                {
                    _notifyProgress?.Invoke(0);
                    _cliHelper.RunMultiCmd(_ipAddress, _credentialsModel.User, _credentialsModel.GetPassword(), _credentialsModel.GetEnablePassword(),
                        enablePassowrdNeeded, _commands, _credentialsModel.Timeout, 0,
                        (_credentialsModel?.Port > 0) ? _credentialsModel?.Port : null, (_request as CliRequest)?.CLIParams /*MIX20.7*/);
                }
                catch (Exception e)
                {
                    _log.Error("Failed to connect for CLI " + _ipAddress + ". Exception " + e.ToString());
                    // A connection exception returns false without invoking the callback; the
                    // caller decides what to do.
                    return false;
                }

                return true;
            }

            _log.ErrorFormat("{0}: Failed to send the request", _ipAddress);
            return false;
        }

        public void Abort()
        {
            _cliHelper?.Destroy();
            _cliHelper = null;

            // Set before the synthetic result, so even a retry reason such as a previous valid
            // response cannot start a new attempt.
            _isAborted = true;

            // With the helper already destroyed, this result can only end as Fail or Canceled.
            OnMultiCommandResult(new MultiCommandCallbackData { Error = "Request aborted" }, 0);
        }

        public volatile bool _isAborted = false;
    }
}
