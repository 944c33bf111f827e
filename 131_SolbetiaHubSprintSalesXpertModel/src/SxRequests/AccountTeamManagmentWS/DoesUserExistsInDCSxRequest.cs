namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.AccountTeamManagmentWS
{
    /// <summary>
    /// This class reperesent the following web method request:
    /// AccountTeamsManagementWS.asmx/DoesUserExistsInDC
    /// </summary>
    public class DoesUserExistsInDCSxRequest
    {
        /// <summary>
        /// input - the user name that we check for it's existence in DC
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// input - the fileserver URL of the server that hold DC
        /// </summary>
        public string FileServerURL { get; set; }
    }
}
