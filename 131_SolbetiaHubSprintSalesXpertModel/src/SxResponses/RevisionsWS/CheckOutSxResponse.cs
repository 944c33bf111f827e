namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// Revisions.asmx/Checkout
    /// </summary>
    public class CheckOutSxResponse : SxBoolResponse
    {
        /// <summary>
        /// Checkout revision generated
        /// </summary>
        public string CheckoutRevision { get; set; }

        /// <summary>
        /// User fullnames that locked the project
        /// </summary>
        public string CheckoutUserList { get; set; }

        /// <summary>
        /// In this XML code the web service return information about users that don't exists in DesignCenter.
        /// </summary>
        public string UserInfoResponse { get; set; }
    }
}
