using JalreTix;
using JalreTix.interfaces;
using JalreTix.Analytics.DataSender.interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using JalreTix.Analytics.interfaces;
using System.Diagnostics.CodeAnalysis;

namespace JalreTix.Analytics
{
    /// <summary>
    /// facade object
    /// </summary>
    public class UsageTracker : IUsageTracker
    {
        /// <summary>
        /// Handle to the delayed sender task started by Init; it is stored but never awaited, so
        /// Init returns while the sender is still sleeping.
        /// </summary>
        Task _taskStartSender = null;

        IUtils _utils;
        [ExcludeFromCodeCoverage]
        internal IUtils Utils
        {
            get
            {
                // Created lazily from the factory; stays null while no factory has been set, and
                // callers below check for that.
                if (_utils == null)
                {
                    UsageTrackerFactory fct = UsageTrackerFactory.Instance;
                    if (fct != null)
                    {
                        _utils = fct.CreateUtils();
                    }
                }
                return _utils;
            }
            set
            {
                _utils = value;
            }
        }

        IUsageTrackerSessionsManager _sessionsManager;
        [ExcludeFromCodeCoverage]
        internal IUsageTrackerSessionsManager SessionsManager
        {
            get
            {
                if (_sessionsManager == null)
                {
                    UsageTrackerFactory fct = UsageTrackerFactory.Instance;
                    if (fct != null)
                    {
                        _sessionsManager = fct.CreateUsageTrackerSessionsManager();
                    }
                }
                return _sessionsManager;
            }
            set
            {
                _sessionsManager = value;
            }
        }


        ILogger _logger;
        [ExcludeFromCodeCoverage]
        internal ILogger Logger
        {
            get
            {
                if (_logger == null)
                {
                    // Unlike the other dependencies this does not go through UsageTrackerFactory,
                    // so a logger is available even when no factory is set.
                    _logger = ElterixLogger.Instance.DefaultLogger;
                }
                return _logger;
            }
            set
            {
                _logger = value;
            }
        }

        IThreadingHelper _threadingHelper;
        [ExcludeFromCodeCoverage]
        internal IThreadingHelper ThreadingHelper
        {
            get
            {
                if (_threadingHelper == null)
                {
                    UsageTrackerFactory fct = UsageTrackerFactory.Instance;
                    if (fct != null)
                    {
                        _threadingHelper = fct.CreateThreadingHelper();
                    }
                }
                return _threadingHelper;
            }
            set
            {
                _threadingHelper = value;
            }
        }

        /// <summary>
        /// Stays empty when Init returns early, so the overloads without a session id then pass an
        /// empty session id on.
        /// </summary>
        private string _defaultSessionId = "";
        /// <summary>
        /// Timed events that are started but not yet stopped, keyed by the id returned from
        /// TrackEventStart. Access is guarded by the static _lock.
        /// </summary>
        private Dictionary<string, UsageTrackerStructs.EventInfo> _workingEvents = new Dictionary<string, UsageTrackerStructs.EventInfo>();
       


        /// <summary>
        /// Private so that instances come only from Instance or SetInstanceWithProxy, which both
        /// call Init.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private UsageTracker()
        {
        }

        internal void Init()
        {
            // Without a factory neither a session nor a sender is started, and the tracker stays
            // inert but usable.
            if (SessionsManager == null || ThreadingHelper == null)
                return;
            // The session must exist before the sender task starts, so the sender never runs
            // without a default session.
            _defaultSessionId = SessionsManager.StartSession();
            _taskStartSender = ThreadingHelper.StartNewTask(RunUsageTrackingSender, null);
        }

        /// <summary>
        /// get from the config param in seconds for the dellay to start send data to private server Telemetry
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal int NumSecondsWaitBeforeStartSending
        {
            get 
            {
                int numSeconds;
                // A missing or non-numeric config value falls back to 10 seconds. For example
                // "abc" gives 10 and "30" gives 30.
                if (!int.TryParse(Utils.GetValueFromAppConfig("numSecondsWaitBeforeStartSending"), out numSeconds))
                {
                    numSeconds = 10;
                }
                return numSeconds;
            }
        }

        IUsageTrackingDataSender _usageTrackingDataSender;

