namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.AccountTeamManagmentWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// AccountTeamsManagementWS.asmx/UpdateUserRelatedProjectsInfo
    /// </summary>
    public class UpdateUserRelatedProjectsInfoSxRequest
    {

        /// <summary>
        /// input - the user email that we check for it's existence in DC
        /// </summary>
        public string UserEmail { get; set; }

        /// <summary>
        /// input - XML representing the relevant projects names and attributes that are related to user by account
        /// </summary>
        public string RelevantDesignsXML { get; set; }

        /// <summary>
        /// input - the fileserver URL of the server that hold DC
        /// </summary>
        public string FileServerURL { get; set; }

        /// <summary>
        /// input - user name to update in case user email mismatch
        /// </summary>
        public string UserName { get; set; }
    }
}
