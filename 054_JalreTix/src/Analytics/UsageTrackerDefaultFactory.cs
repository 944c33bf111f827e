using JalreTix.Analytics.DataSender;
using JalreTix.Analytics.DataSender.interfaces;
using JalreTix.Analytics.interfaces;

namespace JalreTix.Analytics
{
    /// <summary>
    /// The desktop's concrete factory. The tracker, its sessions manager and its sender share one
    /// utils object, so they agree on the repository folder and the participation state.
    /// </summary>
    public class UsageTrackerDefaultFactory : UsageTrackerFactory
    {
        private readonly UsageTrackerUtils _utils = new UsageTrackerUtils();
        private readonly ThreadingHelper _threadingHelper = new ThreadingHelper();
        private readonly UsageTrackerXmlPersistance _persistance = new UsageTrackerXmlPersistance();

        public override IUtils CreateUtils()
        {
            return _utils;
        }

        public override IThreadingHelper CreateThreadingHelper()
        {
            return _threadingHelper;
        }

        public override IUsageTrackerSessionsManager CreateUsageTrackerSessionsManager()
        {
            return new UsageTrackerSessionsManager(_utils, _persistance);
        }

        public override IUsageTrackingDataSender GetUsageTrackingDataSenderInstance()
        {
            return new UsageTrackingDataSender(_utils, _threadingHelper, _persistance);
        }
    }
}
