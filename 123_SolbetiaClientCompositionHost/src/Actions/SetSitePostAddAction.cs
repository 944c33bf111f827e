/*
 * Post-add hook that sets the new device's underlying Site to the parent's underlying device.
 */
using NreAPI;

namespace Solbetia.Client.CompositionHost.Actions
{
    public class SetSitePostAddAction : IPostAddAction
    {
        public void OnPostAdd(IDevice newDevice, IDevice parentDevice)
        {
            newDevice.SourceDevice.Site = parentDevice.SourceDevice;
        }
    }
}
