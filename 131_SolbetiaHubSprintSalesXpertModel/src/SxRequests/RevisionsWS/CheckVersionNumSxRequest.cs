using System;

namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// Revisions.asmx/CheckVersionNum
    /// </summary>
    public class CheckVersionNumSxRequest
    {

        /// <summary>
        /// The version number of the configurator database in the design
        /// </summary>
        public string ClientVersion { get; set; }

        /// <summary>
        /// The modified date of the server
        /// </summary>
        public DateTime VersionDate { get; set; }

        /// <summary>
        /// The version number of the SalesXpert software
        /// </summary>
        public string ClientSoftwareVersion { get; set; }
    }
}
