// Stands in for the host's validation of a device as DxAPI asks for it: a device the engine holds
// valid is marked validated now (its "LastValidationTime" attribute of the "Asset Management" group, as
// NreAPI writes it); any other fails. Compiled into DxAPI.
using System;
using System.Globalization;
using Host;

internal static unsafe partial class Module1
{
    internal static ValidateAllHelper.ValidationResults ValidateDeviceInternal(ElterixDevice* device, bool silent, IntPtr parent)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(device);
        if (d == null || d.Entry == null || !d.ErrorPrevention.IsValid) return ValidateAllHelper.ValidationResults.validFailed;
        d.AddAttribute("Asset Management/LastValidationTime", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
        return ValidateAllHelper.ValidationResults.validSucceded;
    }
}
