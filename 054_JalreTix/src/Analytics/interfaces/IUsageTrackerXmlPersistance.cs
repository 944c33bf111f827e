/*
 * Converts one session's data to an XmlDocument, and reads a saved session file back into the same
 * set of values.
 */
using System.Collections.Generic;
using System.Xml;

namespace JalreTix.Analytics.interfaces
{
    public interface IUsageTrackerXmlPersistance
    {
        XmlDocument CreateXmlSession(
            string sessionId, 
            int startSessionTime, 
            int endSessionTimeStamp, 
            List<object> events, 
            bool isPublic,
            string applicationId);

        /// <summary>
        /// All outputs are ref parameters, so callers must assign each variable before the call.
        /// </summary>
        void ParseXmlSessionFile(string file, 
            ref string sessionId, 
            ref int startTime, 
            ref int endTime, 
            ref List<object> listOfEvents, 
            ref bool isPublic, 
            ref string applicationId);


    }
}
