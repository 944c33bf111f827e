// Stands in for the native engine's NreOrderInfoHelper behind NreAPI's Device.SetOrderVal: the CCW
// order/estimate/quote a device was uploaded in, kept as the device's attributes (saved with the project).
using System.Globalization;
using Host;
using NreAPI;

internal static unsafe partial class NativeDevices
{
    internal const string OrderTypeAttr = "CCW Order Type";
    internal const string OrderIdAttr = "CCW Config Set ID";
    internal const string OrderAccessKeyAttr = "CCW Access Key";

    internal static bool SetOrderVal(NreDevice* device, int type, string configSetId, string accessKey)
    {
        HostDevice d = Dev(device);
        if (d == null) return false;
        d.AddAttribute(OrderTypeAttr, type.ToString(CultureInfo.InvariantCulture));
        d.AddAttribute(OrderIdAttr, configSetId ?? "");
        d.AddAttribute(OrderAccessKeyAttr, accessKey ?? "");
        return true;
    }
}
