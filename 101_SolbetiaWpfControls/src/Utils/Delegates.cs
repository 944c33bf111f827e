/*
 * Callback signatures for validating devices, opening a configuration, replacing devices and
 * collecting device ids. DelegateOpenConfiguration reports validity through its out parameter.
 */
using System.Collections.Generic;

using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Model.ValidateConfiguration;

namespace Solbetia.WpfControls.Utils
{
    public delegate Dictionary<int, bool> DelegateValidateDevices(List<ValidateDevice> devices, bool bExpand, bool bSilent);
    public delegate bool DelegateOpenConfiguration(int devGObjId, out bool bIsValid);
    public delegate bool DelegateReplaceDevices(Dictionary<BaseDevice, BaseDevice> replaceDevices);
    public delegate bool DelegateGetDeviceGObjIds(List<int> devGObjIds);
}
