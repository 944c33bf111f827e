namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// Revisions.asmx/UpdateRevisionMetaData
    /// </summary>
    public class UpdateRevisionMetaDataSxRequest
    {

        /// <summary>
        /// the designation of the revision
        /// </summary>
        public string RevisionID { get; set; }

        /// <summary>
        /// A comment used to describe the revision
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// A label to categorize a revision
        /// </summary>
        public string Label { get; set; }
        
        /// <summary>
        /// input - selected Modes for ALL projects in revision
        /// </summary>
        public string ActionModeArrayCSV { get; set; }
    }
}
