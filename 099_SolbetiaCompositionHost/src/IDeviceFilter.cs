/*
 * Predicate interface that decides whether a given device passes a filter.
 */
namespace Solbetia.CompositionHost
{
    public interface IDeviceFilter
    {
        bool Filter(IDevice device);
    }
}
