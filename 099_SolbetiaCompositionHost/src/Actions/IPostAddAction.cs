/*
 * Hook interface that receives a newly added device together with its parent device.
 */
using NreAPI;

namespace Solbetia.CompositionHost.Actions
{
    public interface IPostAddAction
    {
        void OnPostAdd(IDevice newDevice, IDevice parentDevice);
    }
}
