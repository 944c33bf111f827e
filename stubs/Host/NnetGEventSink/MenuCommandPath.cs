// Stands in for the host's MenuCommandPath: 4 bytes holding the command's path as a CString (a host
// string handle, see Host.NativeHeap.NewString). The main window's handler reads and frees it.
public struct MenuCommandPath
{
    public int Path;
}
