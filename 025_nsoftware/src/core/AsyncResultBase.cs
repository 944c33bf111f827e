/*
 * Holds the caller state and completion flags of an asynchronous operation as an IAsyncResult. The
 * connect and receive result types extend it. Their worker threads set isCompleted directly before
 * invoking the callback.
 */
using System;

namespace nsoftware.core
{

    internal class AsyncResultBase : IAsyncResult
    {
        internal AsyncResultBase(object state)
        {
            this.state = state;
        }

        internal AsyncResultBase(object state, bool completedSynchronously) : this(state) 
        {
            this.completedSynchronously = completedSynchronously;
        }

        internal AsyncResultBase(object state, bool completedSynchronously, bool isCompleted) : this(state, completedSynchronously) 
        {
            this.isCompleted = isCompleted;
        }

        public object AsyncState
        {
            get { return state; }
        }

        public bool CompletedSynchronously
        {
            get { return completedSynchronously; }
        }

        public bool IsCompleted
        {
            get { return isCompleted; }
        }

        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get { return null; }
        }

        /// <summary>
        /// Internal rather than private, so the worker classes can mark completion after the result
        /// has been constructed.
        /// </summary>
        internal object state;
        internal bool completedSynchronously;
        internal bool isCompleted;
    }
}
