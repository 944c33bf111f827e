/*
 * An empty abstract base; only subclasses can call its protected constructor.
 */
namespace Solbetia.Foundation.Configurator.Contract
{
    public abstract class Requirement
    {
        protected Requirement()
        {
        }
    }
}
