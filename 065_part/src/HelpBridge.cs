using JalreTix;

/// <summary>
/// The help system's (028 DaldeTix) hooks as the glue sets them (InitializeHelpEvents): its errors go
/// to the default log, and a help window about to open turns the host's old help off.
/// </summary>
internal class HelpBridge
{
    public void LogError(object obj)
    {
        if (obj != null)
        {
            ElterixLogger.Instance.DefaultLogger.WriteError(obj);
        }
    }

    public void DisableHelp(bool flag)
    {
        DxAPI.Application.DisableHelp(flag);
    }
}
