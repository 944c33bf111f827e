// Stands in for the native engine's device function behind NreAPI's Device.IsLocationValid that the
// configuration converter (078) reads: a placed device's install location is kept valid by the host
// stand-in (it keeps no locations that go stale). Compiled into 153.
using Host;
using NreAPI;

internal static unsafe partial class NativeDevices
{
    internal static bool GetIsLocationValid(NreDevice* device)
    {
        return Dev(device) != null;
    }
}
