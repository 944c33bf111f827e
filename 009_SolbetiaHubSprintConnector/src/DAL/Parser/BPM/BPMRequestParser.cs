/*
 * Builds a BPM outbound XML document request from a design id and an XML string, and rejects a
 * null or empty string before anything is built.
 */
using System;
using Solbetia.Hub.Sprint.BPM.Models.BPMRequests;
using Solbetia.Hub.Sprint.Connector.Common;

namespace Solbetia.Hub.Sprint.Connector.DAL.Parser.BPM
{
    public class BPMRequestParser
    {
        public static BPMOutboundXmlDocRequest ParseToBPMOutboundXmlDocRequest(int designId, string xmlDoc)
        {
            // A whitespace-only string passes this check, because only null or empty is rejected.
            if (string.IsNullOrEmpty(xmlDoc) )
            {
                ParserHelper.ArgumentErrorHandle("ParseToBPMOutboundXmlDocRequest throw argument exception");
                throw new ArgumentException("ParseToBPMOutboundXmlDocRequest throw argument exception", nameof(xmlDoc));
            }
            var projectId = ExtensionMethods.ConvertIntToGuid(designId);
            return new BPMOutboundXmlDocRequest
            {
                XmlDocument = xmlDoc,
                ProjectId = projectId
            };
        }
    }
}
