namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// Revisions.asmx/CheckVersionNum
    /// </summary>
    public class CheckVersionNumSxResponse : SxBoolResponse
    {

        /// <summary>
        /// The result for checking of the version number
        /// </summary>
        public string UpdateState { get; set; }

        /// <summary>
        /// The result for checking of the software version number
        /// </summary>
        public string SoftwareUpdateState { get; set; }

        /// <summary>
        /// The min required version fro SalesXpert software
        /// </summary>
        public string MinSoftwareVersion { get; set; }
    }
}
