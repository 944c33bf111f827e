/*
 * A dispatcher that runs one background loop, draining RequestQueue into long-running tasks while
 * capping the number of in-flight requests at a configurable maximum, 350 unless global settings
 * say otherwise. A ManualResetEvent wakes the loop on Enqueue below the cap, Resume, Pause, Stop,
 * Shutdown, each unpaused timer tick, and completions that free a slot at the cap. Each started
 * request is subscribed to completion and progress events. On completion the counter is
 * decremented, the request leaves the pending map and the queue's running sets, and
 * PauseCompletedEvent or OnFinish may fire. A one-minute timer aborts pending requests when
 * nothing has started or progressed. Stop aborts pending requests and lets the loop invoke queued
 * ones in stopping mode past the cap, and Shutdown ends the loop.
 */
using NDEngine.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NDEngine.General.Managers
{
    public class RequestQueueManager
    {
        private RequestQueue _queue = new RequestQueue();
        private ManualResetEvent _resetEvt = new ManualResetEvent(false);
        /// <summary>
        /// Maps each started request to the time of its start or latest progress report. The timer
        /// uses these times to find stuck requests.
        /// </summary>
        Dictionary<IRequest, DateTime> _pendingRequests = new Dictionary<IRequest,DateTime>();
        private object _pendingLock = new object();
        private CancellationTokenSource _cts;
        private volatile bool _shutdown = false;
        private volatile bool _isRunning = false;
        private bool _stopping = false;
        public event EventHandler OnFinish;

        private volatile bool _isPaused = false;

        internal Action OnEnforceStop;
        public event Action PauseCompletedEvent;

        /// <summary>
        /// The number of dispatched requests not yet completed. It is always read and changed
        /// through Interlocked.
        /// </summary>
        private long _cnt;
        /// <summary>
        /// Static, so the value is shared by every instance. Each constructor overwrites it with
        /// the setting, and SetConcurrentRequests changes it for all instances.
        /// </summary>
        private static int _maxConcurrentRequests;

        public RequestQueueManager()
        {
            _maxConcurrentRequests = GlobalSettings.Instance.GetGlobalSetting<int>("MaxConcurrentRequests", 350);
        }

        /// <summary>
        /// Time of the most recent addition to the pending map or progress refresh. The timer
        /// compares it across ticks to detect a lack of progress.
        /// </summary>
        DateTime? latestAdded;

        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        public void Enqueue(IRequest req)
        {
            _queue.Enqueue(req);

            // At the cap no wake-up is needed, because a completion that drops the count below the
            // cap sets the event.
            if (Interlocked.Read(ref _cnt) < _maxConcurrentRequests)
            {
                _resetEvt.Set();
            }
        }

        /// <summary>
        /// Clears the paused flag. The loop task is created only when the loop is not already
        /// marked as running.
        /// </summary>
        public void Start()
        {
            _isPaused = false;

            if (!_isRunning)
            {
                _cts = new CancellationTokenSource();
                Task.Factory.StartNew(()=> {
                    Run(); 
                }, _cts.Token);
            }
        }

        public void Resume()
        {
            _isPaused = false;
            _resetEvt.Set();
        }

        public bool IsPaused()
        {
            return _isPaused;
        }

        /// <summary>
        /// Returns the previous value so the caller can restore it. The loop is not woken, so a
        /// raised cap takes effect on the next wake-up.
        /// </summary>
        public int SetConcurrentRequests(int num)
        {
            int previous = _maxConcurrentRequests;
            _maxConcurrentRequests = num;
            return previous;
        }

        private void Run()
        {
            if (_isRunning)
            {
                throw new InvalidOperationException("The request manager queue can be started only once");
            }

            _shutdown = false;

            // One minute serves both as the timer period and as the minimum age at which a pending
            // request can be aborted.
            TimeSpan onEnforceAbortTimeout = new TimeSpan(0, 1, 0);

            DateTime? lastReadLatestAddedVal = null;
            int? lastReadNumbeOfRequsts = null;

            // A request is aborted only when two consecutive unpaused ticks see the same
            // latestAdded and the same pending count, and the request has waited at least a
            // minute. Example: ticks one minute apart both see 5 pending and an unchanged
            // latestAdded, so each of those 5 that is at least a minute old is aborted with
            // EnforcedCompleted. The first tick only records the snapshot.
            Timer timer = new Timer((object cur) =>
            {
                _log.Warn("RequestQueueManager control timer is invoked ");

                if (!_isPaused)
                {
                    // The main policy to detect stuck requests
                    // If for previous on enforce timeout nothing was added 

                    List<IRequest> pending = null;
                    lock (_pendingLock)
                    {
                        if (latestAdded != null)
                        {
                            if (lastReadLatestAddedVal != null && lastReadLatestAddedVal == latestAdded &&
                                lastReadNumbeOfRequsts != null && lastReadNumbeOfRequsts == _pendingRequests.Count)
                            {
                                // there where not progress in queuem but available for progress, since pending < max concurrent
                                var curDt = DateTime.Now;
                                pending = _pendingRequests.Where(pair => (curDt - pair.Value) >= onEnforceAbortTimeout).Select(pair => pair.Key).ToList();
                            }

                            lastReadLatestAddedVal = latestAdded.Value;
                            lastReadNumbeOfRequsts = _pendingRequests.Count;
                        }
                    }

                    if (pending != null && pending.Any())
                    {
                        _log.Warn("Enforceing aboort stuck requests");

                        foreach (IRequest abortReq in pending)
                        {
                            _log.InfoFormat("Before Aborting request: <{0}>", abortReq.ToString());
                            abortReq.Abort();

                            (abortReq as BaseRequest)?.PostAbort(AsyncResult.ResultValue.EnforcedCompleted);

                            _log.InfoFormat("After Aborting request: <{0}>", abortReq.ToString());
                        }

                        _resetEvt.Set();
                    }
                    else
                    {
                        _resetEvt.Set();
                    }
                }
            }
            , this, onEnforceAbortTimeout, onEnforceAbortTimeout);

            _isRunning = true;
            while (!_shutdown)
            {
                // The event is reset right after waking, so the next WaitOne blocks until a new
                // Set. Meanwhile the inner loop drains as much as the cap allows.
                _resetEvt.WaitOne();
                _resetEvt.Reset();

                bool localIsStoping = _stopping; // Sampling the stopping state in one iteration

                // Draining stops when the manager is paused or shut down, the queue is empty, or
                // the cap is reached. The cap is ignored while stopping, so every queued request
                // gets invoked.
                while (!_isPaused && !_shutdown && (_queue.Count > 0 && (Interlocked.Read(ref _cnt) < _maxConcurrentRequests || localIsStoping)))
                {
                    // To serve the sends
                    IRequest req;
                    if (_queue.TryDequeue(out req))
                    {
                        // The handlers are attached before the task starts, so a fast completion
                        // is still observed and the counter decremented.
                        req.OnRequestCompleteEvent += req_OnRequestCompleteEvent;
                        req.OnNotifyProgress += req_onNotifyProgress;

                        Interlocked.Increment(ref _cnt);

                        bool requestHasStopped = false;
                        try
                        {
                            Task.Factory.StartNew(() =>
                            {
                                // Requests invoked in stopping mode never enter the pending map,
                                // so neither the timer nor StopPendingRequests aborts them.
                                if (!localIsStoping) // invikng for stopping should not change the state of the pending
                                {
                                    AddToPending(req);
                                }

                                req.Invoke(localIsStoping);
                            }, _cts.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
                        }
                        catch(Exception tex)
                        {
                            requestHasStopped = true;
                            _log.Error(tex.ToString());
                        }

                        // If scheduling throws, for example when _cts was cleared by Shutdown, the
                        // request is invoked in stopping mode on the loop thread instead.
                        if (requestHasStopped)
                        {
                            _log.Warn("Simulation stopping because exception for " + (req as BaseRequest)?.DiscoveryNode?.KeyForLog);

                            RemoveFromPending(req);
                            req.Invoke(true);
                        }
                    }
                }


                if (_shutdown)
                {
                    CloseTimer(ref timer);

                    _isRunning = false;
                    return;
                }
            }

            CloseTimer(ref timer);

            _isRunning = false;
        }

        /// <summary>
        /// Change(-1, -1) stops further callbacks before disposal, and the ref parameter clears the
        /// caller's variable.
        /// </summary>
        static private void CloseTimer(ref Timer timer)
        {
            if(timer == null)
            {
                return;
            }

            timer.Change(-1, -1);
            timer.Dispose();

            timer = null;
        }

        /// <summary>
        /// Dictionary.Add throws if the same request is already pending.
        /// </summary>
        private void AddToPending(IRequest req)
        {
            lock (_pendingLock)
            {
                latestAdded = DateTime.Now;
                _pendingRequests.Add(req, latestAdded.Value);
            }
        }

        private void RemoveFromPending(IRequest req)
        {
            lock (_pendingLock)
            {
                if (_pendingRequests.ContainsKey(req))
                {
                    _pendingRequests.Remove(req);
                }
            }

            // Also frees the request's slot in its queue group.
            _queue.NotifyFinish(req);
        }

        /// <summary>
        /// Keys are copied under the lock and aborted outside it, so completion handlers that take
        /// _pendingLock can run during the aborts. These requests finish as Canceled, not
        /// EnforcedCompleted.
        /// </summary>
        private void StopPendingRequests()
        {
            try
            {
                List<IRequest> abortReqs = new List<IRequest>();

                lock (_pendingLock)
                {
                    _log.Debug("Starting Abort iteration...");

                    abortReqs.AddRange(_pendingRequests.Keys);
                }
                
                foreach (IRequest abortReq in abortReqs)
                {
                    _log.DebugFormat("Before Aborting request: <{0}>", abortReq.ToString());
                    abortReq.Abort();

                    (abortReq as BaseRequest)?.PostAbort(AsyncResult.ResultValue.Canceled);

                    _log.DebugFormat("After Aborting request: <{0}>", abortReq.ToString());
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Wakes the loop so the drain stops. Running requests continue, and PauseCompletedEvent
        /// fires when the last of them completes.
        /// </summary>
        public void Pause()
        {
            _isPaused = true;
            _resetEvt.Set();
        }

        /// <summary>
        /// Runs on a separate task: it marks stopping, clears pause, wakes the loop, and then
        /// aborts the pending requests.
        /// </summary>
        public void Stop()
        {
            Task.Factory.StartNew(()=> {
                _stopping = true;
                _isPaused = false;

                _resetEvt.Set();

                StopPendingRequests();
            });
        }

        /// <summary>
        /// Canceling the token stops scheduled tasks that have not begun from running.
        /// </summary>
        public void Shutdown()
        {
            _shutdown = true;
            _resetEvt.Set(); // Enforce the exit of the loop

            _cts?.Cancel();
            _cts = null;
      }

        public int GetQueueItemsCount()
        {
            return _queue.Count;
        }

        private int GetPendingCount()
        {
            lock (_pendingRequests)
            {
                return _pendingRequests.Count;
            }
        }

        /// <summary>
        /// Refreshes the timestamp and latestAdded only for a request that is already pending, so
        /// an active request is not treated as stuck.
        /// </summary>
        private void req_onNotifyProgress(IRequest request)
        {
            if (request == null) { return; }

            lock (_pendingLock)
            {
                if (_pendingRequests.ContainsKey(request))
                {
                    _pendingRequests.Remove(request);
                    latestAdded = DateTime.Now;
                    _pendingRequests.Add(request, latestAdded.Value);
                }
            }
        }

        /// <summary>
        /// Detaches the handlers first, so each request is counted out once.
        /// </summary>
        private void req_OnRequestCompleteEvent(IRequest sender, bool isLastRequest )
        {
            sender.OnRequestCompleteEvent -= req_OnRequestCompleteEvent;
            sender.OnNotifyProgress -= req_onNotifyProgress;

            RemoveFromPending(sender);

            long localCount = Interlocked.Decrement(ref _cnt);

            System.Diagnostics.Trace.WriteLine(
                    string.Format("{0}: localCount={1}, _queue.Count={2} isLastRequest = {3} _isPaused={4} _pendingRequests={5}", 
                    (sender as BaseRequest)?.DiscoveryNode?.KeyForLog, localCount, _queue.Count, isLastRequest, _isPaused, GetPendingCount()));

            _log.Info(
                    string.Format("{0}: localCount={1}, _queue.Count={2} isLastRequest = {3} _isPaused={4} _pendingRequests={5}",
                    (sender as BaseRequest)?.DiscoveryNode?.KeyForLog, localCount, _queue.Count, isLastRequest, _isPaused, GetPendingCount()));

            if (PauseCompletedEvent != null && _isPaused && localCount == 0)
            {
                PauseCompletedEvent();
            }

            // Enforce the prcessing of the remaining queued requests
            if (localCount == _maxConcurrentRequests - 1 && _queue.Count > 0)
            {
                _resetEvt.Set();
            }
            else if( isLastRequest && OnFinish != null 
                && localCount == 0 && _queue.Count == 0)
            {
                _stopping = false;
                OnFinish(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Calls to this method are compiled only when the case-sensitive symbol Debug is defined.
        /// </summary>
        [System.Diagnostics.Conditional("Debug")]
        private void CheckParallelRequest(long requestCnt)
        {
            if (requestCnt < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
        }
    }
}
