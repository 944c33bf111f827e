namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// Revisions.asmx/Synchronize
    /// </summary>
    public class SynchronizeSxResponse : SxBoolResponse
    {
        /// <summary>
        /// The xml result of synchronize
        /// </summary>
        public string ResultXml { get; set; }

        /// <summary>
        /// In case of off baseline sync, we move the baseline 
        /// </summary>
        public string NewBaselineRevision { get; set; }
    }
}
