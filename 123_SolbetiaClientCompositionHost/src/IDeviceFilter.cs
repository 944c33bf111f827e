/*
 * Predicate that decides whether a device belongs in a filtered collection.
 */
namespace Solbetia.Client.CompositionHost
{
    public interface IDeviceFilter
    {
        bool Filter(IDevice device);
    }
}
