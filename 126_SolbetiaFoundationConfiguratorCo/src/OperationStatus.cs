/*
 * Outcome of an operation: completed, partly completed or failed.
 */
namespace Solbetia.Foundation.Configurator.Contract
{
    public enum OperationStatus
    {
        Completed,
        PartiallyCompleted,
        Failed
    }
}
