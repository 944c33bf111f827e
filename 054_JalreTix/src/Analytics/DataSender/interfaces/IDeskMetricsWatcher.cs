using System;
using System.Collections.Generic;

namespace JalreTix.Analytics.DataSender.interfaces
{
    /// <summary>
    /// Collects events for one session and submits them to the private server. Start must precede
    /// the Track calls and SendData.
    /// </summary>
    public interface IDeskMetricsWatcher
    {
        /// <summary>
        /// start processing data for account
        /// </summary>
        /// <param name="startSessionTimeStamp">Start Session TimeStamp (As Epoch)</param>
        void Start(string AppId, string VersionId, int startSessionTimeStamp);

        /// <summary>
        /// submit the collected data to the private server
        /// </summary>
        void SendData();

        /// <summary>
        /// stop session on Private server
        /// </summary>
        /// <param name="endSessionTimeStamp">End Session TimeStamp (As Epoch)</param>
        bool StopSession(int endSessionTimeStamp);

        /// <summary>
        /// The list holds the UsageTrackerStructs info objects of a session, passed as object.
        /// </summary>
        void TrackAllEvents(List<Object> events);

        /// <param name="timeStamp">Event TimeStamp (As Epoch)</param>
        void TrackEvent(string EventCategory, string EventName, int timeStamp);

        /// <param name="timeStamp">Event TimeStamp (As Epoch)</param>
        void TrackEventPeriod(string EventCategory, string EventName, int EventTime, bool Completed, int timeStamp);

        /// <param name="timeStamp">Event TimeStamp (As Epoch)</param>
        void TrackEventValue(string EventCategory, string EventName, string EventValue, int timeStamp);

        /// <param name="timeStamp">Event TimeStamp (As Epoch)</param>
        void TrackCustomData(string CustomDataName, string CustomDataValue, int timeStamp);
    }
}
