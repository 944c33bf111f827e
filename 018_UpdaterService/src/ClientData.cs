using System;
using System.Collections.Generic;
using UpdaterServiceSetting;
using Updater;
using System.Xml.Serialization;
using System.Threading;

namespace UpdaterService
{
	/// <summary>
	/// Per-client update state kept in the persisted service data. Members marked XmlIgnore are
	/// runtime-only and come back at their defaults after a load.
	/// </summary>
	[Serializable]
	public class ClientData
	{
		public Guid ID { get; set; }
		public ClientParams CurClientParams { get; set; }
		public VersionInfo AvailableVerInfo { get; set; }
		public VersionInfo ReadyVersionInfo { get; set; }
		public List<string> PluginsThatHaveAvailableCrs { get; set; }
		public UpdateInfo ReadyUpdateInfo { get; set; }

		public int ConsumeFailCounter { get; set; }

		public int BuildFailCounter { get; set; }

		[XmlIgnore]
		public bool HasError { get; set; }

		public UpdateStatus CurUpdateStatus;

		public DownloadState CurDownloadState;

		[XmlIgnore]
		public List<UrlData> DownloadedFiles { get; set; }
		public List<string> DownloadPrivateContentFiles { get; set; }

		[XmlIgnore]
		public string StatusMessage;

		public DdsResponse DdsResponseToDownload { get; set; }

		public DbInfoManager DbInfoMgr { get; set; }

		public string UpdatedRuntimeId { get; set; }

		// Determines whether to stop consuming or not
		public bool IsConsumeDisabled { get; set; }

		public bool ResetLibraryState;
        
		//When working with license by users need to keep
		//last remaning license day in order to compare it with new days and 
		//when unchanged - update consume days
		public int LicenseRemainingDays { get; set; }

		//Keep current remaining day pos indicator info - on every see it by user - incrimnet
		//this pos - to reach the end of the list and force update
		public int DisplayRemainingDaysNextPos { get; set; }

		[XmlIgnore]
		public CancellationTokenSource CancelTokenSource { get; set; }

        /// <summary>
        /// Does nothing while CurClientParams is null, so DbInfoMgr keeps its previous value
        /// (possibly null).
        /// </summary>
        public void CreateDbInfoMgr()
        {
            if (CurClientParams != null)
            {
                DbInfoMgr = new DbInfoManager(CurClientParams.DatabaseType, CurClientParams.ClientDbPath);
            }
        }

        /// <summary>
        /// Rebuilds DbInfoMgr from stored data for the same database type and path; skipped when
        /// CurClientParams is null.
        /// </summary>
        public void RecoverDbInfoMgr()
        {
            if (CurClientParams != null)
            {
                DbInfoMgr = new DbInfoManager();
                DbInfoMgr.RecoverData(CurClientParams.DatabaseType, CurClientParams.ClientDbPath);
            }
        }
	}
}
