/*
 * Polls a server for the status of transactions that are still in progress and writes the results
 * into the engine's transaction table. At construction it scans that table and queues a status
 * request for each row whose CDS status or IPv6 status still needs watching, then starts a
 * WinForms timer if anything was queued. Each tick sends every queued request. Each request
 * reports back through ProcessResponse, which takes it out of the queue, stores the new status,
 * and re-queues it while the status still needs watching. The tick then rescans finished rows and
 * either asks for missing IPv6 reports or raises a download event for at most one row.
 */
using JalreTix;
using JalreTix.interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using Solbetia.PartnerServices.CDS.IAppInterface;

namespace CDSAPI.CDSRequests
{
    class CDSAsyncReqManager : IDisposable
    {
        private static readonly ILogger _log = ElterixLogger.Instance.DefaultLogger;

        private CDSAsyncRequestQueue _queue;
        private CDSLogWindow _logWindow;

        /// <summary>
        /// A WinForms timer raises Tick on the thread whose message loop created it, so polling
        /// needs a running message loop on that thread.
        /// </summary>
        private System.Windows.Forms.Timer _timer;

        /// <summary>
        /// Both stay null when no CurrentEngine exists at construction, and every public entry
        /// point below then returns early.
        /// </summary>
        private CDSEngine _engine;
        private CDSDBManager _dbManager;

        public bool LockDownloadTransaction { get; set; }

        public CDSAsyncReqManager(int interval)
        {
            LockDownloadTransaction = false;
            Init(interval);
        }

        ~CDSAsyncReqManager()
        {
            try
            {
                // The engine and database manager are shared and the timer belongs to the UI
                // thread, so nothing is released from the finalizer thread.
            }
            catch
            {

            }
        }

        private void Init(int interval)
        {
            _queue = new CDSAsyncRequestQueue();
            _timer = new System.Windows.Forms.Timer();
            // The interval is given in seconds, so 30 becomes 30000 ms; a value below 1 makes the
            // Interval setter throw ArgumentOutOfRangeException.
            _timer.Interval = interval * 1000;
            _timer.Tick += _timer_Tick;

            _engine = CDSEngine.CurrentEngine;
            if (_engine != null)
            {
                _dbManager = _engine.DBManager;
            }

            // This can start the timer on its own when the table holds unfinished rows, before any
            // call to TimerPollingStart.
            UpdateRequestQueue();
            System.Diagnostics.Trace.WriteLine("CDSAsyncReqManager::Init " + Thread.CurrentThread.ManagedThreadId);
        }

        public void TimerPollingStart()
        {
            _timer.Start();
        }

        public void TimerPollingStop()
        {
            _timer.Stop();
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            /* the only operation that happens on timer tick is to send
            * all the requests in the queue waiting to be sent to server. */

            System.Diagnostics.Trace.WriteLine("CDSAsyncReqManager::Timer_Tick " + Thread.CurrentThread.ManagedThreadId);
            System.Diagnostics.Trace.WriteLine("Queue length onTickPolling = " + _queue.Length);

            FireLogEvent("Queue length onTickPolling = " + _queue.Length);

            string strOper = _timer.Enabled ? "running" :"STOPPED";
            FireLogEvent("Tick timer " + strOper);
            SendRequests();
        }

