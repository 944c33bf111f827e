/*
 * Runs an action on a long-running task, passing one static cancellation token shared by every
 * instance.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace NDEngine.Http
{
    public class InvokeWrapper
    {
        protected static CancellationToken _token;

        public void InvokeAsync(Action action)
        {
            Task.Factory.StartNew(action, _token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }
    }
}
