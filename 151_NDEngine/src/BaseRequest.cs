/*
 * Abstract base for a request sent to one discovery node. Invoke runs the subclass's Run and
 * reports a stop, a false result or an exception to DiscoveryManager.Inst.OnRequestCompleted as
 * Canceled or Fail. RaiseRequestCompleteEvent fires the completion event at most once per
 * instance, guarded by a locked flag. When the request is marked as the last one, it also tells
 * the manager that the device is done. PostAbort reports any chosen result code through the same
 * manager call.
 */
using System;
using NDEngine.General;
using NDEngine.General.Managers;
using log4net;
using System.Reflection;
using NDEngine;

namespace NDEngine
{
    public abstract class BaseRequest : IRequest
    {
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public abstract bool Run();
        private bool        isCompleted;
        private Object      loclObj = new Object();

        public event Action<IRequest, bool> OnRequestCompleteEvent;
        public event Action<IRequest>       OnNotifyProgress;

        protected BaseRequest(DiscoveryNode device)
        {
            DiscoveryNode = device;
        }

        public void Invoke(bool stop)
        {
            // When stop is true, Run is skipped and the request is reported as Canceled at once.
            if (stop)
            {
                DiscoveryManager.Inst.OnRequestCompleted(this, new AsyncResult(AsyncResult.ResultValue.Canceled, "Canceled"), false);
                return;
            }

            // The state's display text is copied to CurStateName before Run, so the failure log
            // below names the state the request ran in.
            if (DiscoveryNode?.CurState != null)
                DiscoveryNode.CurStateName = DiscoveryNode.CurState.DisplayText;

            bool result = false;
            try
            {
                var curState = DiscoveryNode?.CurState;
                if (curState != null)
                    DiscoveryNode.CurStateName = curState.DisplayText;

                result = Run();

            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
            }

            // An exception from Run leaves result false, so it is reported as Fail exactly like a
            // Run that returns false. A true result reports nothing here.
            if (!result)
            {
                _log.ErrorFormat("{0}: Failed to send request. <CurStateName = {1}>", DiscoveryNode.KeyForLog, DiscoveryNode.CurStateName);
                DiscoveryManager.Inst.OnRequestCompleted(this, new AsyncResult(AsyncResult.ResultValue.Fail, "Failed to send request"), false);
            }
        }

        /// <summary>
        /// Reads and sets the completed flag in one locked step, so only the first caller gets
        /// false. For example, two racing threads see false, then true.
        /// </summary>
        public bool VerifyAndSetIsCompleted()
        {
            bool lastIsCompleted = false;
            lock (loclObj)
            {
                lastIsCompleted = isCompleted;
                isCompleted = true;
            }
            return lastIsCompleted;
        }

        public void PostAbort(AsyncResult.ResultValue val)
        {
            DiscoveryManager.Inst?.OnRequestCompleted(this, new AsyncResult(val, val.ToString()), false);
        }
        public virtual void Abort()
        {
        }

        public virtual string TextForLog()
        {
            return String.Empty;
        }


        public DiscoveryNode DiscoveryNode { get; set; }
        public virtual int? MaxNumOfParallerRequests
        {
            get
            {
                return null;
            }
        }
        public void RaiseRequestCompleteEvent(bool isLastRequest = false)
        {
            // A repeated call returns here without raising the event or notifying the manager
            // again.
            if (VerifyAndSetIsCompleted())
                return;

            if (OnRequestCompleteEvent != null)
            {
                OnRequestCompleteEvent(this, isLastRequest);
            }

            if (isLastRequest)
            {
                _log?.Info(DiscoveryNode.KeyForLog.ToString() + " Call to OnDeviceCompleted");
                DiscoveryManager.Inst.OnDeviceCompleted(DiscoveryNode);
            }
        }

        public void NotifyProgress()
        {
            if (OnNotifyProgress != null)
                OnNotifyProgress(this);
        }

        public override string ToString()
        {
            return $"<IP = {DiscoveryNode.KeyForLog}> <State = {DiscoveryNode.CurState.Name}> ";
        }

        public DiscoveryConfiguration DiscoveryConfiguration => DiscoveryNode?.DiscoveryConfiguration;
    }
}
