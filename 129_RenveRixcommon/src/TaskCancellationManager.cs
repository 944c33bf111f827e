using System.Linq;
using System.Threading;

namespace RenveRix.common
{
    /// <summary>
    /// A class that manages cancellation of task from within a thread
    /// </summary>
    public class TaskCancellationManager
    {
          /// <summary>
          /// Nothing in this class ever takes this lock, so reads and writes of the properties
          /// below are not synchronized here.
          /// </summary>
          private object Lock = new object();
          public TaskCancellationManager() 
          {
          }

        /// <summary>
        /// To allow nice cancellation of design synch ths autoevnt mayy be set to
        /// the designSync WorkerCompleted event, in order to allow receiving
        /// of event confirm
        /// </summary>
          public AutoResetEvent AutoResetEvent
          {
              // Stays null until someone assigns it, so callers must check it before calling Set
              // or WaitOne.
              get;
              set;
          }

          /// <summary>
          /// A quli way to catch a thread and simulate a suspend interupt/join
          /// </summary>
          public Thread MyThread
          {
              // The thread to track for cancellation. It is null until assigned and is not started
              // or joined by this class.
              get;
              set;
          }
    }
}
