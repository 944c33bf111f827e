using System;

namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.TaskListWS
{
    /// <summary>
    /// This class reperesents the following web method request:
    /// GetTaskList.asmx\TestGetTaskList
    /// </summary>
    public class TestGetTaskListSxRequest
    {
        /// <summary>
        /// input - array of tasks objects
        /// </summary>
        public string[][] FilterInfo { get; set; }

        /// <summary>
        /// this may be "All Tasks" or "Update Tasks" or "MyTasks"
        /// </summary>
        public string View { get; set; }

        /// <summary>
        /// Current date usefull for testing purpose...
        /// </summary>
        public DateTime DateNow { get; set; }

    }
}
