// Stands in for the host's CProject and its static GetActiveProject. A pointer to it names the open
// Host.HostProject. Compiled into DxAPI.
using Host;

internal unsafe struct CProject
{
    public static CProject* GetActiveProject()
    {
        return (CProject*)DxClasses.Of(NativeHost.Project);
    }
}