        /// <summary>
        /// IUsageTrackingDataSender dependancy.
        /// Used for internal dependancy injection and for unit tests
        /// </summary>
        [ExcludeFromCodeCoverage]
        public IUsageTrackingDataSender DependencyUsageTrackingDataSender
        {
            get
            {
                if (_usageTrackingDataSender == null)
                {
                    UsageTrackerFactory fct = UsageTrackerFactory.Instance;
                    if (fct != null)
                    {
                        _usageTrackingDataSender = fct.GetUsageTrackingDataSenderInstance();
                    }
                }
                return _usageTrackingDataSender;
            }
            set
            {
                _usageTrackingDataSender = value;
            }
        }

        
        /// <summary>
        /// Runs on the background task. The participation state is read after the delay, so a
        /// change made during the wait is honoured.
        /// </summary>
        private void RunUsageTrackingSender()
        {
            ThreadingHelper.Sleep(NumSecondsWaitBeforeStartSending);
            if (ParticipationState != Consts.Analytics.ParticipationState.Off)
            {
                DependencyUsageTrackingDataSender.Start();
            }
        }

        #region Singleton
        static UsageTracker _me = null;

        /// <summary>
        /// Shared by singleton creation and by _workingEvents, so creating the instance and
        /// tracking timed events contend on one lock.
        /// </summary>
        static object _lock = new object();
        
        /// <summary>
        /// get usage tracker instance
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static IUsageTracker Instance
        {
            get
            {
                lock(_lock)
                {
                    // Created and initialised inside the lock, so concurrent first callers never
                    // both run Init.
                    if (_me == null)
                    {
                        _me = new UsageTracker();
                        _me.Init();
                    }
                    return _me;
                }
            }
        }

        /// <summary>
        /// get usage tracker instance
        /// </summary>
        /// <param name="dxProxy">proxy to send the request to private server</param>
        [ExcludeFromCodeCoverage]
        public static IUsageTracker SetInstanceWithProxy(IWebProxy dxProxy)
        {
            lock (_lock)
            {
                // The proxy is applied only when this call creates the instance. If Instance was
                // read first, the proxy is silently ignored.
                if (_me == null)
                {
                    _me = new UsageTracker();
                    // The proxy is set before Init, so the sender has it before its task can
                    // start.
                    if (_me.DependencyUsageTrackingDataSender != null)
                        _me.DependencyUsageTrackingDataSender.DxProxy = dxProxy;
                    _me.Init();
                }
                return _me;
            }
        }

        #endregion

        #region IUsageTracker


        /// <summary>
        /// Return if usage tracker is enabled
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool IsUsageTrackerEnabled()
        {
            // Both None and the enabled states count as enabled; only Off returns false.
            Consts.Analytics.ParticipationState state = Consts.Analytics.ParticipationState.Off;
            bool isForced = false;
            GetParticipationState(out state, out isForced);
            if (state == Consts.Analytics.ParticipationState.Off)
                return false;
            return true;
        }

        /// <summary>
        /// Each read calls GetParticipationState again, which logs and hits Utils. The tracking
        /// methods read it twice per call.
        /// </summary>
        private Consts.Analytics.ParticipationState ParticipationState
        {
            get
            {
                Consts.Analytics.ParticipationState state = Consts.Analytics.ParticipationState.Off;
                bool isForced = false;
                GetParticipationState(out state, out isForced);
                return state;
            }
        }



        public void Stop()
        {
            // Sessions are persisted before the sender stops, so data recorded up to shutdown is
            // saved even if sending ends.
            if (SessionsManager != null)
                SessionsManager.PersistAllSessions();
            if (DependencyUsageTrackingDataSender != null)
                DependencyUsageTrackingDataSender.Stop();
        }

        /// <summary>
        /// Track an event, 
        /// params EventCategory and EventName are enumerate in a text file that can be send by Elterix team
        /// when Desk have new events to track
        /// </summary>
        /// <param name="EventCategory">Providing one of the EventCategory fields.</param>
        /// <param name="EventName">Providing one of the EventName fields</param>
        [ExcludeFromCodeCoverage]
        public void TrackEvent(string EventCategory, string EventName)
        {
            TrackEvent(_defaultSessionId, EventCategory, EventName);
        }
        public void TrackEvent(string sessionId, string EventCategory, string EventName)
        {
            // None and Off record nothing; only Anonymous and Expose write to the log.
            if (ParticipationState == Consts.Analytics.ParticipationState.Anonymous ||
                ParticipationState == Consts.Analytics.ParticipationState.Expose)
            {
                if (Logger != null)
                    Logger.WriteDebug("TrackEvent. SessionId: " + sessionId +
                        ". Category: " + EventCategory + ". EventName: " + EventName +
                        ". Destination:" + Consts.Analytics.ApplicationDestination.Both.ToString());
            }
        }

