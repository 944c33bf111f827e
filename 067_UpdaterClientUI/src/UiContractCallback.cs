/*
 * Receives calls from the service through a WCF duplex callback contract and relays each one to
 * whichever handler has subscribed to the matching event. The class holds no state beyond those
 * subscriptions. Every method checks its event for null and falls back to a default when nothing
 * is subscribed: null for DDS responses, false for the boolean calls, an empty list for project
 * status, and Failed with a message for registration validation. The void notifications simply do
 * nothing. Because UseSynchronizationContext is false, calls are not marshalled onto the UI
 * thread, so subscribers that touch WPF elements must switch to the dispatcher themselves.
 */
using System;
using System.Collections.Generic;
using Contract;
using System.ServiceModel;
using UpdaterServiceSetting;

namespace UpdaterClientUI
{
    [CallbackBehavior(UseSynchronizationContext = false)]
    public class UiContractCallback : IUIContractCallBack
    {
        public event Action<List<ClientVersionInfo>> UpdateGuiEvent;
        public event Action<string, string, BalloonTipIcon, int> BaloonMessageEvent;
        public event Action<Guid, ServiceStatus, string> NotifyOperationStatusEvent;

        public event Action<long, long> OnDownLoadProgreesChangeEvent;
        public event Action<string, string> OnInvokeRunProcessEvent;
        public event Action<string, List<CrInfo>> OnSentPluginCRsListEvent;

        /// <summary>
        /// For events whose delegates return a value, if several handlers subscribe, the invocation
        /// returns only the last handler's result.
        /// </summary>
        public event GetUpdateResponseDelegate OnGetUpdateResponseEvent;
        public delegate DdsResponse GetUpdateResponseDelegate(DdsRequest ddsRequest);

        public event GetPluginCRsListDelegate OnGetPluginCrsListEvent;
        public delegate DdsResponse GetPluginCRsListDelegate(RegistrationInfo registrationInfo, string pluginName, string designXpertVersion);

        public event ValidateUserRegistrationDataDelegate OnValidateUserRegistrationDataEvent;
        /// <summary>
        /// The ref errorMessage lets the handler pass back explanatory text along with the status.
        /// </summary>
        public delegate RegistrationStatus ValidateUserRegistrationDataDelegate(RegistrationInfo regInfo, string validateServerUrl, ref string errorMessage);

        public event SendTrackingInformationDelegate     OnSendTrackingInformationEx;
        public delegate bool                             SendTrackingInformationDelegate(DdsRequest ddsRequest, string name, string data, int version);

        public event Action<Guid, Dictionary<string, string>, Dictionary<string, string>> OnDownloadFilesEvent;

        public event     UploadProjectToHubExDelegate    OnUploadProjectToHubEx;
        public delegate  bool                            UploadProjectToHubExDelegate(string file, string projectId, string projectName, HubUserInfo hubUserInfo,
                                                                                      bool deleteUponCompletion = true);                                                                                 

        public event     GetProjectsStatusExDelegate     OnGetProjectsStatusEx;
        public delegate  List<ProjectUploadStatus>       GetProjectsStatusExDelegate();


        public event     Action<string>                  OnSetHubDalConfigFilePathEx;



        #region Public API


        public DdsResponse GetUpdateResponseEx(DdsRequest ddsRequest)
        {
            if (OnGetUpdateResponseEvent != null)
            {
                return OnGetUpdateResponseEvent(ddsRequest);
            }

            // A null response tells the caller that no handler was available to produce one.
            return null;
        }


        public void DownloadFilesEx(Guid id, Dictionary<string, string> downloadDic, Dictionary<string, string> hashToUrlValidatorDict)
        {
            if (OnDownloadFilesEvent != null)
            {
                OnDownloadFilesEvent(id, downloadDic, hashToUrlValidatorDict);
            }
        }


