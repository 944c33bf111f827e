namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// Revisions.asmx/GetRevisions
    /// </summary>
    public class GetRevisionsSxResponse : SxBoolResponse
    {
        /// <summary>
        /// The result of the GetRevisions request
        /// </summary>
        public SerializedDataTable TableResultXML { get; set; }
    }
}
