/*
 * Wraps task start, event set and wait, cancellation, thread priority and sleeping behind
 * IThreadingHelper, so callers reach these calls through one object.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JalreTix.Analytics.DataSender.interfaces;

namespace JalreTix.Analytics.DataSender
{
    public class ThreadingHelper : IThreadingHelper
    {
        public Task StartNewTask(TaskMethodDelegate taskMethodDlg, CancellationTokenSource token)
        {
            // A null token source gives a task that cannot be cancelled; LongRunning asks the
            // default scheduler for a dedicated thread rather than a pool thread.
            return Task.Factory.StartNew(() => taskMethodDlg(),
                token != null ? token.Token : CancellationToken.None,
                TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public void SetEvent(AutoResetEvent autoResetEvent)
        {
            autoResetEvent.Set();
        }

        public bool WaitOnEvent(AutoResetEvent autoResetEvent, int numSecondsToWait)
        {
            // Returns false if the event is not set within the time; 5 waits up to five seconds.
            return autoResetEvent.WaitOne(TimeSpan.FromSeconds(numSecondsToWait));
        }

        public void CancelToken(CancellationTokenSource token)
        {
            if (token != null)
                token.Cancel();
        }

        public void SetCurrentThreadPriority(ThreadPriority priority)
        {
            Thread.CurrentThread.Priority = priority;
        }

        public TaskStatus GetTaskStatus(Task task)
        {
            return task.Status;
        }

        public void Sleep(double numSecnods)
        {
            // Fractional seconds are allowed; 0.5 sleeps half a second.
            Thread.Sleep(TimeSpan.FromSeconds(numSecnods));
        }
    }
}
