namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// Revisions.asmx/Checkout
    /// </summary>
    public class CheckoutSxRequest : SxGenericRequest
    {
        /// <summary>
        /// the user that got the checkout
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The root revision that needs to be checked out
        /// </summary>
        public string BaseLineRevision { get; set; }

        /// <summary>
        /// The mode of each project separted throw ','
        /// </summary>
        public string CheckoutModeCSV { get; set; }

        /// <summary>
        /// In this XML code is added information about user that may be missing in Design Center.
        /// </summary>
        public string UserInfoRequestXML { get; set; }

    }
}