        public RegistrationStatus ValidateUserRegistrationData(RegistrationInfo regInfo, string validateServerUrl, ref string errorMessage)
        {
            if (OnValidateUserRegistrationDataEvent != null)
            {
                return OnValidateUserRegistrationDataEvent(regInfo, validateServerUrl, ref errorMessage);
            }

            // Fallback when nothing is subscribed: the caller receives Failed, and errorMessage is
            // overwritten with a message that asks for a restart.
            errorMessage = "Could not validate registration data. Please re-start Solbetia Updater, if the problem persists please contact Solbetia support.";
            return RegistrationStatus.Failed;
        }

    
        public bool SendTrackingInformationEx(DdsRequest ddsRequest, string name, string data, int version)
        {
            // Short-circuit evaluation: with no subscriber the handler is not called and false is
            // returned; otherwise the handler's own result is returned.
            return (OnSendTrackingInformationEx != null && OnSendTrackingInformationEx(ddsRequest, name, data, version));
        }


        public bool UploadProjectToHubEx(string file, string projectId, string projectName, HubUserInfo hubUserInfo, bool deleteUponCompletion = true)
        {
            // Same pattern as SendTrackingInformationEx: false when nobody is subscribed. The
            // deleteUponCompletion default of true also applies to this call.
            return (OnUploadProjectToHubEx != null && OnUploadProjectToHubEx(file, projectId, projectName, hubUserInfo, deleteUponCompletion));
        }        


        public List<ProjectUploadStatus> GetProjectsStatusEx()
        {
            if (OnGetProjectsStatusEx != null)
            {
                return OnGetProjectsStatusEx();
            }

            // Returns an empty list instead of null, so callers can enumerate the result without
            // checking for null.
            return new List<ProjectUploadStatus>();
        }

        public void SetHubDalConfigFilePathEx(string newConfigFilePath)
        {
            if (OnSetHubDalConfigFilePathEx != null)
            {
                OnSetHubDalConfigFilePathEx(newConfigFilePath);
            }
        }



        #endregion Public API

        #region IUiContractCallBack Members

        /// <summary>
        /// The notification methods below return nothing, so with no subscriber the call is
        /// silently dropped.
        /// </summary>
        public void UpdateVersionsInfo(List<ClientVersionInfo> versionInfoCollection)
        {
            if (UpdateGuiEvent != null)
            {
                UpdateGuiEvent(versionInfoCollection);
            }
        }

        public void SendBalloonMessage(string title, string message, BalloonTipIcon icon, int timeout)
        {
            if (BaloonMessageEvent != null)
            {
                BaloonMessageEvent(title, message, icon, timeout);
            }
        }

        public void NotifyServiceStatus(Guid id, ServiceStatus status, string statusMsg)
        {
            if (NotifyOperationStatusEvent != null)
            {
                NotifyOperationStatusEvent(id, status, statusMsg);
            }
        }

        /// <summary>
        /// Passes the downloaded and total sizes through unchanged; any percentage is left to the
        /// subscriber to compute, which must allow for a total of zero.
        /// </summary>
        public void NotifyDownloadProgressAndStatus(long downloadedsize, long totalFilesSize)
        {
            if (OnDownLoadProgreesChangeEvent != null)
            {
                OnDownLoadProgreesChangeEvent(downloadedsize, totalFilesSize);
            }
        }

        public void InvokeRunProcess(string processPath, string args)
        {
            if (OnInvokeRunProcessEvent != null)
            {
                OnInvokeRunProcessEvent(processPath, args);
            }
        }

        public void SendPluginCrsList(string pluginName, List<CrInfo> crsList)
        {
            if (OnSentPluginCRsListEvent != null)
            {
                OnSentPluginCRsListEvent(pluginName, crsList);
            }
        }

        /// <summary>
        /// Like GetUpdateResponseEx, returns null when no handler is subscribed.
        /// </summary>
        public DdsResponse GetPluginCrsListEx(RegistrationInfo registrationInfo, string pluginName, string designXpertVersion)
        {
            if (OnGetPluginCrsListEvent != null)
            {
                return OnGetPluginCrsListEvent(registrationInfo, pluginName, designXpertVersion);
            }

            return null;
        }

        #endregion
    }
}
