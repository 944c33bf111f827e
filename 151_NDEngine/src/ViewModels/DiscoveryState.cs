/*
 * Lists the states of a discovery run, from idle through running, pausing or stopping, to
 * completed.
 */
using NDEngine.Utils;

namespace NDEngine.ViewModels
{
    public enum DiscoveryState
    {
        Idle,
        Recovered,
        Running,
        Stopping,
        Stopped,
        Pausing,
        Paused,
        Completed
    }
}
