/*
 * Contract for storing tracked records per session id and persisting sessions. UsageTracker opens
 * its default session through StartSession at initialization. In Stop it calls PersistAllSessions
 * before stopping the data sender.
 */
namespace JalreTix.Analytics.interfaces
{
    public interface IUsageTrackerSessionsManager
    {
        /// <summary>
        /// Returns the id that later Save and PersistSession calls use to address this session.
        /// </summary>
        string StartSession();
        /// <summary>
        /// Every Save method defaults destination to Both, the same value UsageTracker also passes
        /// explicitly.
        /// </summary>
        void SaveEvent(string sessionId,
                        UsageTrackerStructs.TrackEventInfo info, 
                        Consts.Analytics.ApplicationDestination destination = Consts.Analytics.ApplicationDestination.Both);
        void SaveEventValue(string sessionId, 
                        UsageTrackerStructs.TrackEventValueInfo info, 
                        Consts.Analytics.ApplicationDestination destination = Consts.Analytics.ApplicationDestination.Both);
        void SaveCustomData(string sessionId, 
                        UsageTrackerStructs.TrackCustomDataInfo info,
                        Consts.Analytics.ApplicationDestination destination = Consts.Analytics.ApplicationDestination.Both);
        /// <summary>
        /// UsageTracker calls this from TrackEventStop with the elapsed seconds, and only when the
        /// participation state is Anonymous or Expose.
        /// </summary>
        void SaveEventPeriod(string sessionId,
                        UsageTrackerStructs.TrackEventPeriodInfo info, 
                        Consts.Analytics.ApplicationDestination destination = Consts.Analytics.ApplicationDestination.Both);
        void SaveLog(string sessionId, 
                        UsageTrackerStructs.TrackLogInfo info,
                        Consts.Analytics.ApplicationDestination destination = Consts.Analytics.ApplicationDestination.Both);
        void SaveException(string sessionId, 
                        UsageTrackerStructs.TrackExceptionInfo info,
                        Consts.Analytics.ApplicationDestination destination = Consts.Analytics.ApplicationDestination.Both);
        void PersistAllSessions();
        void PersistSession(string sessionId);
    }
}
