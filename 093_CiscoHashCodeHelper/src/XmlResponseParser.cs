/*
 * Turns an XML service reply into a map from a product path and an is-system flag to a reference
 * code. The entry method parses the text once and checks the header status on both of its
 * branches. On success it walks every product line item; on failure it fills errMsg from the
 * header message and the Errors element instead. A map is returned in every case, and it is empty
 * when nothing could be read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using CiscoHashCodeHelper.Interfaces;

namespace CiscoHashCodeHelper
{
    /// <summary>
    /// Reads the ICTWS answer: a Header with its Status (and Message, Errors when it failed) and a
    /// PayLoad of ProductLineItem elements, each a product path, its kind (SYSTEM for a line the
    /// configurator added, else USER) and the reference code Cisco gave it.
    /// </summary>
    public class XmlResponseParser : IXmlResponseParser
    {
        private const string STATUS_SUCCESS = "SUCCESS";
        private const string PRODUCT_TYPE_SYSTEM = "SYSTEM";
        private static readonly XNamespace Ns = Constant.XML.CISCO_RESPONSE_NAMESPACE;

        /// <summary>
        /// errMsg is written only on failure; on success the caller's value is left as it was.
        /// </summary>
        public ConcurrentDictionary<KeyValuePair<string, bool>, string> ParseResponseXmlGetRefCode(string xmlData, ref string errMsg)
        {
            var map = new ConcurrentDictionary<KeyValuePair<string, bool>, string>();
            if (string.IsNullOrEmpty(xmlData))
            {
                errMsg = Constant.ErrorMessages.GENERAL_ERROR;
                return map;
            }
            try
            {
                // Parsing comes first, so malformed text throws into the catch below and errMsg
                // receives the parser's message, whichever branch would have followed.
                XDocument xdoc = XDocument.Parse(xmlData);
                // The list BOM test searches the raw text for a tag rather than the parsed tree.
                if (IsListBomReponse(ref xmlData))
                {
                    ParseResponseXmlListBomGetRefCode(ref xdoc, ref xmlData, ref errMsg, ref map);
                }
                else if (IsResponseStatusSuccess(ref xdoc, ref errMsg))
                {
                    ParseResponseXmlCommonGetRefCode(ref xdoc, ref map);
                }
            }
            catch (Exception e)
            {
                errMsg = e.Message;
            }
            return map;
        }

        public void ParseResponseXmlCommonGetRefCode(ref XDocument xdoc, ref ConcurrentDictionary<KeyValuePair<string, bool>, string> mapProductpathToRefCode)
        {
            foreach (XElement line in xdoc.Descendants(Ns + Constant.XML.PRODUCT_LINE_ITEM))
            {
                string path = (string)line.Element(Ns + Constant.XML.CISCO_PRODUCT_PATH);
                string refCode = (string)line.Element(Ns + Constant.XML.CISCO_PRODUCT_REFERENCE);
                // A line with no path or no reference code is skipped instead of being stored
                // under an empty key.
                if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(refCode))
                {
                    continue;
                }
                // The type comparison ignores case, and a missing type counts as USER. Because the
                // flag is part of the key, one path can hold two codes, e.g. ("A/B", false) and
                // ("A/B", true), while a path repeated with the same type keeps the last code
                // read.
                bool isSystem = string.Equals((string)line.Element(Ns + Constant.XML.CISCO_PRODUCT_TYPE), PRODUCT_TYPE_SYSTEM, StringComparison.OrdinalIgnoreCase);
                mapProductpathToRefCode[new KeyValuePair<string, bool>(path, isSystem)] = refCode;
            }
        }

        /// <summary>A list BOM answer carries its lines like any other, after its own status.</summary>
        public void ParseResponseXmlListBomGetRefCode(ref XDocument xdoc, ref string xmlData, ref string errMsg, ref ConcurrentDictionary<KeyValuePair<string, bool>, string> mapProductpathToRefCode)
        {
            if (!IsResponseStatusSuccess(ref xdoc, ref errMsg))
            {
                return;
            }
            ParseResponseXmlCommonGetRefCode(ref xdoc, ref mapProductpathToRefCode);
        }

        public bool IsResponseStatusSuccess(ref XDocument xdoc, ref string errMsg)
        {
            // Null propagation means a reply with no root element or no Header reads as a failed
            // status rather than throwing.
            XElement header = xdoc.Root?.Element(Ns + Constant.XML.HEADER);
            string status = (string)header?.Element(Ns + Constant.XML.STATUS);
            if (string.Equals(status, STATUS_SUCCESS, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            var texts = new List<string>();
            string message = (string)header?.Element(Ns + Constant.XML.MESSAGE);
            if (!string.IsNullOrEmpty(message))
            {
                texts.Add(message);
            }
            XElement errors = xdoc.Root?.Element(Ns + Constant.XML.ERRORS);
            if (errors != null)
            {
                texts.AddRange(errors.Elements().Select(e => e.Value).Where(v => !string.IsNullOrEmpty(v)));
            }
            // For example, the message "Bad request" plus error texts "E1" and "E2" give "Bad
            // request; E1; E2"; when there is no text at all, the general error is used.
            errMsg = texts.Count > 0 ? string.Join("; ", texts) : Constant.ErrorMessages.GENERAL_ERROR;
            return false;
        }

        public bool IsListBomReponse(ref string xmlData)
        {
            return xmlData != null && xmlData.Contains(Constant.XML.XML_TAG_CISCO_LIST_BOM_RESPONSE);
        }
    }
}
