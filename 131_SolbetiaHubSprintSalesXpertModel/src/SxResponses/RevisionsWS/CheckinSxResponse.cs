namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// Revisions.asmx/Checkin
    /// </summary>
    public class CheckinSxResponse : SxBoolResponse
    {
        /// <summary>
        /// The new baseline revision
        /// </summary>
        public string BaselineRevOut { get; set; }

        /// <summary>
        /// DC metadata if someone wants
        /// </summary>
        public string DcInfo { get; set; }
    }
}
