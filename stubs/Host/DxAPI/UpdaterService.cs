// Stands in for the host's UpdaterService, its link to the updater service: tracking information is
// handed to the host's usage tracker, and the updater's version and library database are reported.
// Compiled into DxAPI.
using Host;

internal static class UpdaterService
{
    public static void SendTrackingInformation(string name, string data, int version)
    {
        if (NativeHost.UsageTracker != null) NativeHost.UsageTracker.TrackCustomData(name, data);
        NativeHost.Log("Host: tracking " + name + " (v" + version + ")");
    }

    public static bool GetDxUpadterInfo(ref string updaterVersion, ref string dbType)
    {
        updaterVersion = typeof(UpdaterService).Assembly.GetName().Version.ToString();
        dbType = NativeHost.LibraryDatabase;
        return true;
    }
}
