namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses
{
    /// <summary>
    /// This class represent a generic Response Status
    /// </summary>
    public class SxResponseStatus
    {
        /// <summary>
        /// General decission on a web method, Warning is a success - but user should be notified
        /// </summary>
        public SxActionStatusEnum ActionStatus { get; set; }
        
        /// <summary>
        /// Specific detailed status that can be helpful to client-side
        /// </summary>
        public SxDetailedActionStatusEnum DetailedActionStatus { get; set; }

        /// <summary>
        /// Internal usage when need to reach server internal status directly
        /// </summary>
        public string DetailedStatus { get; set; }

        /// <summary>
        /// If user info needed he will get this info 
        /// </summary>
        public string UserMessge { get; set; }

        /// <summary>
        /// Internal logging message
        /// </summary>
        public string LogMessage { get; set; }
    }
}
