/*
 * Callback that shares a config set for an order type and returns a bool.
 */
namespace Solbetia.WpfControls.ViewModels.CCWOrderingSystem
{
    public delegate bool ShareConfigSetEvent(string configSetId, int orderType);
}
