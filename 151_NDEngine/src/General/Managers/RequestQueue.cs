/*
 * A thread-safe queue that holds unlimited requests in one FIFO list and limited requests in
 * per-limit FIFO lists, grouped by their declared maximum parallel count. TryDequeue takes a
 * limited request only while its group has fewer running requests than the limit, and records it
 * as running. NotifyFinish must be called when a request ends, or its slot stays occupied. All
 * state is guarded by one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.General.Managers
{
    public class RequestQueue
    {
        private object lockObject = new object();

        private LinkedList<IRequest> mainRequests = new LinkedList<IRequest>();
        /// <summary>
        /// Keyed by the limit value, so every request with the same MaxNumOfParallerRequests shares
        /// one queue and one running set, even if the requests are unrelated.
        /// </summary>
        private Dictionary<int, LinkedList<IRequest>> requestsPerSize = new Dictionary<int, LinkedList<IRequest>>();
        /// <summary>
        /// Holds only limited requests that were dequeued and not yet reported through
        /// NotifyFinish.
        /// </summary>
        private Dictionary<int, HashSet<IRequest>> runningRequests = new Dictionary<int, HashSet<IRequest>>();
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Counts queued requests only. Dequeued requests that are still running are not included.
        /// </summary>
        public int Count
        {
            get
            {
                lock (lockObject)
                {
                    int ret = mainRequests.Count;
                    foreach (var pair in requestsPerSize)
                    {
                        if(pair.Value != null)
                        {
                            ret += pair.Value.Count;
                        }
                    }
                    return ret;
                }
            }
        }

        public void Enqueue(IRequest req)
        {
            if(req == null) { return; }

            lock (lockObject)
            {
                // A null limit means the request is unrestricted and goes to the main list.
                int? maxParallel = req.MaxNumOfParallerRequests;

                if (maxParallel.HasValue)
                {
                    LinkedList<IRequest> qForSpecReuquest = null;
                    if (!requestsPerSize.TryGetValue(maxParallel.Value, out qForSpecReuquest))
                    {
                        qForSpecReuquest = new LinkedList<IRequest>();
                        requestsPerSize.Add(maxParallel.Value, qForSpecReuquest);
                    }

                    qForSpecReuquest.AddLast(req);
                    _log.Info(string.Format("{0}: add limited request", maxParallel.Value));
                }
                else
                {
                    mainRequests.AddLast(req);
                }
            }
        }

        public bool TryDequeue(out IRequest req)
        {
            req = null;
            // 3 is a large number of new managed request but small enough not to block 
            int maxToTake = new Random().Next(1, 3);

            lock (lockObject)
            { 
                // Process requests with limited number of parallel requests firts
                // But not always - otherwise requests with form limited number could start as the only ones
                if (maxToTake == 2 || !mainRequests.Any())
                {
                    // Dictionary iteration order decides which group is tried first. The first
                    // group with a free slot supplies exactly one request.
                    foreach (var pair in requestsPerSize)
                    {
                        if (pair.Value != null && pair.Value.Any())
                        {
                            HashSet<IRequest> runReqs = null;
                            if (!runningRequests.TryGetValue(pair.Key, out runReqs))
                            {
                                runReqs = new HashSet<IRequest>();
                                runningRequests.Add(pair.Key, runReqs);
                            }

                            // Example with limit 2: when two requests of that group are running,
                            // the group is skipped until NotifyFinish frees one. A limit of 0 or
                            // less never releases a request.
                            if (runReqs.Count < pair.Key)
                            {
                                req = pair.Value.First();
                                pair.Value.RemoveFirst();

                                if (!runReqs.Contains(req))
                                {
                                    runReqs.Add(req);
                                }

                                break;
                            }
                        }
                    }
                }

                // Falls back to the main list when the limited groups were not consulted or had no
                // free slot.
                if (req == null && mainRequests.Any())
                {
                    req = mainRequests.First();
                    mainRequests.RemoveFirst();
                }
            }

            return req != null;
        }

        /// <summary>
        /// Removes the request from every running set. An unknown request, or one from the main
        /// list, changes nothing.
        /// </summary>
        public void NotifyFinish(IRequest request)
        {
            lock (lockObject)
            {
                foreach (var pair in runningRequests)
                {
                    if (pair.Value != null && pair.Value.Contains(request))
                    {
                        pair.Value.Remove(request);
                    }
                }
            }
        }
    }

}
