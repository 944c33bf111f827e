/*
 * Pairs a project's Guid with an XML document held as a plain string.
 */
using System;

namespace Solbetia.Hub.Sprint.BPM.Models.BPMRequests
{
    public class BPMOutboundXmlDocRequest
    {        
        public Guid ProjectId { get; set; }
        public string XmlDocument { get; set; }
    }
}
