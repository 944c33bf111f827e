namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// Revisions.asmx/Synchronize
    /// </summary>
    public class SynchronizeSxRequest
    {
        /// <summary>
        /// The baseline revision to Synch From
        /// </summary>
        public string BaseLineRevision { get; set; }

        /// <summary>
        /// The latest checkout
        /// </summary>
        public string CheckOutRevision { get; set; }

        /// <summary>
        /// multiple
        /// input selected Modes for projects, if NULL will sync everything
        /// output result MODES for projects that were synched
        /// </summary>
        public string ActionModeArray { get; set; }

        /// <summary>
        /// The most current XML server XML
        /// </summary>
        public string CurrentXML { get; set; }
    }
}
