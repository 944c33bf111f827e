// Stands in for the native host's NreLinkDataPort: a port of a device in the link data (a
// Host.HostPort).
using Host;

public unsafe struct NreLinkDataPort
{
    public CPortConfig* get_Config()
    {
        fixed (NreLinkDataPort* p = &this)
        {
            HostPort port = NativeHeap.Get<HostPort>(p);
            return port == null ? null : (CPortConfig*)NativeHeap.Ptr(port.Config);
        }
    }
}
