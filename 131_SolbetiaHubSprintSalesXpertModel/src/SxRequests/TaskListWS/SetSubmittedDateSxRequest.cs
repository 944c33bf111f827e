using System;

namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.TaskListWS
{
    /// <summary>
    /// This class reperesents the following web method request:
    /// GetTaskList.asmx\SetSubmittedDate
    /// </summary>
    public class SetSubmittedDateSxRequest
    {
        /// <summary>
        /// The project ID - input
        /// </summary>
        public long NobjID { get; set; }

        /// <summary>
        /// The submitted date - input
        /// </summary>
        public DateTime SubmittedDate { get; set; }

    }
}
