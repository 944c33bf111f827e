namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// Revisions.asmx/UndoCheckout
    /// </summary>
    public class UndoCheckoutSxRequest : SxGenericRequest
    {


        /// <summary>
        /// The user that undo the checkout
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The active checkout revision
        /// </summary>
        public string CheckoutRevision { get; set; }

        /// <summary>
        /// With ProjectID and CurrentProject inherited from SxGenericRequest, this request can name
        /// its project in three ways.
        /// </summary>
        public string ProjectName { get; set; }
    }
}
