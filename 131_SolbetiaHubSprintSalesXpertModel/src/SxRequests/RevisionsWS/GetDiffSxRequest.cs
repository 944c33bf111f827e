using System;

namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// Revisions.asmx/GetDiff
    /// </summary>
    public class GetDiffSxRequest
    {
        /// <summary>
        /// Object holding revision info with “target” or “reference” state
        /// </summary>
        public string TargetRevXML { get; set; }

        /// <summary>
        /// Object holding revision info with “target” or “reference” state
        /// </summary>
        public string RefRevisionXML { get; set; }
    }
}
