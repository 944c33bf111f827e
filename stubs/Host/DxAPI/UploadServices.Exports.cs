// Stands in for the host's exports behind DxAPI's UploadServices: the CCO sign-in state and the
// registration parameters the host keeps for each kind of logon. Compiled into DxAPI.
using Host;

internal static unsafe partial class Module1
{
    private static bool nonePriceListReset;

    internal static bool UploadServices_IsLoggedIn()
    {
        HostMainFrame f = HostMainFrame.Current;
        return f != null && f.LoggedIn;
    }

    /// <summary>After the next sign-in the price list is reset to none.</summary>
    internal static void UploadServices_ForceNonePLResetAfterLogin()
    {
        nonePriceListReset = true;
    }

    /// <summary>The registration of a logon kind: URL, web service URL, user name, password, time-out in
    /// seconds, CCO error correction. The stand-in host has never been registered: empty, 60 seconds.</summary>
    internal static bool UploadServices_GetRegisterParameters(int logonType, ref string url, ref string webServiceUrl,
        ref string userName, ref string password, ref int timeout, ref bool useErrorCorrection)
    {
        url = webServiceUrl = userName = password = "";
        timeout = 60;
        useErrorCorrection = false;
        return false;
    }
}
