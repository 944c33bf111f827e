/*
 * Reports the outcome of an update check; Status starts at NoUpdate, while UpdatesPath and
 * Versions stay null until set.
 */
using log4net;

namespace UpdaterServiceSetting
{
    public class UpdateInfo
    {
        public UpdateInfo() 
        {
            Status = UpdateState.NoUpdate;
        }

        public UpdateState Status { get; set; }

        public string UpdatesPath { get; set; }

        public VersionInfo Versions { get; set; }
    }
}
