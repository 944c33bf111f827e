// Stands in for the host's Methods, its exported functions for the DxAPI bridge: registering the
// managed helper the host calls back (report generation), and the edition check. Compiled into DxAPI.
using Host;

internal static class Methods
{
    /// <summary>The managed helper the host holds once the bridge is initialised.</summary>
    internal static DxAPI.NreDXClrHelperImpl ClrHelper;

    public static void InitNreBridge()
    {
        ClrHelper = new DxAPI.NreDXClrHelperImpl();
        NativeHost.Log("Host: DxAPI bridge initialised");
    }

    /// <summary>1 when the host runs the UCS edition.</summary>
    public static int DxIsUCSEdition()
    {
        HostMainFrame f = HostMainFrame.Current;
        return f != null && f.Edition == (int)ProductEdition.UCSEdition ? 1 : 0;
    }
}
