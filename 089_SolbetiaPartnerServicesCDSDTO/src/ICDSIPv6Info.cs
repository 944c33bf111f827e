/*
 * Read-only interface exposing four string sequences that sort items by IPv6 capability.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.DTO
{
    public interface ICDSIPv6Info
    {
        IEnumerable<string> IPv6Capable { get; }
        IEnumerable<string> IPv6NotCapable { get; }
        IEnumerable<string> IPv6FurtherAnalysis { get; }
        IEnumerable<string> IPv6ReqUpgrade { get; }      
    }
}
