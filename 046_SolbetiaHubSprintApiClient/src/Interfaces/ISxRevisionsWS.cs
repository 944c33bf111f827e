/*
 * Declares the revisions service calls: check in and out, version checks, diffs, project and user
 * queries, synchronisation and undo operations. Every call comes as a pair, a blocking method and
 * an Async counterpart that takes the same arguments and returns a Task of the same response type.
 * Most calls take a request model and return either a dedicated response type or the generic
 * SxBoolResponse.
 */
using System.Threading.Tasks;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS;

namespace Solbetia.Hub.Sprint.ApiClient.Interfaces
{
   public interface ISxRevisionsWS
   {
      #region RevisionsWS
      CheckinSxResponse Checkin(CheckInSxRequest request);
      Task<CheckinSxResponse> CheckinAsync(CheckInSxRequest request);
      CheckOutSxResponse Checkout(CheckoutSxRequest request);
      Task<CheckOutSxResponse> CheckoutAsync(CheckoutSxRequest request);
      CheckVersionNumSxResponse CheckVersionNum(CheckVersionNumSxRequest request);
      Task<CheckVersionNumSxResponse> CheckVersionNumAsync(CheckVersionNumSxRequest request);
      CreateAndCheckoutSxResponse CreateAndCheckout(CreateAndCheckoutSxRequest request);
      Task<CreateAndCheckoutSxResponse> CreateAndCheckoutAsync(CreateAndCheckoutSxRequest request);
      /// <summary>
      /// Takes only the project name as a string, not a request model.
      /// </summary>
      SxBoolResponse DeleteProject(string ProjectName);
      Task<SxBoolResponse> DeleteProjectAsync(string ProjectName);
      SxBoolResponse GetDiff(GetDiffSxRequest request);
      Task<SxBoolResponse> GetDiffAsync(GetDiffSxRequest request);
      GetCheckoutRevStatusSxResponse  GetCheckoutRevStatus(GetCheckoutRevStatusSxRequest request);
      Task<GetCheckoutRevStatusSxResponse> GetCheckoutRevStatusAsync(GetCheckoutRevStatusSxRequest request);
      /// <summary>
      /// GetIsLatestVersion reuses CheckInSxRequest, as do PartialCheckin and UndoCheckin below, so
      /// all of these share one input shape.
      /// </summary>
      GetIsLatestVersionSxResponse GetIsLatestVersion(CheckInSxRequest request);
      Task<GetIsLatestVersionSxResponse> GetIsLatestVersionAsync(CheckInSxRequest request);
      /// <summary>
      /// This call and the next several share SxGenericRequest, so the request type alone does not
      /// identify the operation.
      /// </summary>
      SxBoolResponse GetProjectHierarchy(SxGenericRequest request);
      Task<SxBoolResponse> GetProjectHierarchyAsync(SxGenericRequest request);
      GetRevisionsSxResponse  GetRevisions(SxGenericRequest request);
      Task<GetRevisionsSxResponse > GetRevisionsAsync(SxGenericRequest request);
      GetRevisionsSxResponse  GetRevisionsWithPredicate(SxGenericRequest request);
      Task<GetRevisionsSxResponse > GetRevisionsWithPredicateAsync(SxGenericRequest request);
      /// <summary>
      /// The only call in this interface with no arguments, and the only one returning
      /// SxStringResponse.
      /// </summary>
      SxStringResponse GetServerTime();
      Task<SxStringResponse> GetServerTimeAsync();
      SxBoolResponse GetUserInfo(SxGenericRequest request);
      Task<SxBoolResponse> GetUserInfoAsync(SxGenericRequest request);
      SxBoolResponse GetUsersByDCRoles(SxGenericRequest request);
      Task<SxBoolResponse> GetUsersByDCRolesAsync(SxGenericRequest request);
      /// <summary>
      /// This GetVersion takes a request and returns SxBoolResponse. ISxVersion declares a
      /// parameterless GetVersion that returns a string, so IApiClient inherits both as overloads,
      /// and likewise for GetVersionAsync.
      /// </summary>
      SxBoolResponse GetVersion(GetVersionSxRequest request);
      Task<SxBoolResponse> GetVersionAsync(GetVersionSxRequest request);
       SxBoolResponse PartialCheckin(CheckInSxRequest request);
       Task<SxBoolResponse> PartialCheckinAsync(CheckInSxRequest request);
       SynchronizeSxResponse Synchronize(SynchronizeSxRequest request);
       Task<SynchronizeSxResponse> SynchronizeAsync(SynchronizeSxRequest request);
      UndoCheckinSxResponse  UndoCheckin(CheckInSxRequest request);
      Task<UndoCheckinSxResponse > UndoCheckinAsync(CheckInSxRequest request);
      SxBoolResponse UndoCheckout(UndoCheckoutSxRequest request);
      Task<SxBoolResponse> UndoCheckoutAsync(UndoCheckoutSxRequest request);
      SxBoolResponse UpdateRevisionMetaData(UpdateRevisionMetaDataSxRequest request);
      Task<SxBoolResponse> UpdateRevisionMetaDataAsync(UpdateRevisionMetaDataSxRequest request);
      SxBoolResponse UpdateUserInfo(UpdateUserInfoSxRequest request);
      Task<SxBoolResponse> UpdateUserInfoAsync(UpdateUserInfoSxRequest request);

      #endregion RevisionsWS
   }
}
