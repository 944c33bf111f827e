using JalreTix.Analytics.DataSender.interfaces;
using JalreTix.Analytics.interfaces;
using System.Linq;

namespace JalreTix.Analytics
{
    /// <summary>
    /// Abstract factory for the tracker's dependencies. A concrete factory must be set before
    /// UsageTracker.Instance is first read, or the tracker initialises empty.
    /// </summary>
    public abstract class UsageTrackerFactory
    {
        /// <summary>
        /// Volatile, so a factory set on one thread is seen by readers on other threads without a
        /// lock.
        /// </summary>
        private static volatile UsageTrackerFactory _Factory;

        /// <summary>
        /// Create and return Utils object.
        /// </summary>
        public abstract IUtils CreateUtils();

        /// <summary>
        /// Create and return threading helper object.
        /// </summary>
        public abstract IThreadingHelper CreateThreadingHelper();

        /// <summary>
        /// Create and return session manager object.
        /// </summary>
        public abstract IUsageTrackerSessionsManager CreateUsageTrackerSessionsManager();

        /// <summary>
        /// create UsageTrackingDataSender instance
        /// </summary>
        public abstract IUsageTrackingDataSender GetUsageTrackingDataSenderInstance();

        /// <summary>
        /// Returns a thread-safe UsageTrackerFactory class.
        /// </summary>
        public static UsageTrackerFactory Instance
        {
            get { return _Factory; }
        }

        /// <summary>
        /// Sets the concrete UsageTrackerFactory object that is returned
        /// by Instance.
        /// </summary>
        /// <param name="factory">FactoryName derived from Factory.</param>
        public static void SetFactory(UsageTrackerFactory factory)
        {
            // Replacing the factory later does not affect dependencies the tracker has already
            // created and cached.
            _Factory = factory;
        }



    }
}
