/*
 * Lists add, delete and update actions with fixed numeric values 0, 1 and 2.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    public enum PtiActionType
    {
        ActionAdd = 0,
        ActionDelete = 1,
        ActionUpdate = 2
    }
}
