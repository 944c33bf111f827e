/*
 * Carries every input for a config-set request: credentials, service levels, pricing, deal and
 * upload-mode choices, plus the endpoint settings, install location, progress callbacks, loggers,
 * proxy and cache used by the request code. Two computed flags, ForceUseExternalVCS and UseJson,
 * first look for a marker file beside the executing assembly and otherwise fall back to values
 * from ccw_ws_endpointAddress, so that property should be set before either flag is read.
 */
using System;
using System.IO;
using static BeldeTia.CCWEngineOAGI;
using System.Reflection;
using BeldeTia.Contract;
using BeldeTia.Helpers;
using System.Net;

namespace BeldeTia
{
    public class ConfigSetRequestParam
    {
        /// <summary>
        /// Values start at zero and count up, so VCS_METHOD is 1 and PreEvaluation is 4; reordering
        /// members changes any stored or compared numeric value.
        /// </summary>
        public enum PrepareConfigSetMethod
        {
            CORE_METHOD = 0,
            VCS_METHOD,
            CrossContract,
            OneByOne,
            PreEvaluation
        }
        public enum ServiceFindModeType
        {
            SELECT = 0, ATTACH
        }

        public string SW_ServiceLevel { get; set; }
        public string HW_ServiceLevel { get; set; }
        public int ServiceDurationYears { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SystemUserName { get; set; }
        public string SystemPassword { get; set; }
        public int Timeout { get; set; }
        public PriceListInfo PriceListInfo { get; set; }
        public string ConfigSetID { get; set; }
        public string AccessKey { get; set; }
        public string ConnfigSetName { get; set; }
        public string DealID { get; set; }
        public string ReferralReason { get; set; }
        public string PurchaseOrderType { get; set; }
        public string CountryCode { get; set; }
        public PrepareConfigSetMethod UploadMode { get; set; } //VCS-CORE

        public bool TakeDiscount { get; set; }
        public bool IsServiceDurationFlexable { get; set; }

        /// <summary>
        /// True if vcsnew.txt exists in the executing assembly's directory, if the endpoint's
        /// IPToCP is null or empty, or if the endpoint's ForceUSEExternalVCS flag is set. The
        /// checks run in that order and the first match wins, so the marker file overrides
        /// everything else.
        /// </summary>
        public bool ForceUseExternalVCS
        {
            get
            {
                if (File.Exists(string.Format(@"{0}\vcsnew.txt", new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName)))
                {
                    return true;
                }
                // This reads ccw_ws_endpointAddress with no null check, so it must be set
                // before this property is read.
                if (string.IsNullOrEmpty(this.ccw_ws_endpointAddress.IPToCP))
                {
                    return true; 
                }
                if (this.ccw_ws_endpointAddress.ForceUSEExternalVCS)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern with json.txt. The marker file forces true even when no
        /// endpoint is set, and only after that check does a null ccw_ws_endpointAddress give false
        /// instead of throwing.
        /// </summary>
        public bool UseJson
        {
            get
            {
                if (File.Exists(string.Format(@"{0}\json.txt", new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName)))
                {
                    return true;
                }
                if (this.ccw_ws_endpointAddress == null)
                {
                    return false;
                }
                return this.ccw_ws_endpointAddress.UseJson;
            }
        }

        public CCW_WS_EndpointAddress ccw_ws_endpointAddress { get; set; }
        public CCWLocation InstallLocation { get; set; }

        public ProgressCallbackMethod CallbackMethod { get; set; }
        public Func<Func<bool>, bool> ProgressIndicator { get; set; }
        public Func<Func<bool>, bool,  bool> ProgressIndicatorWithTask { get; set; }


        public IOperationLogger Logger { get; set; }
        public IWebProxy ApplicationWebProxy { get; set; }

        public IAppLogger AppLogger { get; set; }
        public ICommuicatorCache CommunicatorCache { get; set; }

        /// <summary>
        /// CallbackMethod starts null, so progress reporting is off unless a callback is assigned
        /// or passed to the other constructor.
        /// </summary>
        public ConfigSetRequestParam() 
        {
            this.CallbackMethod = null;
        }

        public ConfigSetRequestParam(string configSetID, ProgressCallbackMethod callbackMethod)
            : this()
        {
            this.ConfigSetID = configSetID;
            this.CallbackMethod = callbackMethod;
        }
    }

}
