using System.Collections.Generic;

namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.TaskListWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// GetTaskList.asmx\GetTaskList
    /// </summary>
    public class GetTaskListSxResponse : SxBoolResponse
    {
        /// <summary>
        /// List of relevant tasks for the requested user
        /// </summary>
        public SerializedDataTable TableTaskListXML { get; set; }
    }
}
