/*
 * Post-add hook that sets the new device's underlying source device Site to the parent's source
 * device.
 */
using NreAPI;

namespace Solbetia.CompositionHost.Actions
{
    public class SetSitePostAddAction : IPostAddAction
    {
        public void OnPostAdd(IDevice newDevice, IDevice parentDevice)
        {
            newDevice.SourceDevice.Site = parentDevice.SourceDevice;
        }
    }
}