        /// <summary>
        /// Track an Event( Category and Name) with value.
        /// params EventCategory and EventName are enumerate in a text file that can be send by Elterix team
        /// when Desk have new events to track
        /// </summary>
        /// <param name="EventCategory">Providing one of the EventCategory fields.</param>
        /// <param name="EventName">Providing one of the EventName fields</param>
        /// <param name="EventValue">value description to describe the event</param>
        [ExcludeFromCodeCoverage]
        public void TrackEventValue(string EventCategory, string EventName, string EventValue)
        {
            TrackEventValue(_defaultSessionId, EventCategory, EventName, EventValue);
        }
        public void TrackEventValue(string sessionId, string EventCategory, string EventName, string EventValue)
        {
            if (ParticipationState == Consts.Analytics.ParticipationState.Anonymous ||
                ParticipationState == Consts.Analytics.ParticipationState.Expose)
            {
                if (Logger != null)
                    Logger.WriteDebug("TrackEventValue. SessionId: " + sessionId +
                        ". Category: " + EventCategory + ". EventName: " + EventName +
                        ". Value: " + EventValue + ". Destination: " + Consts.Analytics.ApplicationDestination.Both.ToString());
            }
        }

        /// <summary>
        /// Log the exception when tracking is enabled.
        /// </summary>
        /// <param name="ApplicationException">Exception type</param>
        [ExcludeFromCodeCoverage]
        public void TrackException(Exception ApplicationException)
        {
            TrackException(_defaultSessionId, ApplicationException);
        }
        [ExcludeFromCodeCoverage]
        public void TrackException(string message, string stacktrace, string source, string targetSite)
        {
            TrackException(_defaultSessionId, message, stacktrace, source, targetSite);
        }

        /// <summary>
        /// Log the message when tracking is enabled.
        /// </summary>
        /// <param name="Message">Messgae to log</param>
        [ExcludeFromCodeCoverage]
        public void TrackLog(string Message)
        {
            TrackLog(_defaultSessionId, Message);
        }

        [ExcludeFromCodeCoverage]
        public void TrackCustomData(string CustomDataName, string CustomDataValue)
        {
            TrackCustomData(_defaultSessionId, CustomDataName, CustomDataValue);
        }
        /// <summary>
        /// Log custom data when tracking is enabled.
        /// </summary>
        /// <param name="CustomDataName">Provide one of the CustomDataName fields.</param>
        /// <param name="CustomDataValue">The custum data value.</param>
        public void TrackCustomData(string sessionId, string CustomDataName, string CustomDataValue)
        {
            if (ParticipationState == Consts.Analytics.ParticipationState.Anonymous || 
                ParticipationState == Consts.Analytics.ParticipationState.Expose)
            {
                if (Logger != null)
                    Logger.WriteDebug("TrackCustomData. SessionId: " + sessionId +
                        ". CustomDataName: " + CustomDataName +
                        ". CustomDataValue: " + CustomDataValue +
                        ". Destination: " + Consts.Analytics.ApplicationDestination.Both.ToString());
            }
        }

        /// <summary>
        /// report the desk start an particular action
        /// </summary>
        /// <param name="EventCategory">Event category:
        /// Providing one of the EventCategory fields. Such as Application.
        /// Or a custom event category.</param>
        /// <param name="EventName">An Event Name from the EventName fields- such as New Project.
        /// Or a custom category name</param>
        /// <returns>Event id of this current EventStart call. saved to be used when sending stop event for the same event</returns>
        [ExcludeFromCodeCoverage]
        public string TrackEventStart(string EventCategory, string EventName)
        {
            return TrackEventStart(_defaultSessionId, EventCategory, EventName);
        }
        public string TrackEventStart(string sessionId, string EventCategory, string EventName)
        {
            try
            {
                // The id is created outside the lock. A duplicate key makes Add throw, which is
                // caught below, and "" is returned.
                string newGuid = Utils.CreateNewGuid();
                UsageTrackerStructs.EventInfo eventInfo = new UsageTrackerStructs.EventInfo();
                eventInfo.Start = Utils.GetNow();
                eventInfo.Name = EventName;
                eventInfo.Category = EventCategory;
                lock(_lock)
                {
                    _workingEvents.Add(newGuid, eventInfo);
                }
                return newGuid;
            }
            catch (Exception ex)
            {
                if (Logger != null)
                    Logger.WriteError(ex);
            }
            // An empty id means the start failed; passing it to TrackEventStop is a no-op.
            return "";
        }

