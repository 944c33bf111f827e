using System.Collections.Generic;


namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.TaskListWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// GetTaskList.asmx\TestGetTaskList
    /// </summary>
    public class TestGetTaskListSxResponse : SxBoolResponse
    {
        /// <summary>
        /// List of relevant tasks for the requested user
        /// </summary>
        public SerializedDataTable TableTaskListXML { get; set; }
    }
}
