// Stands in for the native host's CIPAddressValidator: checks addresses of one family (here it
// answers the family's longest prefix). A pointer to it names a Host.HostIpContainer.
using Host;

public unsafe struct CIPAddressValidator
{
    public int get_MaxPrefix()
    {
        fixed (CIPAddressValidator* p = &this)
        {
            HostIpContainer c = NativeHeap.Get<HostIpContainer>(p);
            return c == null ? -1 : c.MaxPrefix;
        }
    }
}
