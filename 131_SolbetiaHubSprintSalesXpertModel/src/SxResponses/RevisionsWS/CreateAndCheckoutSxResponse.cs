namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// Revisions.asmx/CreateAndCheckout
    /// </summary>
    public class CreateAndCheckoutSxResponse : SxBoolResponse
    {

        /// <summary>
        /// output - The result of the checkout
        /// </summary>
        public string CheckoutRev { get; set; }

        /// <summary>
        /// output - The new baseline revision
        /// </summary>
        public string NewBaselineRev { get; set; }

        /// <summary>
        /// The project id array of the project(s) that were created
        /// </summary>
        public string[] ArrProjectID { get; set; }

        /// <summary>
        /// In this XML code the web service return information about users that don't exists in DesignCenter.
        /// </summary>
        public string UserInfoRespnseXmlNode { get; set; }
    }
}
