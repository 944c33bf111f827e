namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// Revisions.asmx/GetCheckoutRevStatus
    /// </summary>
    public class GetCheckoutRevStatusSxRequest : SxGenericRequest
    {
        /// <summary>
        /// input - the user that try to get the checkout
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// input - The checkout revision that we want to see if user is checked out
        /// </summary>
        public string CheckoutRevision { get; set; }
    }
}
