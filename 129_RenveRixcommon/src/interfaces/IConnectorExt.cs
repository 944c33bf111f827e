/*
 * Lets callers ask a connector to cancel an ongoing synchronization.
 */
namespace RenveRix.common.interfaces
{
    public interface IConnectorExt
    {
        void CancelSync();
    }
}
