namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.TaskListWS
{
    /// <summary>
    /// This class reperesents the following web method request:
    /// GetTaskList.asmx\GetTaskList
    /// </summary>
    public class GetTaskListSxRequest
    {
        /// <summary>
        /// input - array of tasks objects
        /// </summary>
        public string[][] FilterInfo { get; set; }

        /// <summary>
        /// this may be "All Tasks" or "Update Tasks" or "MyTasks"
        /// </summary>
        public string View { get; set; }

    }
}
