/*
 * Declares the account team calls, each as a blocking method plus an Async twin that returns a
 * Task of the same SxBoolResponse.
 */
using System.Threading.Tasks;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.AccountTeamManagmentWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses;

namespace Solbetia.Hub.Sprint.ApiClient.Interfaces
{
   public interface ISxAccountTeamManagment
   {
#region AccountTeamManagment

      SxBoolResponse DoesUserExistInDC(DoesUserExistsInDCSxRequest request);
      Task<SxBoolResponse> DoesUserExistInDCAsync(DoesUserExistsInDCSxRequest request);
      /// <summary>
      /// Unlike its neighbours, this call takes a bare user email string instead of a request
      /// model, and so does its Async form.
      /// </summary>
      SxBoolResponse FindUserRelatedProjects(string p_strUserEmail);
      Task<SxBoolResponse> FindUserRelatedProjectsAsync(string p_strUserEmail);
      SxBoolResponse UpdateUserRelatedProjectsInfo(UpdateUserRelatedProjectsInfoSxRequest request);
      Task<SxBoolResponse> UpdateUserRelatedProjectsInfoAsync(UpdateUserRelatedProjectsInfoSxRequest request);

#endregion AccountTeamManagment 
   }

}
