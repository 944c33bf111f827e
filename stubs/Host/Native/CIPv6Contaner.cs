// Stands in for the native host's CIPv6Contaner, the IPv6 addresses of a port (a
// Host.HostIpContainer); its IIPvContaner interface sits 40 bytes in.
using Host;

public unsafe struct CIPv6Contaner
{
    public CLinkLocalAddress* get_LinkLocalAddress()
    {
        fixed (CIPv6Contaner* p = &this)
        {
            HostIpContainer c = NativeHeap.Get<HostIpContainer>(p);
            return c == null || c.Family != 6 ? null : (CLinkLocalAddress*)NativeHeap.Ptr(c.LinkLocal);
        }
    }
}
