namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.TaskListWS
{
    /// <summary>
    /// This class represents the following web method request:
    /// GetTaskList.asmx\UpdateTasks
    /// </summary>
    public class UpdateTasksSxRequest
    {

        /// <summary>
        /// input
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// input - task list that need to be updated
        /// </summary>
        public SerializedDataTable TableTasksToUpdateXML { get; set; }

        /// <summary>
        /// input - array of tasks objects
        /// </summary>
        public string[][] FilterInfo { get; set; }

        /// <summary>
        /// this may be "All Tasks" or "Update Tasks" or "MyTasks"
        /// </summary>
        public string View { get; set; }

        /// <summary>
        /// input
        /// </summary>
        public string FileServerInfoXML { get; set; }

    }
}
