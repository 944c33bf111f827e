using System;

namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// Revisions.asmx/GetVersion
    /// </summary>
    public class GetVersionSxRequest
    {
        /// <summary>
        /// Object holding revision info with “target” or “reference” state
        /// </summary>
        public string TargetRevisionXML { get; set; }

        /// <summary>
        /// Object holding revision info with “target” or “reference” state
        /// </summary>
        public string RefRevisionXML { get; set; }

        /// <summary>
        /// In this XML code is added information about user that may be missing in Design Center.
        /// </summary>
        public string UserInfoRequestXML { get; set; }
    }
}
