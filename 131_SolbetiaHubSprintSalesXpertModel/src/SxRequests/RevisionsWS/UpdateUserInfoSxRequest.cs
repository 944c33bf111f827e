namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// Revisions.asmx/UpdateUserInfo
    /// </summary>
    public class UpdateUserInfoSxRequest
    {

        /// <summary>
        /// User Windows username
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// User full name to update
        /// </summary>
        public string UserFullName { get; set; }
    }
}
