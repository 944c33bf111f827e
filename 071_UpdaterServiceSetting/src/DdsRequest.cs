/*
 * Bundles what a client sends with an update request: its parameters, installed versions, updater
 * version and user mode, stored as given without copying or validation.
 */
namespace UpdaterServiceSetting
{
    public class DdsRequest
    {
        public ClientParams ClientParameters { get; set; }
        public VersionInfo InstalledVersions { get; set; }
        public string UpdaterVersion { get; set; }
        public string UserMode { get; set; }

        public DdsRequest()
        {
        }

        public DdsRequest(ClientParams clientParams, VersionInfo installedVersions, string updaterVersion, string userMode)
        {
            ClientParameters = clientParams;
            InstalledVersions = installedVersions;
            UpdaterVersion = updaterVersion;
            UserMode = userMode;
        }

        public override string ToString()
        {
            // ClientParameters expands to the multi-line reflection dump from
            // ClientParams.ToString, so this text spans several lines.
            return
                string.Format(
                              "<ClientParams = {0}> <InstalledVersions = {1}> <UpdaterVersion = {2}> <UserMode = {3}>",
                              ClientParameters, InstalledVersions, UpdaterVersion, UserMode);
        }
    }
}
