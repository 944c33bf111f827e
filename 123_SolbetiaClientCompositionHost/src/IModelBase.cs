/*
 * Common shape of model objects: scope flag, parent model and bound device.
 */
namespace Solbetia.Client.CompositionHost
{
    public interface IModelBase
    {
        bool IsScope { get; }

        IModelBase Parent { get; set;  }

        IDevice Device { get; }
    }
}
