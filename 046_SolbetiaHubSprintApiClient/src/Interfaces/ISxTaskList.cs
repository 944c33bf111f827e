/*
 * Declares the task list calls: fetching a task list, updating tasks and setting a submitted date,
 * each as a blocking method and an Async Task form.
 */
using System.Threading.Tasks;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.TaskListWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.TaskListWS;

namespace Solbetia.Hub.Sprint.ApiClient.Interfaces
{
   public interface ISxTaskList
   {
      #region TaskList
      GetTaskListSxResponse  GetTaskList(GetTaskListSxRequest request);
      Task<GetTaskListSxResponse > GetTaskListAsync(GetTaskListSxRequest request);
      UpdateTasksSxResponse UpdateTasks(UpdateTasksSxRequest request);
      Task<UpdateTasksSxResponse> UpdateTasksAsync(UpdateTasksSxRequest request);
      SxBoolResponse SetSubmittedDate(SetSubmittedDateSxRequest request);
      Task<SxBoolResponse> SetSubmittedDateAsync(SetSubmittedDateSxRequest request);

      /// <summary>
      /// TestGetTaskList has its own request and response models, separate from those of
      /// GetTaskList, and is paired with an Async form like the rest.
      /// </summary>
      TestGetTaskListSxResponse TestGetTaskList(TestGetTaskListSxRequest request);
      Task<TestGetTaskListSxResponse> TestGetTaskListAsync(TestGetTaskListSxRequest request);

      #endregion TaskList
   }
}
