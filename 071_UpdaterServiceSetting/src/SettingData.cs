/*
 * Aggregates the updater's persisted settings into one data contract: proxy, schedule, OS account
 * flags, per-application version entries, updater version and location, and the self-update and
 * resume-download flags.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using log4net;

namespace UpdaterServiceSetting
{
    [DataContract]
    public class SettingData
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Gives every member a non-null default; DataContractSerializer does not run constructors
        /// when deserializing, so members absent from the data stay null or false there.
        /// </summary>
        public SettingData()
        {
            ProxyInfo = new ProxyInfo();
            ScheduleInfo = new ScheduleInfo();
            OSInfo = new OSInfo();
            InfoCollectionList = new List<ClientVersionInfo>();
            UpdaterVersion = string.Empty;
            SelfUpdateAvailable = false;
            UpdaterWorkingLocation = string.Empty;
        }

        [DataMember]
        public ProxyInfo ProxyInfo { get; set; }

        [DataMember]
        public ScheduleInfo ScheduleInfo { get; set; }
        
        [DataMember]
        public List<ClientVersionInfo> InfoCollectionList { get; set; }
        
        [DataMember]
        public OSInfo OSInfo { get; set; }

        [DataMember]
        public string UpdaterVersion { get; set; }

        [DataMember]
        public bool SelfUpdateAvailable { get; set; }

        [DataMember]
        public string UpdaterWorkingLocation { get; set; }

        [DataMember]
        public bool DisableResumeDownload { get; set; }
    }
}
