namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// Revisions.asmx/UndoCheckin
    /// </summary>
    public class UndoCheckinSxResponse : SxBoolResponse
    {
        /// <summary>
        /// If user is checked out he will get this revision included
        /// </summary>
        public string CheckoutRevision { get; set; }

        /// <summary>
        /// If user is checked out he will get this revision included
        /// </summary>
        public string BaselineRevision { get; set; }
    }
}
