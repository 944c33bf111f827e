using System.Threading;
using System.Threading.Tasks;

namespace JalreTix.Analytics.DataSender.interfaces
{
    /// <summary>
    /// Parameterless work item run by StartNewTask.
    /// </summary>
    public delegate void TaskMethodDelegate();
    public interface IThreadingHelper
    {
        /// <summary>
        /// Start a new Task that will run taskMethodDlg
        /// </summary>
        /// <param name="taskMethodDlg">the method to run</param>
        /// <param name="token">task cancelation token. can initialized to null</param>
        /// <returns>new task created</returns>
        Task StartNewTask(TaskMethodDelegate taskMethodDlg, CancellationTokenSource token);

        /// <summary>
        /// Signals the event so that a thread blocked in WaitOnEvent wakes before its timeout.
        /// </summary>
        void SetEvent(AutoResetEvent autoResetEvent);

        /// <summary>
        /// wait until event is set or time outs
        /// </summary>
        /// <param name="autoResetEvent">object representing the event</param>
        /// <returns>true if the event raised, false if the function released on timeout</returns>
        bool WaitOnEvent(AutoResetEvent autoResetEvent, int numSecondsToWait);
        
        /// <summary>
        /// cancel task
        /// </summary>
        /// <param name="token">task cancelation token. can initialized to null</param>
        void CancelToken(CancellationTokenSource token);

        /// <summary>
        /// set current thread proiority
        /// </summary>
        void SetCurrentThreadPriority(ThreadPriority priority);

        /// <summary>
        /// get current status of task
        /// </summary>
        TaskStatus GetTaskStatus(Task task);

        /// <summary>
        /// put the thread in sleep mode for a given anount of time
        /// </summary>
        void Sleep(double numSecnods);
    }
}
