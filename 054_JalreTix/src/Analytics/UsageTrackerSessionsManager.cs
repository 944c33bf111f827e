/*
 * Holds each open session's tracked items in memory, keyed by the GUID id that StartSession
 * returns, and writes them out as XML files on request. All the Save methods funnel into one
 * locked Save, which stores each item together with its destination. PersistSession takes a
 * session's pending items under the lock and swaps in an empty list. It then builds and saves the
 * XML outside the lock, so tracking can go on while the file is written. Sessions are never
 * removed from the map, so a later persist writes only the items added since the last one.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using JalreTix.Analytics.interfaces;
using Destination = JalreTix.Consts.Analytics.ApplicationDestination;

namespace JalreTix.Analytics
{
    /// <summary>
    /// Keeps each session's tracked items in memory; persisting a session writes the items tracked
    /// since its last persist to one XML file in the repository folder.
    /// </summary>
    public class UsageTrackerSessionsManager : IUsageTrackerSessionsManager
    {
        /// <summary>
        /// Start stays fixed for the session's life, so every file it produces carries the same
        /// start time with a later end.
        /// </summary>
        private class Session
        {
            public int Start;
            public List<KeyValuePair<object, Destination>> Items = new List<KeyValuePair<object, Destination>>();
        }

        private readonly IUtils _utils;
        private readonly IUsageTrackerXmlPersistance _persistance;
        /// <summary>
        /// Read and written by both tracking and persisting, so every access to the dictionary goes
        /// through _lock.
        /// </summary>
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly object _lock = new object();

        public UsageTrackerSessionsManager(IUtils utils, IUsageTrackerXmlPersistance persistance)
        {
            _utils = utils;
            _persistance = persistance;
        }

        public string StartSession()
        {
            // The id is made outside the lock; Dictionary.Add would throw if the same id were
            // added twice.
            string sessionId = _utils.CreateNewGuid();
            lock (_lock)
            {
                // Start is a Unix time in seconds from GetTimeStamp.
                _sessions.Add(sessionId, new Session { Start = _utils.GetTimeStamp() });
            }
            return sessionId;
        }

        /// <summary>
        /// The six public Save methods differ only in the item type they accept. The default Both
        /// counts as public when the file's isPublic flag is worked out.
        /// </summary>
        public void SaveEvent(string sessionId, UsageTrackerStructs.TrackEventInfo info, Destination destination = Destination.Both)
        {
            Save(sessionId, info, destination);
        }

        public void SaveEventValue(string sessionId, UsageTrackerStructs.TrackEventValueInfo info, Destination destination = Destination.Both)
        {
            Save(sessionId, info, destination);
        }

        public void SaveCustomData(string sessionId, UsageTrackerStructs.TrackCustomDataInfo info, Destination destination = Destination.Both)
        {
            Save(sessionId, info, destination);
        }

        public void SaveEventPeriod(string sessionId, UsageTrackerStructs.TrackEventPeriodInfo info, Destination destination = Destination.Both)
        {
            Save(sessionId, info, destination);
        }

        public void SaveLog(string sessionId, UsageTrackerStructs.TrackLogInfo info, Destination destination = Destination.Both)
        {
            Save(sessionId, info, destination);
        }

        public void SaveException(string sessionId, UsageTrackerStructs.TrackExceptionInfo info, Destination destination = Destination.Both)
        {
            Save(sessionId, info, destination);
        }

        private void Save(string sessionId, object info, Destination destination)
        {
            lock (_lock)
            {
                Session session;
                // Items of a session not started here, or with no destination, are dropped.
                if (destination != Destination.None && _sessions.TryGetValue(sessionId, out session))
                    session.Items.Add(new KeyValuePair<object, Destination>(info, destination));
            }
        }

        public void PersistAllSessions()
        {
            List<string> sessionIds;
            lock (_lock)
            {
                sessionIds = _sessions.Keys.ToList();
            }
            foreach (string sessionId in sessionIds)
                PersistSession(sessionId);
        }

        public void PersistSession(string sessionId)
        {
            Session session;
            List<KeyValuePair<object, Destination>> items;
            lock (_lock)
            {
                // An unknown id, or a session with no pending items, writes nothing, so no empty
                // session file is created.
                if (!_sessions.TryGetValue(sessionId, out session) || session.Items.Count == 0)
                    return;
                // The list is handed off and replaced rather than copied, so items saved during
                // the write go into the new list and the next file.
                items = session.Items;
                session.Items = new List<KeyValuePair<object, Destination>>();
            }
            // The end time is taken at persist time. Only the items are written, not their
            // destinations. isPublic is true if any item was saved as Public or Both, so one Both
            // item makes the whole file public.
            XmlDocument doc = _persistance.CreateXmlSession(sessionId, session.Start, _utils.GetTimeStamp(),
                items.Select(item => item.Key).ToList(),
                items.Any(item => item.Value == Destination.Public || item.Value == Destination.Both),
                _utils.ApplicationId);
            // Each persist writes to a fresh GUID-named file, so earlier files are not overwritten
            // and the sender can delete them one at a time.
            _utils.SaveXmlFile(doc, Path.Combine(_utils.RepositoryDirectory, _utils.CreateNewGuid() + ".xml"));
        }
    }
}
