/*
 * Contract for a request that runs through Invoke, can be aborted, reports progress and signals
 * completion with a bool flag. It may optionally cap parallelism.
 */
namespace NDEngine
{
    public interface IRequest
    {
        event System.Action<IRequest, bool> OnRequestCompleteEvent;
        void Invoke(bool stop);
        void Abort();
        event System.Action<IRequest> OnNotifyProgress;

        int? MaxNumOfParallerRequests { get; }
    }
}
