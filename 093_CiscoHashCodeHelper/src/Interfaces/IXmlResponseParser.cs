/*
 * Parser contract that turns response XML into a concurrent map from a string-and-flag key to a
 * reference code, checks response status, and returns error text through ref strings.
 */
namespace CiscoHashCodeHelper.Interfaces
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public interface IXmlResponseParser
    {
        /// <summary>
        /// KeyValuePair keys compare by both parts, so one string with true and with false gives
        /// two separate entries.
        /// </summary>
        ConcurrentDictionary<KeyValuePair<string, bool>, string> ParseResponseXmlGetRefCode(string xmlData, ref string errMsg);

        void ParseResponseXmlCommonGetRefCode(ref XDocument xdoc, ref ConcurrentDictionary<KeyValuePair<string, bool>, string> mapProductpathToRefCode);

        void ParseResponseXmlListBomGetRefCode(ref XDocument xdoc, ref string xmlData, ref string errMsg,
            ref ConcurrentDictionary<KeyValuePair<string, bool>, string> mapProductpathToRefCode);

        bool IsResponseStatusSuccess(ref XDocument xdoc, ref string errMsg);

        bool IsListBomReponse(ref string xmlData);
    }
}