        public void SendRequests()
        {
            if (_engine == null || _dbManager == null)
            {
                return;
            }

            // The queue is copied first, so a request re-added during the loop waits for the next
            // tick and no request is skipped.
            List<CDSAsyncAbstractRequest> pending = new List<CDSAsyncAbstractRequest>();
            for (int i = 0; i < _queue.Length; i++)
            {
                pending.Add(_queue.GetRequestAt(i));
            }

            foreach (CDSAsyncAbstractRequest request in pending)
            {
                request.SendRequest();
            }

            // Reloads the table so the rows selected next include statuses that ProcessResponse
            // wrote during the sends above.
            _dbManager.UpdateTransactionData();

            try
            {
                int cnt = 0;

                foreach (DataRow row in _dbManager.TransactionData.Select(
                    "(Status like '" + Resource.IDS_STATUS_COMPLETE + "*' OR Status like '" + Resource.IDS_STATUS_PARTIAL + "' OR Status like '" + Resource.IDS_STATUS_PARTIAL + " *')"))
                {
                    String strProject = row[Resource.IDS_PROJECT].ToString();
                    
                    string status = row["Status"].ToString();
                    string ipv6status = row[Resource.IDS_STATUS_IPV6_UI].ToString();

                    // Flag cells count as enabled only when they hold exactly "1"; any other text,
                    // including an empty DBNull cell, gives false.
                    CDSTransaction transaction = new CDSTransaction("", strProject)
                    {
                        EnableKTN = row[Resource.IDS_KTN].ToString().Equals("1"),
                        EnableFN = row[Resource.IDS_FN].ToString().Equals("1"),
                        EnablePSIRTs = row[Resource.IDS_PSIRTS].ToString().Equals("1"),
                        EnableIpv6 = row[Resource.IDS_IPV6].ToString().Equals("1"),
                        TransactionId = row[Resource.IDS_REQUEST_ID].ToString(),
                        KtnFailed = status.Contains("ERROR")

                    };

                    // IPv6Failed needs an exact "ERROR", while KtnFailed above only needs the
                    // status to contain it.
                    transaction.IPv6Failed = transaction.EnableIpv6 && ipv6status.Equals("ERROR") ;

                    // An IPv6-enabled row with no IPv6 status yet gets its reports requested
                    // instead of a download, and this takes priority over the download check.
                    if (transaction.EnableIpv6 && string.IsNullOrEmpty(ipv6status))
                    {
                        _engine.RequestForIpv6Reports(transaction.TransactionId);

                    }
                    else if (cnt == 0 && ipv6status != CDSAPI.Resource.IDS_STATUS_PROCESS && !status.Contains("PENDING"))
                    {
                        cnt++;
                        _log.WriteDebug(" call to FireDownloadTransactionEvent from CDSAsyncReqManager class SendRequest method");
                        _engine.FireDownloadTransactionEvent(transaction,false);
                    }
                }
            }
            catch (Exception er)
            {
                _log.WriteWarning(er);
            }
        }

        /// <summary>
        /// True for the four in-progress statuses that keep a request polling; this is used both
        /// when building the queue and when deciding whether to re-queue after a response.
        /// </summary>
        private bool ShouldMonitorStatus(string status)
        {
            return (status.Equals(Resource.IDS_STATUS_PROCESS) ||
                status.Equals(Resource.IDS_STATUS_INCOMPLETE) ||
                status.Equals(Resource.IDS_STATUS_COMPLETE_KTN_PENDING) ||
                status.Equals(Resource.IDS_STATUS_PARTIAL_KTN_PENDING));

        }

        public void UpdateRequestQueue()
        {
            if (_engine == null || _dbManager == null)
            {
                return;
            }

            DataTable table = CDSEngine.CurrentEngine.DBManager.TransactionData;

            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    // A DBNull cell turns into an empty string through ToString, and an empty
                    // string never matches a monitored status.
                    String status = (row[Resource.IDS_STATUS] != null) ? row[Resource.IDS_STATUS].ToString() : string.Empty;
                    String ipv6Status = (row[Resource.IDS_STATUS_IPV6_UI] != null) ? row[Resource.IDS_STATUS_IPV6_UI].ToString() : string.Empty;

                    CDSAsyncAbstractRequest newrequest = null;
                    CDSAsyncAbstractRequest newIpv6request = null;

                    if (ShouldMonitorStatus(status))
                    {
                        newrequest = new CDSAsyncTransactionStatusRequest(this);
                    }
                    if (ShouldMonitorStatus(ipv6Status))
                    {
                        newIpv6request = new IPv6StatusRequest(this);
                    }

                    String sRequestId = (row[Resource.IDS_REQUEST_ID] != null) ? row[Resource.IDS_REQUEST_ID].ToString() : string.Empty;

                    // Without a request id and an application id, neither request is created on
                    // the server side or queued, even when its status is monitored.
                    if (!String.IsNullOrEmpty(sRequestId) && !String.IsNullOrEmpty(CDSEngine._sApplicationId))
                    {
                        if (newrequest != null)
                        {
                            newrequest.CreateRequest(sRequestId, CDSEngine._sApplicationId);
                            _queue.UpdateQueueList(newrequest);
                        }
                        if (newIpv6request != null)
                        {
                            newIpv6request.CreateRequest(sRequestId, CDSEngine._sApplicationId);
                            _queue.UpdateQueueList(newIpv6request);
                        }
                    }
                    
                }

                FireLogEvent("CDSAsyncReqManager.UpdateRequestQueue: after foreach, queue length = " + _queue.Length);

