namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// Revisions.asmx/GetCheckoutRevStatus
    /// </summary>
    public class GetCheckoutRevStatusSxResponse : SxBoolResponse
    {
        /// <summary>
        /// output - Is the user checkedout
        /// </summary>
        public string CheckoutStatus { get; set; }
    }
}
