namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// Revisions.asmx/GetIsLatestVersion
    /// </summary>
    public class GetIsLatestVersionSxResponse : SxBoolResponse
    {
        /// <summary>
        /// Status of checking Is Baseline Revision is latest
        /// </summary>
        public bool IsLatest { get; set; }

        /// <summary>
        /// If not latest, the true latest revision
        /// </summary>
        public string BaselineRevision { get; set; }
    }
}
