/*
 * Carries the settings that describe one client installation (versions, registration, ids, paths,
 * application type, launcher process and last launch time) as a mutable property bag. The copy
 * constructor and Clone build a new instance whose VersionInfo and RegistrationInfo are freshly
 * constructed from the source's rather than shared, while strings and value fields are assigned
 * directly. ToString walks the public properties by reflection, so a newly added property shows up
 * in the log text without further edits.
 */
using System;
using System.Reflection;
using Contract;
using log4net;

namespace UpdaterServiceSetting
{
    public class ClientParams
    {
        /// <summary>
        /// Logger for this class; in this class only ToString writes to it, when reflection fails.
        /// </summary>
        private static ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public VersionInfo Versions { get; set; }
        public RegistrationInfo RegInfo { get; set; }
        public string RuntimeId { get; set; }
        public String DatabaseType { get; set; }
        public string ComputerId { get; set; }
        public string ClientDbPath { get; set; }
        public string PrivateContentXmlPathPattern { get; set; }
        public ApplicationType AppType { get; set; }
        public int LauncherProcessID { get; set; }
        public string ClientTargetPendingFolder { get; set; }
        public string RunnerExePath { get; set; }
        public long ClientLastLaunchTime { get; set; }

        public ClientParams()
        {
        }

        public ClientParams(ClientParams other)
        {
            // A null source yields an instance with all properties at their defaults instead of
            // throwing.
            if (other != null)
            {
                Versions = new VersionInfo(other.Versions);
                RegInfo = new RegistrationInfo(other.RegInfo);
                RuntimeId = other.RuntimeId;
                DatabaseType = other.DatabaseType;
                ComputerId = other.ComputerId;
                ClientDbPath = other.ClientDbPath;
                PrivateContentXmlPathPattern = other.PrivateContentXmlPathPattern;
                AppType = other.AppType;
                LauncherProcessID = other.LauncherProcessID;
                RunnerExePath = other.RunnerExePath;
                ClientLastLaunchTime = other.ClientLastLaunchTime;
            }
        }

        public override string ToString()
        {
            string str = "ClientParams are:\n";
            try
            {
                PropertyInfo[] properties = typeof (ClientParams).GetProperties();
                foreach (PropertyInfo prop in properties)
                {
                    // RegInfo is formatted through RegistrationInfo.ToString, which masks the
                    // password, so the password appears as asterisks here.
                    Object value = prop.GetValue(this, null);
                    str += String.Format("{0}: {1} \n", prop.Name, value);
                }
            }
            catch (Exception ex)
            {
                // On failure the text built up to that point is still returned, so the caller gets
                // a string rather than an exception.
                _log.ErrorFormat("Exception while trying to get generate string for clientParams. <Message = {0}>",
                                 ex.Message);
            }
            return str;
        }

        public ClientParams Clone()
        {
            return new ClientParams(this);
        }
    }
}
