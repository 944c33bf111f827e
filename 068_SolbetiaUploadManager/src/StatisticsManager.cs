/*
 * Queues tracking records (a name, a data string and a version) and sends them one at a time on a
 * dedicated worker thread through DdsServiceImpl. Pending records are mirrored in a JSON file
 * under the common application data folder, so unsent records survive a restart. SendStatistics
 * adds work, the constructor reloads the file and starts the thread, and Shutdown stops it. The
 * queue and the persisted list hold the same object references, and each change to the list
 * rewrites the whole file under _lockObj. A failed send or a missing network parks the worker
 * until a one-shot two-minute timer wakes it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using DDS;
using log4net;
using Newtonsoft.Json;
using UpdaterServiceSetting;

namespace Solbetia.UploadManager
{
    public class StatisticsData
    {
        public string EventName { get; set; }
        public string DiscoveryName { get; set; }
        public string Desc { get; set; }
        public string Date { get; set; }
    }

    [DebuggerDisplay("Name {Name} Data {DataStr} Version {Version}")]
    public class StatisticsRequestInfo
    {
        public string Name { get; set; }
        public string DataStr { get; set; }
        public int Version { get; set; }

        public StatisticsRequestInfo(string name, string dataStr, int version)
        {
            Name = name;
            DataStr = dataStr;
            Version = version;
        }
    }

    public class StatisticsManager
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Keeps the sending order; the head item is removed only after a successful send, so a
        /// failing item holds back every item behind it.
        /// </summary>
        private readonly ConcurrentQueue<StatisticsRequestInfo> _pendingsQueue = new ConcurrentQueue<StatisticsRequestInfo>();
        /// <summary>
        /// Manual reset, so a Set made while the worker is busy stays set and is seen at the next
        /// WaitOne.
        /// </summary>
        private readonly ManualResetEvent _resetEvent = new ManualResetEvent(initialState: false);
        private volatile bool _shutdown;

        /// <summary>
        /// Holds the same references as the queue, so Remove after a send finds the item by
        /// reference even though StatisticsRequestInfo does not override Equals.
        /// </summary>
        private readonly List<StatisticsRequestInfo> _persistList = new List<StatisticsRequestInfo>();

        private readonly object _lockObj = new object();
        private TimeSpan _timerTimeSpan = new TimeSpan(0,2,0); // 2 minutes
        /// <summary>
        /// Non-null while a retry is scheduled; AddItem then does not wake the worker, so new
        /// records wait for that retry.
        /// </summary>
        private Timer _retryTimer;
        private readonly string _persistPath;

        public IWebProxy Proxy { get; set; }
        public DdsRequest DdsRequestParams { get; set; }

        public StatisticsManager()
        {
            // Backslashes are swapped for the platform separator so the relative part also works
            // where the separator differs.
            _persistPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Solbetia\NewUpdater\PersistStatisticsData".Replace('\\', Path.DirectorySeparatorChar));

            if (File.Exists(_persistPath))
            {
                var data = File.ReadAllText(_persistPath);
                // A file holding the JSON literal null deserializes to null, hence the fallback to
                // an empty list.
                _persistList = JsonConvert.DeserializeObject<List<StatisticsRequestInfo>>(data) ?? new List<StatisticsRequestInfo>();

                foreach (var item in _persistList)
                {
                    _pendingsQueue.Enqueue(item);
                }

                // Wakes the worker at once so the reloaded records are sent.
                _resetEvent.Set();
            }
            
            // The thread is not marked as background, so it keeps the process alive until Shutdown
            // ends its loop.
            var thread = new Thread(StatisticsManagerThread);
            thread.Start();
        }

        public void Shutdown()
        {
            _log.InfoFormat("Statistics manger shutdown!");
            _shutdown = true;
            // Wakes a worker blocked in WaitOne so it can see the flag and leave.
            _resetEvent.Set();
        }

        public void SendStatistics(string name, string data, int version)
        {
            var statisticsRequestInfo = new StatisticsRequestInfo(name, data, version);
            AddItem(statisticsRequestInfo);
        }

        private void AddItem(StatisticsRequestInfo statisticsRequestInfo)
        {
            lock(_lockObj)
            {
                _pendingsQueue.Enqueue(statisticsRequestInfo);
                _persistList.Add(statisticsRequestInfo);
                var data = JsonConvert.SerializeObject(_persistList);
                File.WriteAllText(_persistPath, data);
            }

            if (_retryTimer == null)
            {
                _resetEvent.Set();
            }
        }

        private void OnTimeElapsed(object state)
        {
            _log.Info("Retry times elapsed!");
            _resetEvent.Set();
        }

        private void KillRetryTimer()
        {
            if (_retryTimer != null)
            {
                _retryTimer.Dispose();
                _retryTimer = null;
            }
        }

        private void StatisticsManagerThread()
        {
            try
            {
                while (!_shutdown)
                {
                    _resetEvent.WaitOne();
                    // Clears only the signal that woke the worker; any Set made later while the
                    // queue drains leaves the event set for the next pass.
                    _resetEvent.Reset();
                    // Any scheduled retry is dropped because the worker is about to try now.
                    KillRetryTimer();

                    while (!_shutdown && _pendingsQueue.Count > 0)
                    {
                        if (!NetworkInterface.GetIsNetworkAvailable())
                        {
                            _log.WarnFormat("No network access - will retry after {0} seconds.", _timerTimeSpan.TotalSeconds);
                            // A period of TimeSpan.Zero makes the timer fire once, two minutes
                            // from now.
                            _retryTimer = new Timer(OnTimeElapsed, null, _timerTimeSpan, TimeSpan.Zero);
                            break;
                        }

                        StatisticsRequestInfo statisticsRequestInfo;
                        // Peek rather than dequeue, so the item stays queued and persisted unless
                        // the send succeeds.
                        bool ret = _pendingsQueue.TryPeek(out statisticsRequestInfo);
                        if (!ret)
                        {
                            _log.Error("Fail to peek from pending queue");
                            break;
                        }

                        IDds dds = new DdsServiceImpl(Proxy);
                        if (dds.SendTrackingInformation(DdsRequestParams, statisticsRequestInfo.Name, statisticsRequestInfo.DataStr, statisticsRequestInfo.Version))
                        {
                            // Only this thread dequeues, so the item taken here is the one just
                            // peeked.
                            _pendingsQueue.TryDequeue(out statisticsRequestInfo);
                            lock(_lockObj)
                            {
                                _persistList.Remove(statisticsRequestInfo);
                                var data = JsonConvert.SerializeObject(_persistList);
                                File.WriteAllText(_persistPath, data);
                            }
                        }
                        else
                        {
                            // The send failed; the item stays at the head and the timer wakes the
                            // worker in two minutes.
                            _retryTimer = new Timer(OnTimeElapsed, null, _timerTimeSpan, TimeSpan.Zero);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception in queue - initiating shutdown. <Exception = {0}>", ex);
                // Sets the shutdown flag, so the outer loop is not re-entered and the thread ends.
                Shutdown();
            }
        }
    }
}
