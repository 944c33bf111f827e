/*
 * Holds the shared IServiceResolver, which only this assembly can set.
 */
namespace Solbetia.Foundation.WPF.Core.Composite
{
    public static class ServiceResolver
    {
        public static IServiceResolver Current { get; internal set; }
    }
}
