namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// Revisions.asmx/CreateAndCheckout
    /// </summary>
    public class CreateAndCheckoutSxRequest
    {


        /// <summary>
        /// who is the actor of the checkout
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// names of the projects to be created
        /// </summary>
        public string[] ProjectNames { get; set; }

        /// <summary>
        /// the default baseline revision
        /// </summary>
        public string BaselineRev { get; set; }

        /// <summary>
        /// USERINFOREQUEST
        /// </summary>
        public string UserInfoRequestXmlNode { get; set; }
    }
}
