namespace Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.TaskListWS
{
    /// <summary>
    /// This class reperesent the following web method response:
    /// GetTaskList.asmx\UpdateTasks
    /// </summary>
    public class UpdateTasksSxResponse : SxBoolResponse
    {

        /// <summary>
        /// Table of dependencies conflicts detected
        /// </summary>
        public SerializedDataTable ConflictsTableXML { get; set; }

        /// <summary>
        /// After updating tasks, user should receive a list of him to update
        /// </summary>
        public SerializedDataTable UpdatedTasksTableXML { get; set; }
    }
}
