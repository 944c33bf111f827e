/*
 * Adds timeouts, interruption and waiting to the component base. StartOperation resets the timer
 * and clears the pending error, and the operation then calls Wait or WaitRemaining in a loop. Each
 * Wait throws any pending error or a timeout and passes iph80u.a a wait of at most 20. Touch
 * slides the deadline forward unless the timeout is absolute, and Interrupt records error 301,
 * which the next Wait throws. A stack keeps earlier masterThread values so that PushMasterThread
 * and PopMasterThread can nest.
 */
namespace nsoftware.core {
    using System;
    using System.Threading;
    using nsoftware.core.j2cs;
    internal class TimedComponent : ComponentBase, iph80cd {
        protected internal iph80dn dispatcher = null;
        /// <summary>
        /// 0 means no deadline: ResetTimer then stores 0, and WaitRemaining falls back to 100.
        /// Otherwise the value counts multiples of timeoutUnit, which is 1000 by default and 1 with
        /// TimeoutInMilliseconds.
        /// </summary>
        protected internal int timeout = 0;
        protected internal long timeOfLastTimeoutReset = 0;
        /// <summary>
        /// When true, Touch does not move the deadline.
        /// </summary>
        protected internal bool absoluteTimeout = false;
        protected internal int timeoutUnit = 1000;
        protected internal Thread masterThread = null;
        private iph80n threadStack = new iph80n();
        protected internal bool synchronizeEvents = false;
        private bool useMasterThread = true;
        private bool guiAvailable = false;
        internal TimedComponent(Object obj) : base(obj) {
            // iph80bd errors from applying the default are ignored, so construction goes on.
            try {
                SetGuiAvailable(defaultGuiAvailable);
            } catch (iph80bd) {
            }
        }
        protected internal void SetUseMasterThread(bool value) {
            useMasterThread = value;
        }
        protected internal bool GetUseMasterThread() {
            return useMasterThread;
        }
        protected internal void SetSynchronizeEvents(bool value) {
            synchronizeEvents = value;
        }
        protected internal bool GetSynchronizeEvents() {
            return synchronizeEvents;
        }
        internal void ClaimMasterThread() {
            if (useMasterThread)
                PushMasterThread(iph80u.b());
        }
        internal void PushMasterThread(Thread newResourceGroup) {
            // Pushing the thread that is already master saves no entry, so such a push must not be
            // matched by a pop.
            if (masterThread != newResourceGroup) {
                threadStack.a(masterThread);
                masterThread = newResourceGroup;
            }
        }
        internal void PopMasterThread() {
            // With saved entries, the last one becomes master again and is removed; with none,
            // masterThread becomes null.
            if (threadStack.a() > 0) {
                masterThread = (Thread)threadStack.b(threadStack.a() - 1);
                threadStack.a(threadStack.a() - 1);
            } else
                masterThread = null;
        }
        protected internal override String Config(iph80de configData) {
            if (configData.a("AbsoluteTimeout")) {
                if (configData.a())
                    return ComponentBase.EmptyString + GetAbsoluteTimeout();
                SetAbsoluteTimeout(configData.d());
            } else
                if (configData.a("UseMasterThread")) {
                if (configData.a())
                    return ComponentBase.EmptyString + GetUseMasterThread();
                SetUseMasterThread(configData.d());
            } else
                if (configData.a("SynchronizeEvents")) {
                if (configData.a())
                    return ComponentBase.EmptyString + GetSynchronizeEvents();
                SetSynchronizeEvents(configData.d());
            } else
                if (configData.a("TimeoutInMilliseconds")) {
                if (configData.a())
                    return ComponentBase.EmptyString + (timeoutUnit == 1);
                // True selects milliseconds (unit 1); false selects unit 1000.
                timeoutUnit = configData.d() ? 1 : 1000;
            } else
                if (configData.a("GuiAvailable")) {
                if (configData.a())
                    return ComponentBase.EmptyString + GetGuiAvailable();
                SetGuiAvailable(configData.d());
            } else
                return base.Config(configData);
            return ComponentBase.EmptyString;
        }
        public virtual void SetAbsoluteTimeout(bool value) {
            absoluteTimeout = value;
        }
        public virtual bool GetAbsoluteTimeout() {
            return absoluteTimeout;
        }
        public virtual void SetTimeout(int value) {
            Object obj;
            // Changes the timeout under the lock and then calls iph80u.a on syncRoot; the deadline
            // already running is not reset here.
            Monitor.Enter(obj = syncRoot);
            try {
                timeout = value;
                iph80u.a(syncRoot);
            } finally {
                Monitor.Exit(obj);
            }
        }
        public int GetTimeout() {
            return timeout;
        }
        internal void StartOperation() {
            Object obj;
            Monitor.Enter(obj = syncRoot);
            try {
                if (synchronizeEvents)
                    ClaimMasterThread();
                ResetTimer();
                // Only pendingError is cleared; a secondaryError left from before is still thrown
                // by the next Wait.
                pendingError = null;
            } finally {
                Monitor.Exit(obj);
            }
        }
        internal virtual void ResetTimer() {
            // Stores the current iph80k.a() reading as the start of the deadline, or 0 when there
            // is no timeout.
            timeOfLastTimeoutReset = timeout == 0 ? 0 : iph80k.a();
        }
        public void Interrupt() {
            DoInterrupt();
        }
        internal virtual void DoInterrupt() {
            SignalInterrupt();
        }
        protected internal void SignalInterrupt() {
            Object obj;
            Monitor.Enter(obj = syncRoot);
            try {
                // SetError keeps an earlier pending error, so if one exists this interrupt is not
                // recorded separately.
                SetError(new iph80bd(301, "Interrupted."));
                iph80u.a(syncRoot);
            } finally {
                Monitor.Exit(obj);
            }
        }
        private Object GetHttpContext() {
            return System.Web.HttpContext.Current;
        }
        private Object TryGetHttpContext() {
            try {
                return GetHttpContext();
            } catch {
                return null;
            }
        }
        public override void Dispose(bool disposing) {
            // Disposing interrupts any operation in progress through DoInterrupt, which subclasses
            // can override.
            DoInterrupt();
        }
        public override void SetGuiAvailable(bool value) {
            Object obj;
            Monitor.Enter(obj = syncRoot);
            try {
                guiAvailable = value;
                // GUI mode is kept only when no HttpContext is current; if the lookup throws,
                // TryGetHttpContext returns null and GUI mode stays on.
                if (value)
                    guiAvailable = TryGetHttpContext() == null;
            } finally {
                Monitor.Exit(obj);
            }
        }
        public bool GetGuiAvailable() {
            return guiAvailable;
        }
        public void Touch(int delayHint) {
            // Moves the deadline only for a sliding timeout that is currently running.
            if (!absoluteTimeout && timeOfLastTimeoutReset != 0)
                ResetTimer();
        }
        public void Wait() {
            Wait(50);
        }
        internal void WaitRemaining() {
            // Example: a reset reading of 5000, a timeout of 30 and a unit of 1000 give a deadline
            // of 35000; at a reading of 36000 the remainder is -1000, and Wait throws 201.
            int remainingTime = timeOfLastTimeoutReset == 0 ? 100 : (int)(timeOfLastTimeoutReset + timeout * timeoutUnit - iph80k.a());
            Wait(remainingTime);
        }
        internal virtual void Wait(int milliseconds) {
            Object obj;
            Monitor.Enter(obj = syncRoot);
            try {
                // A negative wait means the deadline has passed. Pending errors are thrown both
                // before and after the wait, so an interrupt raised in the meantime surfaces at
                // once.
                if (milliseconds < 0)
                    throw new iph80bd(201, "Timeout.");
                ThrowPendingErrors();
                // When GUI mode is on and a message loop is running, DoEvents processes queued
                // window messages on this thread first.
                if (guiAvailable) {
                    if (System.Windows.Forms.Application.MessageLoop) {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                // The wait passed to iph80u.a is capped at 20, so callers loop and recheck errors
                // and the deadline.
                if (milliseconds > 0)
                    iph80u.a(syncRoot, milliseconds > 20 ? 20 : milliseconds);
                ThrowPendingErrors();
            } finally {
                Monitor.Exit(obj);
            }
        }
        private static bool defaultGuiAvailable = true;
    }
}
