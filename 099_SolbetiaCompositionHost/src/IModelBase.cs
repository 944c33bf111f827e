/*
 * Model contract exposing its device, a settable parent model and whether it is a scope.
 */
namespace Solbetia.CompositionHost
{
    public interface IModelBase
    {
        bool IsScope { get; }
        IModelBase Parent { get; set; }

        IDevice Device { get; }
    }
}
