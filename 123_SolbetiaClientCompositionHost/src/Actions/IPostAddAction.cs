/*
 * Defines a hook run after a device is attached beneath a parent.
 */
using NreAPI;

namespace Solbetia.Client.CompositionHost.Actions
{
    public interface IPostAddAction
    {
        void OnPostAdd(IDevice newDevice, IDevice parentDevice);
    }
}
