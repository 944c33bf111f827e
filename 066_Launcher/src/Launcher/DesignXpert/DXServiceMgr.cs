/*
 * Wraps each operation of the updater service contract in a short-lived WCF channel built from the
 * "updaterEndpoint" configuration entry. Every call sends the same fixed application Guid.
 * Failures are logged and swallowed, giving null, false or no effect. WaitForExe records the
 * executable it is watching, so KillCurProcess, called from the launcher's abort button, can ask
 * the service to kill that same executable.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Xml.Linq;
using Contract;
using log4net;
using Launcher.Interfaces;
using Launcher.Utils;

namespace Launcher.DesignXpert
{
    internal class DXServiceMgr : Interfaces.IServiceManager
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the executable WaitForExe is polling; null at any other time, so a kill request
        /// sent then names no file.
        /// </summary>
        private string _curRunningExeName;

        /// <summary>
        /// Identifier sent with each registration, update and status call so the service can match
        /// this application.
        /// </summary>
        private static readonly Guid _dxGuid = new Guid("8ca032c3-4888-4f9b-8358-910e7727d949");

        public DXServiceMgr()
        {
        }

        /// <summary>
        /// Settings come from an XML file in an updater folder beside the application folder; if
        /// the file is missing, proxy and schedule info are null and isProxyAccess stays true.
        /// </summary>
        public void RegisterApplication(LauncherConfigData launcherConfigData, bool overrideExisting)
        {
            _log.Debug("Start register to service.");

            UpdaterServiceSetting.ProxyInfo proxyInfo = null;
            UpdaterServiceSetting.ScheduleInfo schedInfo = null;
            bool isProxyAccess = true; // default value

            var path = Path.Combine(launcherConfigData.AppFullPath, @"..\updater\ElterixUpdaterSettings.xml");
            if (File.Exists(path))
            {
                // Loading and parsing the settings file is outside the try, so a malformed file
                // throws to the caller instead of being logged.
                var xdoc = XDocument.Load(path);
                proxyInfo =  LauncherHelper.GetProxy(xdoc);
                schedInfo = LauncherHelper.GetSchedulerInfo(xdoc);
                isProxyAccess = LauncherHelper.IsSystemAccount(xdoc);
            }
            else
            {
                _log.InfoFormat("File {0} not exists.", path);
            }

            try
            {
                var updtParams = LauncherHelper.GetDxUpdaterParams(launcherConfigData);
                // A new factory is opened and disposed per call, so no connection state is kept
                // between operations.
                using (ChannelFactory<IUpdaterService> channel = new ChannelFactory<IUpdaterService>("updaterEndpoint"))
                {
                    _log.DebugFormat( "Registering with ClientParams: {0}", updtParams);
                    var isRegisterSucceed = channel.CreateChannel().RegisterApplication(_dxGuid, updtParams, proxyInfo, schedInfo, isProxyAccess, overrideExisting);
                    _log.InfoFormat("Registered to Service. <Succeeded = {0}>", isRegisterSucceed);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Register to Service failed, please check that service is running. Exception:{0}.", ex);
            }
        }

        /// <summary>
        /// Same parameters as registration plus a client database path taken from the connection
        /// string; used when the service reports the client as not registered.
        /// </summary>
        public void RecoverRegistration(LauncherConfigData launcherConfigData)
        {
            try
            {
                var updtParams = LauncherHelper.GetDxUpdaterParams(launcherConfigData);
                updtParams.ClientDbPath = LauncherHelper.GetDbPathFromConnectionString(LauncherHelper.DxConnectionString, LauncherHelper.DxDbType);

                using (ChannelFactory<IUpdaterService> channel = new ChannelFactory<IUpdaterService>("updaterEndpoint"))
                {
                    _log.DebugFormat( "Recovering registerion with the params: {0}", updtParams);
                    var isRecoverSucceed = channel.CreateChannel().RecoverRegistration(_dxGuid, updtParams);
                    _log.InfoFormat("Recovered registration. <Succeeded = {0}>", isRecoverSucceed);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Recover registration failed. <Exception = {0}>", ex);
            }
        }

        /// <summary>
        /// Sends this process's id and the silent flag; returns null on any communication failure.
        /// </summary>
        public UpdaterServiceSetting.UpdateInfo GetUpdate(bool silentMode)
        {
            try
            {
                _log.Debug("Start GetUpdate");
                using (ChannelFactory<IUpdaterService> channel = new ChannelFactory<IUpdaterService>("updaterEndpoint"))
                {
                    var client = channel.CreateChannel();
                    int procID = System.Diagnostics.Process.GetCurrentProcess().Id;
                    return client.GetUpdateInfo(_dxGuid, procID, silentMode);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat( "GetUpdate() failed, please check that service is running. <ID = {0}> <Exception:{1}>.", _dxGuid, ex);
            }
            return null;
        }

        /// <summary>
        /// Fire-and-forget: a failed notification is only logged, so the consume flow continues
        /// regardless.
        /// </summary>
        public void NotifyUpdateStatus(Contract.ConsumeStatus status)
        {
            try
            {
                _log.DebugFormat("Notifying the service about consume status. status = {0}", status);
                using (ChannelFactory<IUpdaterService> channel = new ChannelFactory<IUpdaterService>("updaterEndpoint"))
                {
                    channel.CreateChannel().NotifyConsumeStatus(_dxGuid, status);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to notify the service about consume statuse. <ID = {0}> <Exception:{1}>", _dxGuid, ex.Message);
            }
        }

        /// <summary>
        /// Blocking execution request; false means either the service reported failure or the call
        /// itself failed.
        /// </summary>
        public bool Execute(string fileToExecute, string args)
        {
            try
            {
                _log.Debug("Sending a file to execute by the service");
                using (ChannelFactory<IUpdaterService> channel = new ChannelFactory<IUpdaterService>("updaterEndpoint"))
                {
                    return channel.CreateChannel().Execute(fileToExecute, args);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while sending a file to execute to the service. <ID = {0}> <Exception:{1}>", _dxGuid, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Same as Execute but through the service's asynchronous operation; the result is still
        /// returned as a bool.
        /// </summary>
        public bool ExecuteAsync(string fileToExecute, string args)
        {
            try
            {
                _log.Debug("Sending a file to execute (async) by the service");
                using (ChannelFactory<IUpdaterService> channel = new ChannelFactory<IUpdaterService>("updaterEndpoint"))
                {
                    return channel.CreateChannel().ExecuteAsync(fileToExecute, args);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while sending a file to execute to the service. <ID = {0}> <Exception:{1}>", _dxGuid, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Polls the service until the executable stops; true on ExitSuccessfully, false on
        /// ExitWithError or any exception.
        /// </summary>
        public bool WaitForExe(string exeFileName, int pollingInterval)
        {
            try
            {
                _log.DebugFormat("Waiting for exe file to complete: {0}", exeFileName);
                _curRunningExeName = exeFileName;
                using (ChannelFactory<IUpdaterService> channel = new ChannelFactory<IUpdaterService>("updaterEndpoint"))
                {
                    var client = channel.CreateChannel();
                    while (true)
                    {
                        var status = client.GetExeStatus(exeFileName);
                        // Only the Running status sleeps for pollingInterval; any status other
                        // than the three checked is queried again at once.
                        if (status == Contract.ProcessStatus.Running)
                        {
                            System.Threading.Thread.Sleep(pollingInterval);
                            continue;
                        }
                        if (status == ProcessStatus.ExitWithError)
                        {
                            return false;
                        }
                        if (status == ProcessStatus.ExitSuccessfully)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while waiting for exe. <ID = {0}> <Exception:{1}>", _dxGuid, ex.Message);
                return false;
            }
            finally
            {
                // Cleared on every exit path so a later KillCurProcess cannot target an executable
                // that has already finished.
                _curRunningExeName = null;
            }
        }

        /// <summary>
        /// Reads the name into a local first, since WaitForExe's finally block can clear the field
        /// on another thread.
        /// </summary>
        public void KillCurProcess()
        {
            string fileName = _curRunningExeName;
            try
            {
                _log.DebugFormat("Sending Kill request to exe file by the service: {0}", fileName);
                using (ChannelFactory<IUpdaterService> channel = new ChannelFactory<IUpdaterService>("updaterEndpoint"))
                {
                    channel.CreateChannel().KillExeProcess(fileName);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// The deletion is done by the service; errors are only logged and the caller is not told.
        /// </summary>
        public void DeleteDirectory(string dirToDelete)
        {
            try
            {
                _log.DebugFormat("Sending directory Path to delete by the service: {0}", dirToDelete);
                using (ChannelFactory<IUpdaterService> channel = new ChannelFactory<IUpdaterService>("updaterEndpoint"))
                {
                    channel.CreateChannel().DeleteDirectory(dirToDelete);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Failed to delete directory.", ex);
            }
        }
    }
}