                // The timer is only started here, never stopped, so it keeps ticking after the
                // queue empties until TimerPollingStop or Dispose.
                if (_queue.Length > 0)
                {
                    TimerPollingStart();
                }
            }
        }



        public void ProcessResponse(CDSAsyncAbstractRequest request)
        {
            ProcessResponseInternal(request);
        }



        private string GetStatusField(CDSAsyncAbstractRequest request)
        {
            if (request is IPv6StatusRequest)
                return Resource.IDS_STATUS_IPV6_UI;
            return Resource.IDS_STATUS_CDS;
        }

        private void ProcessResponseInternal(CDSAsyncAbstractRequest request)
        {
            // A false result means the request is no longer queued, for example after
            // PurgeTransaction, so its late response is ignored.
            if (!_queue.DeleteRequest(request))
            {
                return;
            }

            // The request has already been removed at this point, so with no engine it is dropped
            // and not polled again.
            if (_engine == null || _dbManager == null)
            {
                return;
            }

            String sStatus = request.Status;

            _engine.FireStatusUpdateEvent("Receiving data from Cisco server for transaction id " + request.TransactionId + ", status is " + sStatus);
            FireLogEvent("Process response: TransactionId =" + request.TransactionId + Environment.NewLine + "Status = " + sStatus + Environment.NewLine);

            // IPv6 requests write to the IPv6 status column; all other requests write to the CDS
            // status column.
            String field = GetStatusField(request);

            if (!_dbManager.UpdateTransactionStatus(request.TransactionId, sStatus, field))
            {
                _log.WriteWarning("UpdateTransactionStatus failed");
                // Re-queuing after a failed write means the same request is sent again on a later
                // tick; SendRequests works on a copy, so it is not sent twice within one tick.
                _queue.AddRequest(request);
                return;
            }

            // Still in progress, so the request goes back into the queue to be polled again on the
            // next tick.
            if (ShouldMonitorStatus(sStatus))
            {
                _queue.AddRequest(request);

                return;
            }

            if (sStatus.Equals(string.Format(Resource.IDS_STATUS_COMPLETE)))
            {
                _engine.FireStatusDevicesProccessEvent("", "");
            }
        }

        public void ActivateLogWindow()
        {
            // The window is created once; later calls only make it visible again.
            if (_logWindow == null)
            {
                _logWindow = new CDSLogWindow();
                _logWindow.Show();
            }
            else
            {
                _logWindow.Visible = true;
            }
        }

        public void SendLogEvent(string message)
        {
            // Messages are dropped until ActivateLogWindow has created the window.
            if (_logWindow != null)
            {
                _logWindow.FireLogEvent(message);
            }
        }

        public void FireLogEvent(string message)
        {
            SendLogEvent(message);
        }

        public bool PurgeTransaction(string transactionId, bool bAsynch, bool bAbort)
        {
            // FindRequest returns -1 when no queued request matches, which ends the loop.
            int i = _queue.FindRequest(transactionId);

            while (i > -1)
            {
                CDSAsyncAbstractRequest request = _queue.GetRequestAt(i);

                if (request == null)
                {
                    // Returning here skips the server purge, and any remaining matches stay
                    // queued.
                    return false;
                }

                _queue.DeleteRequest(request);

                i = _queue.FindRequest(transactionId);
            }

            // A new, unqueued status request is used only as a client for the server purge or
            // abort call.
            CDSAsyncTransactionStatusRequest sender = new CDSAsyncTransactionStatusRequest(this);
            return sender.PurgeTransaction(transactionId, bAsynch, bAbort);
        }

        public bool DeleteRequest(CDSAsyncAbstractRequest request)
        {
            return _queue.DeleteRequest(request);
        }

        /// <summary>
        /// Unlike PurgeTransaction, this removes only the first queued request that matches the id.
        /// </summary>
        public bool DeleteRequest(String transactionId)
        {
            int i = _queue.FindRequest(transactionId);

            if (i > -1)
            {
                CDSAsyncAbstractRequest request = _queue.GetRequestAt(i);
                if (request != null)
                {
                    return _queue.DeleteRequest(request);
                }
            }

            return false;
        }

        private void CDSAsyncReqManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_timer != null)
            {
                _timer.Stop();
            }
        }

        public void Dispose()
        {
            // Unhooking Tick before disposing the timer prevents any further SendRequests call;
            // the DB manager and the engine taken from CurrentEngine in Init are disposed here
            // too.
            GC.SuppressFinalize(this);
            _timer.Stop();
            _timer.Tick -= _timer_Tick;
            _timer.Dispose();

            if (_dbManager != null)
            {
                _dbManager.Dispose();
            }
            if (_engine != null)
            {
                _engine.Dispose();
            }
        }
    }
}
