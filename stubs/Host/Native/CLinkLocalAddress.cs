// Stands in for the native host's CLinkLocalAddress: the IPv6 link-local address of a port and
// whether it is shown. A pointer to it names the container's Host.HostAddress.
using Host;
using psmisc;

public unsafe struct CLinkLocalAddress
{
    private HostIpContainer Owner(out HostAddress address)
    {
        fixed (CLinkLocalAddress* p = &this)
        {
            address = NativeHeap.Get<HostAddress>(p);
            HostAddress a = address;
            HostProject project = NativeHost.Project;
            if (project == null || a == null) return null;
            foreach (HostDevice d in project.Devices)
                foreach (HostPort port in d.Ports)
                    if (port.Config.IPv6.LinkLocal == a) return port.Config.IPv6;
            return null;
        }
    }

    public UString* get_Address()
    {
        HostAddress a;
        Owner(out a);
        return UString.Make(a == null ? "" : a.Address);
    }

    public bool get_ShowLinkLocalAddress()
    {
        HostAddress a;
        HostIpContainer c = Owner(out a);
        return c != null && c.ShowLinkLocal;
    }

    public void set_ShowLinkLocalAddress(bool value)
    {
        HostAddress a;
        HostIpContainer c = Owner(out a);
        if (c != null) c.ShowLinkLocal = value;
    }
}
