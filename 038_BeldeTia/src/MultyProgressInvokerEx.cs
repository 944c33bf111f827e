/*
 * Runs a collection of service calls in parallel with a cap on concurrent tasks, while polling a
 * progress callback that can cancel the batch. Invoke creates a fresh instance, and InvokeInstance
 * wraps each unit in an unstarted Task and queues it. The polling loop then repeatedly starts the
 * next batch, sleeps 200 ms and reports progress. Each task runs InvokeBody, which stores its
 * result keyed by request and removes itself from the running list. The first error, whether from
 * a failed call or a cancel, is returned through the ref parameter along with the result
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ServiceModel;
using System.Diagnostics;
using BeldeTia.Contract;

namespace BeldeTia
{
    /// <summary>
    /// Describes one call. Function receives Message by reference along with Request, and its
    /// return value is stored under that Request. Message is a field because C# cannot pass a
    /// property by ref. Channel is aborted on cancel.
    /// </summary>
    public class ProgressInvokerUnitEx<TChannel, TMessaging, TRequest, TResult> where TChannel : class where TMessaging : class where TRequest : class where TResult : class
    {
        public ClientBase<TChannel> Channel { get; set; }
        public TMessaging Message;
        public TRequest Request { get; set; }
        public delegate TResult InvokeMethod(ref TMessaging msg, TRequest rq);
        public InvokeMethod Function;
    }

    public class MultyProgressInvokerEx<TChannel, TMessaging, TRequest, TResult> where TChannel : class where TMessaging : class where TRequest : class where TResult : class
    {



        private class TaskUnit
        {
            internal Task Task { get; set; }
            internal ProgressInvokerUnitEx<TChannel, TMessaging, TRequest, TResult> ProgressInvokerUnit { get; set; }
        }

        /// <summary>
        /// Callers lock the instance around pops, emptiness checks and removals, because worker
        /// tasks drop units while the polling loop runs. Units are added only before any task
        /// starts.
        /// </summary>
        private class TaskUnitCompond
        {
            public bool IsEmpty()
            {
                return (_RunningUnits.Count == 0 && _QueuedUnits.Count == 0);
            }

            public LinkedList<TaskUnit> PopRequests()
            {
                LinkedList<TaskUnit> res = new LinkedList<TaskUnit>();
                // Moves queued units to running while the running count is at most _countLimit.
                // For example, with 4 running and 10 queued it moves 2, leaving 6 running.
                while (_RunningUnits.Count <= _countLimit)
                {
                    if (_QueuedUnits.Count == 0)
                    {
                        break;
                    }
                    TaskUnit unit = _QueuedUnits.First.Value;
                    _QueuedUnits.RemoveFirst();
                    _RunningUnits.AddLast(unit);
                    res.AddLast(unit);
                }
                return res;
            }

            public void AddUnit(TaskUnit unit)
            {
                _QueuedUnits.AddLast(unit);
            }

            public void DropRunningUnit(TaskUnit unit)
            {
                if (_RunningUnits.Contains(unit))
                {
                    _RunningUnits.Remove(unit);
                }
            }

            /// <summary>
            /// Used on cancel. Queued units are discarded so they never start, and a copy of the
            /// running list is returned so channels can be aborted outside the lock.
            /// </summary>
            public LinkedList<TaskUnit> GetRunningRequestsAndClearQueuedList()
            {
                LinkedList<TaskUnit> res = new LinkedList<TaskUnit>(_RunningUnits);
                _QueuedUnits.Clear();
                return res;
            }

            private LinkedList<TaskUnit> _RunningUnits = new LinkedList<TaskUnit>();
            private LinkedList<TaskUnit> _QueuedUnits = new LinkedList<TaskUnit>();
            private readonly int _countLimit = 5;
        }

        public ProgressCallbackMethod ProgressCallBack { get; set; }
        private volatile int _numOfRunningInstances;
        private volatile CommunicationError _communicationError;
        private void InvokeBody(TaskUnit taskUnit) 
        {
            try
            {
                TResult res = taskUnit.ProgressInvokerUnit.Function(ref taskUnit.ProgressInvokerUnit.Message, taskUnit.ProgressInvokerUnit.Request);
                lock (_res)
                {
                    // Only the first result per request key is kept, so two units sharing one
                    // Request object give a single entry.
                    if (!_res.ContainsKey(taskUnit.ProgressInvokerUnit.Request))
                    {
                        _res[taskUnit.ProgressInvokerUnit.Request] = res;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.StackTrace);
                CommunicationError err = new CommunicationError();
                ParseExeption(ex, err);
                // The first error wins, so a later failure caused by aborting a channel leaves the
                // cancel error in place.
                if (_communicationError == null)
                {
                    _communicationError = err;
                }
            }
            finally
            {
                // Removing the unit in finally takes it off the running list on success or
                // failure, which lets the polling loop see the set as empty and return.
                lock (_TaskUnits)
                {
                    _TaskUnits.DropRunningUnit(taskUnit);
                }
            }
        }

        private volatile Dictionary<TRequest, TResult> _res = new Dictionary<TRequest, TResult>();
        private volatile TaskUnitCompond _TaskUnits = new TaskUnitCompond();
        public void InvokeInstance(ICollection<ProgressInvokerUnitEx<TChannel, TMessaging, TRequest, TResult>> reqCollection)
        {
            _numOfRunningInstances = 1; // prevent non-active status
            string displayMsg;
            // Built from the first unit's channel host, so that unit's Channel and endpoint must
            // be non-null.
            displayMsg  = "Sending requests to " + reqCollection.ElementAt(0).Channel.Endpoint.Address.Uri.Host    + "...";
            _numOfRunningInstances = reqCollection.Count(); 
            foreach (ProgressInvokerUnitEx<TChannel, TMessaging, TRequest, TResult> rq in reqCollection)
            {
                TaskUnit newTaskUnit = new TaskUnit{ProgressInvokerUnit = rq};
                // Tasks are created unstarted; PopRequests decides when each one starts, which
                // enforces the concurrency cap.
                newTaskUnit.Task = new Task(() => InvokeBody(newTaskUnit));
                _TaskUnits.AddUnit(newTaskUnit);               
            }


            bool CancelSet = false;
            while (true)
            {
                bool isEmpty = true;
                lock (_TaskUnits)
                {
                    isEmpty = _TaskUnits.IsEmpty();
                }
               
                if (isEmpty)
                {
                    break;
                }
                LinkedList<TaskUnit> tasks = null;
                lock (_TaskUnits)
                {
                     tasks = _TaskUnits.PopRequests();
                }

                if (tasks == null)
                {
                    break;
                }
                
                foreach (TaskUnit task in tasks)
                {
                    task.Task.Start();     
                }
                // The loop ends only when nothing is queued or running, so after a cancel it keeps
                // polling and showing the abort message until the aborted calls finish.
                Thread.Sleep(200);
                bool cancelValue = false;
                if (ProgressCallBack != null)
                {
                    ProgressCallBack(displayMsg, ref cancelValue);                                       
                }

                if (CancelSet)
                {
                    continue;   
                }
               
                if (cancelValue)
                {   
                    if (!CancelSet)
                    {
                        CancelSet = true;
                        displayMsg = "Aborting request...";
                        CommunicationError err = new CommunicationError {
                            HasBeenCanceled = true
                        };
                        if (_communicationError == null)
                        {
                            _communicationError = err;
                        }
                        LinkedList<TaskUnit> ClearTasks = null;
                        lock (_TaskUnits)
                        {
                            ClearTasks = _TaskUnits.GetRunningRequestsAndClearQueuedList();
                        }
                        foreach (TaskUnit task in ClearTasks)
                        {
                            try
                            {
                                // Aborting makes the pending call fail, which InvokeBody catches.
                                // Exceptions from the abort itself are only traced.
                                task.ProgressInvokerUnit.Channel.Abort();
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine(ex.StackTrace);
                            }
                        }
                    }
                }
            }
        }

        private static void ParseExeption(Exception e, CommunicationError err)
        {
            Extensions.ParseExeption(e, err);
            return;
        }

        /// <summary>
        /// Returns null with err null for a null or empty collection. Otherwise it returns results
        /// only for calls that completed, so failed or cancelled requests are missing keys.
        /// </summary>
        public static Dictionary<TRequest, TResult> Invoke(ProgressCallbackMethod progressCallBack, ICollection<ProgressInvokerUnitEx<TChannel, TMessaging, TRequest, TResult>> reqCollection, ref CommunicationError err)
        {
            err = null;

            if (reqCollection == null)
            {
                return null;
            }

            if (reqCollection.Count == 0)
            {
                return null;
            }

            MultyProgressInvokerEx<TChannel, TMessaging, TRequest, TResult> self = new MultyProgressInvokerEx<TChannel, TMessaging, TRequest, TResult>();
            self.ProgressCallBack = progressCallBack;
            self.InvokeInstance(reqCollection);
            err = self._communicationError;
            self._communicationError = null;
            return self._res;
        }
    }
}
