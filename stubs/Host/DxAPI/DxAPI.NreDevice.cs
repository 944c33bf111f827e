// Stands in for the host's native device class DxAPI's device container points at (declared in the
// DxAPI namespace of the native code); the pointer names a Host.HostDevice.
namespace DxAPI
{
    public struct NreDevice
    {
    }
}
