/*
 * Turns one session's tracked items into dictionaries and posts them as a JSON array over HTTP.
 * Start begins a session: it makes a new GUID session id, drops any pending records and adds a
 * startApp record. Each Track method then appends one record through Add, which stamps type,
 * session and timeStamp. SendData serializes and posts all pending records, then empties the list.
 * StopSession appends a stopApp record and posts again. Records live only in memory in this
 * object.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using JalreTix.Analytics.DataSender.interfaces;

namespace JalreTix.Analytics.DataSender
{
    /// <summary>
    /// Collects one session's items as records and posts them, as a JSON array, to the collecting
    /// server's URL.
    /// </summary>
    public class DeskMetricsWatcher : IDeskMetricsWatcher
    {
        private readonly string _serverUrl;
        private readonly IWebProxy _proxy;
        private readonly List<Dictionary<string, object>> _records = new List<Dictionary<string, object>>();
        /// <summary>
        /// Null until Start runs, so records added before Start carry a null session.
        /// </summary>
        private string _sessionId;

        public DeskMetricsWatcher(string serverUrl, IWebProxy proxy)
        {
            _serverUrl = serverUrl;
            _proxy = proxy;
        }

        public void Start(string AppId, string VersionId, int startSessionTimeStamp)
        {
            _sessionId = Guid.NewGuid().ToString();
            // Records left from an earlier session on this object are discarded here, not sent.
            _records.Clear();
            // Add returns the stored dictionary, so keys set on it afterwards still end up in the
            // posted record.
            Dictionary<string, object> record = Add("startApp", startSessionTimeStamp);
            record["appId"] = AppId;
            record["version"] = VersionId;
        }

        public void SendData()
        {
            using (WebClient client = new WebClient())
            {
                // When no proxy was given, the WebClient keeps its default proxy setting.
                if (_proxy != null)
                    client.Proxy = _proxy;
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // UploadString throws on a failed request, so the clear below is skipped and the
                // records stay pending for a later send.
                client.UploadString(_serverUrl, "POST", new JavaScriptSerializer().Serialize(_records));
            }
            // Cleared only after a successful post, so a StopSession that follows sends just its
            // own stopApp record.
            _records.Clear();
        }

        public bool StopSession(int endSessionTimeStamp)
        {
            // Added before sending, so it goes out with anything still pending; after SendData has
            // emptied the list, this posts a one-item array.
            Add("stopApp", endSessionTimeStamp);
            try
            {
                SendData();
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Logs and exceptions have no record here; they stay in the session file only.
        /// </summary>
        public void TrackAllEvents(List<object> events)
        {
            foreach (object item in events)
            {
                // Matched by runtime type; an item of any other type, or a null item, matches no
                // case and adds no record.
                switch (item)
                {
                    case UsageTrackerStructs.TrackEventInfo info:
                        TrackEvent(info.Category, info.Name, info.TimeStamp);
                        break;
                    case UsageTrackerStructs.TrackEventValueInfo info:
                        TrackEventValue(info.Category, info.Name, info.Value, info.TimeStamp);
                        break;
                    case UsageTrackerStructs.TrackEventPeriodInfo info:
                        TrackEventPeriod(info.Category, info.Name, info.Seconds, info.Success, info.TimeStamp);
                        break;
                    case UsageTrackerStructs.TrackCustomDataInfo info:
                        TrackCustomData(info.Name, info.Value, info.TimeStamp);
                        break;
                }
            }
        }

        public void TrackEvent(string EventCategory, string EventName, int timeStamp)
        {
            Dictionary<string, object> record = Add("event", timeStamp);
            record["category"] = EventCategory;
            record["name"] = EventName;
        }

        public void TrackEventPeriod(string EventCategory, string EventName, int EventTime, bool Completed, int timeStamp)
        {
            Dictionary<string, object> record = Add("eventPeriod", timeStamp);
            record["category"] = EventCategory;
            record["name"] = EventName;
            record["seconds"] = EventTime;
            record["completed"] = Completed;
        }

        public void TrackEventValue(string EventCategory, string EventName, string EventValue, int timeStamp)
        {
            Dictionary<string, object> record = Add("eventValue", timeStamp);
            record["category"] = EventCategory;
            record["name"] = EventName;
            record["value"] = EventValue;
        }

        public void TrackCustomData(string CustomDataName, string CustomDataValue, int timeStamp)
        {
            Dictionary<string, object> record = Add("customData", timeStamp);
            record["name"] = CustomDataName;
            record["value"] = CustomDataValue;
        }

        private Dictionary<string, object> Add(string type, int timeStamp)
        {
            // Every record carries these three keys. For example, TrackEvent("ui","open",100)
            // yields {type:"event", session:id, timeStamp:100, category:"ui", name:"open"}, which
            // JavaScriptSerializer writes as a JSON object.
            Dictionary<string, object> record = new Dictionary<string, object>
            {
                ["type"] = type,
                ["session"] = _sessionId,
                ["timeStamp"] = timeStamp
            };
            _records.Add(record);
            return record;
        }
    }
}