        /// <summary>
        /// report the desk is completed an particular action
        /// </summary>
        /// <param name="EventCategory">Event category:
        /// Providing one of the EventCategory fields. Such as Application.
        /// Or a custom event category.</param>
        /// <param name="EventName">An Event Name from the EventName fields- such as New Project.
        /// Or a custom category name</param>
        /// <param name="eventId">the returned event id from the corosponding TrackEventStart method</param>
        /// <param name="success">represents if the event execution was succeeded or not</param>
        [ExcludeFromCodeCoverage]
        public void TrackEventStop(string EventCategory, string EventName, string eventId, bool success)
        {
            TrackEventStop(_defaultSessionId, EventCategory, EventName, eventId, success);
        }
        public void TrackEventStop(string sessionId, string EventCategory, string EventName, string eventId, bool success)
        {
            try
            {
                UsageTrackerStructs.EventInfo eventInfo = null;
                
                lock(_lock)
                {
                    // Unknown, already stopped or empty ids return quietly. Each id can be stopped
                    // only once because it is removed here.
                    if (!_workingEvents.Keys.Contains(eventId))
                    {
                        return;
                    }
                    eventInfo = _workingEvents[eventId];
                    _workingEvents.Remove(eventId);
                }


                // Measured whatever the participation state, but saved only when tracking is on.
                // For example, a start at 10:00:00 and now at 10:01:30.7 give 90 seconds, since
                // the cast truncates.
                TimeSpan time = Utils.GetNow() - eventInfo.Start;
                if (ParticipationState == Consts.Analytics.ParticipationState.Anonymous ||
                ParticipationState == Consts.Analytics.ParticipationState.Expose)
                {
                    SessionsManager.SaveEventPeriod(sessionId, new UsageTrackerStructs.TrackEventPeriodInfo(EventCategory, EventName, (int)time.TotalSeconds, success,
                            Utils.GetTimeStamp()), Consts.Analytics.ApplicationDestination.Both);
                }
            }
            catch (Exception ex)
            {
                if (Logger != null)
                    Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Track an event that happend once and there is no need to measure time. for example desk opened
        /// </summary>
        /// <param name="eventCategory"></param>
        /// <param name="eventName"></param>
        public void TrackOneTimeEvent(string eventCategory, string eventName)
        {
            if (ParticipationState == Consts.Analytics.ParticipationState.Anonymous ||
                ParticipationState == Consts.Analytics.ParticipationState.Expose)
            {
                if (Logger != null)
                    Logger.WriteDebug("TrackOneTimeEvent. SessionId: " + _defaultSessionId +
                        ". OneTimeEventName: " + eventCategory +
                        ". OneTimeEventValue: " + eventName +
                        ". Destination: " + Consts.Analytics.ApplicationDestination.Both.ToString());

                // The category and name are saved with an empty value, unlike the other event
                // methods, which only log.
                SessionsManager.SaveEventValue(_defaultSessionId, new UsageTrackerStructs.TrackEventValueInfo(eventCategory, eventName, "",
                        Utils.GetTimeStamp()), Consts.Analytics.ApplicationDestination.Both);
            }
        }

        /// <summary>
        /// Start working sesstion and return new working sessiosn id to be used in other calls to save events in this session.
        /// to be used: when there are multiple sessions that need to aggregated separetly,
        /// for example in Diagram designer there are multiple diagram sessions for each diagram that are aggregated in 
        /// a specific Advisor session that started with the Designer.
        /// How to use:
        /// 1. Start the main session.
        /// 2. Call StartSession() to start a different session and get its sessionId
        /// 3. Call any track event function with the session id returned.
        /// </summary>
        /// <returns>sessionId</returns>
        public string StartSession()
        {
            return SessionsManager.StartSession();
        }

        [ExcludeFromCodeCoverage]
        public void Stop(string sessionId)
        {
            // The per-session stop is part of the interface but always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Log exception details when tracking is enabled.
        /// </summary>
        /// <param name="sessionId">session id to concatenate</param>
        /// <param name="message">Exception message</param>
        [ExcludeFromCodeCoverage]
        public void TrackException(string sessionId, string message, string stacktrace, string source, string targetSite)
        {
            if (ParticipationState == Consts.Analytics.ParticipationState.Anonymous ||
                ParticipationState == Consts.Analytics.ParticipationState.Expose)
            {
                if (Logger != null)
                    Logger.WriteDebug("TrackException. SessionId: " + sessionId + ". Message: " + message);
            }
        }
        /// <summary>
        /// Log the exception when tracking is enabled.
        /// </summary>
        /// <param name="sessionId">session id to concatenate</param>
        [ExcludeFromCodeCoverage]
        public void TrackException(string sessionId, Exception ApplicationException)
        {
            if (ParticipationState == Consts.Analytics.ParticipationState.Anonymous ||
                ParticipationState == Consts.Analytics.ParticipationState.Expose)
            {
                if (Logger != null)
                    Logger.WriteDebug("TrackException. SessionId: " + sessionId +
                        ". Message: " + ApplicationException.Message);
            }
        }


        /// <summary>
        /// Log the message when tracking is enabled.
        /// </summary>
        /// <param name="Message">Message to log</param>
        [ExcludeFromCodeCoverage]
        public void TrackLog(string sessionId, string Message)
        {
            if (ParticipationState == Consts.Analytics.ParticipationState.Anonymous ||
               ParticipationState == Consts.Analytics.ParticipationState.Expose)
            {
                if (Logger != null)
                    Logger.WriteDebug("TrackLog. SessionId: " + sessionId + ". Message: " + Message);
            }
        }

        /// <summary>
        /// Get desk participation state from the value that configured in infolog, or else from the registry.
        /// </summary>
        /// <param name="state">participation state</param>
        /// <param name="isForced">true if the value was set in infolog, else false</param>
        public void GetParticipationState(out Consts.Analytics.ParticipationState state, out bool isForced)
        {
            isForced = false;
            state = Consts.Analytics.ParticipationState.Off;

            // Without Utils the state stays Off, which disables all tracking.
            if (Utils == null)
                return;

            string privateApplicationId;
            Consts.Analytics.ParticipationState stateFromInfolog;
            Utils.GetUsageTrackingInfoFromInfolog(out privateApplicationId, out stateFromInfolog);
            
            // Logger is not null-checked here, unlike in the tracking methods.
            Logger.WriteInfo("State from infolog: " + stateFromInfolog.ToString());

            // Only Anonymous or Expose from infolog override the user setting. Off or None in
            // infolog fall through to the registry value.
            if(stateFromInfolog != Consts.Analytics.ParticipationState.None && 
                stateFromInfolog != Consts.Analytics.ParticipationState.Off)
            {
                isForced = true;
                state = stateFromInfolog;
                return;
            }

            state = Utils.ParticipationState;
            Logger.WriteInfo("State from registry: " + state.ToString());
        }

        /// <summary>
        /// Set desk participation state.
        /// </summary>
        /// <param name="state">participation state</param>
        public void SetParticipationState(Consts.Analytics.ParticipationState state)
        {
            // Changes only the stored state. Sending is started or stopped separately with
            // StartSendingUsageTrackingData and StopSendingUsageTrackingData.
            Utils.ParticipationState = state;
        }

        /// <summary>
        /// stop sending telemetry data immdediate.
        /// to be useful when there is an event that desk should 
        /// When it should stop sending data immedieatly.
        /// </summary>
        public void StopSendingUsageTrackingData()
        {
            DependencyUsageTrackingDataSender.Stop();
        }

        /// <summary>
        /// When Desk is running, if user changed telemetry state from off to public or private
        /// it ued to send the telemetry data.
        /// </summary>
        public void StartSendingUsageTrackingData()
        {
            DependencyUsageTrackingDataSender.Start();
        }


        #endregion
    }
}
