using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solbetia.Hub.Sprint.ApiClient.Interfaces;
using Solbetia.Hub.Sprint.BPM.Models.BPMRequests;
using Solbetia.Hub.Sprint.BPM.Models.BPMResponses;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.AccountTeamManagmentWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.TaskListWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.TaskListWS;


namespace Solbetia.Hub.Sprint.ApiClient
{
    public partial class ApiClient : IApiClient
    {
        /// <summary>
        /// Set once in the constructor and never null after it returns, so the request helpers use
        /// it without checking.
        /// </summary>
        private IApiClientLogger _logger;
        /// <summary>
        /// Set once in the constructor and never null after it returns; it turns every request into
        /// JSON and every reply body back into an object.
        /// </summary>
        private IApiClientJsonSerializer _serializer;
        /// <summary>
        /// Kept so each call can build a fresh web client from the current settings; ServerUrl is
        /// read on every call.
        /// </summary>
        private ApiClientOptions _options;


        

        #region BPM
        /// <summary>
        /// Server interface method to upload previously created (ProjectDataDocumenet) xml document to BPM server.
        /// </summary>
        /// <param name="request">hub request objet with xml project design creation (PDD) as a data.</param>
        /// <returns>Returned bool value define success of upload.</returns>
        public BPMBoolResponse UploadPDD(BPMOutboundXmlDocRequest request)
        {
            // Like every synchronous call here, this returns null instead of throwing when the
            // transport or deserialization fails. When the server answers with an HTTP error and a
            // body, the result is that body deserialized as the response type, so a non-null
            // result does not by itself mean the upload succeeded.
            return SendHubRequestJsonUploadString<BPMOutboundXmlDocRequest, BPMBoolResponse>(request, ApiUriStrings.BPM.UploadPDD); 
        }



        /// <summary>
        /// Asynchronous version of UploadPDD
        /// </summary>
        public Task<BPMBoolResponse> UploadPDDAsync(BPMOutboundXmlDocRequest request)
        {
            // Runs the blocking call on a thread-pool task. The helper catches and logs failures,
            // so the task normally completes with a null result rather than faulting; callers must
            // check the result, not the task state.
            return Task<BPMBoolResponse>.Factory.StartNew(() => UploadPDD(request));
        }






        /// <summary>
        /// Server interface method to upload previously created (ProjectDataDocumenet) xml document to BPM server.
        /// </summary>
        /// <param name="request">hub request objet with xml ERP order output (EEOR) as a data.</param>
        /// <returns>Returned bool value define success of upload.</returns>
        public BPMBoolResponse UploadEEOR(BPMOutboundXmlDocRequest request)
        {
            // Same helper and same null and error-body rules as UploadPDD; only the endpoint
            // differs.
            return SendHubRequestJsonUploadString<BPMOutboundXmlDocRequest, BPMBoolResponse>(request, ApiUriStrings.BPM.UploadEEOR);
        }



        /// <summary>
        /// Asynchronous version of UploadEEOR
        /// </summary>
        public Task<BPMBoolResponse> UploadEEORAsync(BPMOutboundXmlDocRequest request)
        {
            // Wraps the blocking call in a task; a failure shows up as a null result, not a
            // faulted task.
            return Task<BPMBoolResponse>.Factory.StartNew(() => UploadEEOR(request));
        }



        #endregion







        #region SxVersion
        /// <summary>
        /// Server interface method to get SalesXpert Version.
        /// </summary>
        /// <returns>Returned string SalesXpert version.</returns>
        public string GetVersion()
        {
            // Sends a GET with no body. The reply must be a JSON string literal, because it is
            // deserialized as string rather than used raw; null means the call failed or the error
            // body could not be read.
            return SendHubRequestJsonDownloadString<string>(ApiUriStrings.SxVersion.GetSXVersion);
        }



        /// <summary>
        /// Asynchronous version of GetVersion
        /// </summary>
        public Task<string> GetVersionAsync()
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<string>.Factory.StartNew(() => GetVersion());
        }

        #endregion






        #region SxTaskList

        /// <summary>
        /// Server interface method to Get Task List Sx.
        /// </summary>
        /// <param name="request">Sx request object with GetTaskList Method.</param>
        /// <returns>Returned Get Task List response object</returns>
        public GetTaskListSxResponse GetTaskList(GetTaskListSxRequest request)
        {
            // Every request-bearing call posts the serialized request as JSON. A null result means
            // failure, so callers must null-check before reading fields.
            return SendHubRequestJsonUploadString<GetTaskListSxRequest, GetTaskListSxResponse>(request, ApiUriStrings.SxTaskList.GetTaskList);
        }


        /// <summary>
        /// Asynchronous version of GetTaskList
        /// </summary>
        public Task<GetTaskListSxResponse> GetTaskListAsync(GetTaskListSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<GetTaskListSxResponse>.Factory.StartNew(() => GetTaskList(request));
        }





        /// <summary>
        /// Server interface method to SalesXpert Update Task List.
        /// </summary>
        /// <param name="request">Sx request object with UpdateTaskList Method.</param>
        /// <returns>Returned Update Tasks response object</returns>
        public UpdateTasksSxResponse UpdateTasks(UpdateTasksSxRequest request)
        {
            // An HTTP error reply with a body is still returned as this response type, so check
            // its own status fields as well as null.
            return SendHubRequestJsonUploadString<UpdateTasksSxRequest, UpdateTasksSxResponse>(request, ApiUriStrings.SxTaskList.UpdateTasks);
        }



        /// <summary>
        /// Asynchronous version of UpdateTasks
        /// </summary>
        public Task<UpdateTasksSxResponse> UpdateTasksAsync(UpdateTasksSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<UpdateTasksSxResponse>.Factory.StartNew(() => UpdateTasks(request));
        }





        /// <summary>
        /// Server interface method to SalesXpert Set Submitted Date.
        /// </summary>
        /// <param name="request">Sx request object with SetSubmittedDate Method.</param>
        /// <returns>Returned sx bool response object.</returns>
        public SxBoolResponse SetSubmittedDate(SetSubmittedDateSxRequest request)
        {
            // The bool response may be null on failure, so test the object before reading its
            // value.
            return SendHubRequestJsonUploadString<SetSubmittedDateSxRequest, SxBoolResponse>(request, ApiUriStrings.SxTaskList.SetSubmittedDate);
        }



        /// <summary>
        /// Asynchronous version of SetSubmittedDate
        /// </summary>
        public Task<SxBoolResponse> SetSubmittedDateAsync(SetSubmittedDateSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => SetSubmittedDate(request));
        }





        /// <summary>
        /// Server interface method to Test Get Task List Sx.
        /// </summary>
        /// <param name="request">Sx request object with TestGetTaskList Method.</param>
        /// <returns>Returned Test Get Task List response object</returns>
        public TestGetTaskListSxResponse TestGetTaskList(TestGetTaskListSxRequest request)
        {
            // Posts to a separate endpoint from GetTaskList even though the call shape is the
            // same.
            return SendHubRequestJsonUploadString<TestGetTaskListSxRequest, TestGetTaskListSxResponse>(request, ApiUriStrings.SxTaskList.TestGetTaskList);
        }


        /// <summary>
        /// Asynchronous version of TestGetTaskList
        /// </summary>
        public Task<TestGetTaskListSxResponse> TestGetTaskListAsync(TestGetTaskListSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<TestGetTaskListSxResponse>.Factory.StartNew(() => TestGetTaskList(request));
        }


        #endregion






        #region SxAccountTeamManagment

        /// <summary>
        /// Server interface method to Does User Exist In DC Sx.
        /// </summary>
        /// <param name="request">Sx request object with DoesUserExistInDC Method.</param>
        /// <returns>Returned DoesUserExistInDC Sx response object</returns>
        public SxBoolResponse DoesUserExistInDC(DoesUserExistsInDCSxRequest request)
        {
            // A null result means the check could not be made; it must not be read as "user does
            // not exist".
            return SendHubRequestJsonUploadString<DoesUserExistsInDCSxRequest, SxBoolResponse>(request, ApiUriStrings.SxAccountTeamManagment.DoesUserExistInDC);
        }


        /// <summary>
        /// Asynchronous version of DoesUserExistInDC
        /// </summary>
        public Task<SxBoolResponse> DoesUserExistInDCAsync(DoesUserExistsInDCSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => DoesUserExistInDC(request));
        }



        /// <summary>
        /// Server interface method to FindUserRelatedProjects Sx.
        /// </summary>
        /// <param name="userEmail">User e-mail to find related projects for.</param>
        /// <returns>Returned FindUserRelatedProjects Sx response object</returns>
        public SxBoolResponse FindUserRelatedProjects(string userEmail)
        {
            // The bare e-mail string is serialized as JSON, so the body is a quoted JSON string,
            // not a wrapper object. The Req : class constraint allows string here.
            return SendHubRequestJsonUploadString<string, SxBoolResponse>(userEmail, ApiUriStrings.SxAccountTeamManagment.FindUserRelatedProjects);
        }


        /// <summary>
        /// Asynchronous version of FindUserRelatedProjects
        /// </summary>
        public Task<SxBoolResponse> FindUserRelatedProjectsAsync(string userEmail)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => FindUserRelatedProjects(userEmail));
        }


        /// <summary>
        /// Server interface method to UpdateUserRelatedProjectsInfo Sx.
        /// </summary>
        /// <param name="request">Sx request object with UpdateUserRelatedProjectsInfo Method.</param>
        /// <returns>Returned UpdateUserRelatedProjectsInfo Sx response object</returns>
        public SxBoolResponse UpdateUserRelatedProjectsInfo(UpdateUserRelatedProjectsInfoSxRequest request)
        {
            // The bool response may be null on failure, so test the object before reading its
            // value.
            return SendHubRequestJsonUploadString<UpdateUserRelatedProjectsInfoSxRequest, SxBoolResponse>(request, ApiUriStrings.SxAccountTeamManagment.UpdateUserRelatedProjectsInfo);
        }


        /// <summary>
        /// Asynchronous version of UpdateUserRelatedProjectsInfo
        /// </summary>
        public Task<SxBoolResponse> UpdateUserRelatedProjectsInfoAsync(UpdateUserRelatedProjectsInfoSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => UpdateUserRelatedProjectsInfo(request));
        }

        #endregion







        #region SxRevisions
        /// <summary>
        /// Server interface method to Get Revisions Sx.
        /// </summary>
        /// <param name="request">Sx request object with Get Revisions Method.</param>
        /// <returns>Returned Get Revisions response object</returns>
        public GetRevisionsSxResponse GetRevisions(SxGenericRequest request)
        {
            // Shares the request type with GetRevisionsWithPredicate; only the endpoint decides
            // which operation runs.
            return SendHubRequestJsonUploadString<SxGenericRequest, GetRevisionsSxResponse>(request, ApiUriStrings.SxRevisions.GetRevisions);
        }


        /// <summary>
        /// Asynchronous version of GetRevisions
        /// </summary>
        public Task<GetRevisionsSxResponse> GetRevisionsAsync(SxGenericRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<GetRevisionsSxResponse>.Factory.StartNew(() => GetRevisions(request));
        }






        /// <summary>
        /// Server interface method to Get Revisions With Predicate Sx.
        /// </summary>
        /// <param name="request">Sx request object with Get Revisions With Predicate Method.</param>
        /// <returns>Returned Get Revisions response object</returns>
        public GetRevisionsSxResponse GetRevisionsWithPredicate(SxGenericRequest request)
        {
            // Same request and response types as GetRevisions but a different endpoint.
            return SendHubRequestJsonUploadString<SxGenericRequest, GetRevisionsSxResponse>(request, ApiUriStrings.SxRevisions.GetRevisionsWithPredicate);
        }



        /// <summary>
        /// Asynchronous version of GetRevisionsWithPredicate
        /// </summary>
        public Task<GetRevisionsSxResponse> GetRevisionsWithPredicateAsync(SxGenericRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<GetRevisionsSxResponse>.Factory.StartNew(() => GetRevisionsWithPredicate(request));
        }






        /// <summary>
        /// Server interface method to Get Project Hierarchy Sx.
        /// </summary>
        /// <param name="request">Sx request object with Get Project Hierarchy Method.</param>
        /// <returns>Returned bool response object</returns>
        public SxBoolResponse GetProjectHierarchy(SxGenericRequest request)
        {
            // Returns the generic bool response, so any hierarchy data is not typed on this side.
            return SendHubRequestJsonUploadString<SxGenericRequest, SxBoolResponse>(request, ApiUriStrings.SxRevisions.GetProjectHierarchy);
        }



        /// <summary>
        /// Asynchronous version of GetProjectHierarchy
        /// </summary>
        public Task<SxBoolResponse> GetProjectHierarchyAsync(SxGenericRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => GetProjectHierarchy(request));
        }






        /// <summary>
        /// Server interface method to Get Version Sx.
        /// </summary>
        /// <param name="request">Sx request object with GetVersion Method.</param>
        /// <returns>Returned bool response object</returns>
        public SxBoolResponse GetVersion(GetVersionSxRequest request)
        {
            // This overload posts a request to the revisions endpoint. It is separate from the
            // parameterless GetVersion, which does a GET to the version endpoint and returns a
            // plain string.
            return SendHubRequestJsonUploadString<GetVersionSxRequest, SxBoolResponse>(request, ApiUriStrings.SxRevisions.GetVersion);
        }



        /// <summary>
        /// Asynchronous version of GetVersion
        /// </summary>
        public Task<SxBoolResponse> GetVersionAsync(GetVersionSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => GetVersion(request));
        }






        /// <summary>
        /// Server interface method to Get Diff Sx.
        /// </summary>
        /// <param name="request">Sx request object with GetDiff Method.</param>
        /// <returns>Returned bool response object</returns>
        public SxBoolResponse GetDiff(GetDiffSxRequest request)
        {
            // Returns the generic bool response; null means failure.
            return SendHubRequestJsonUploadString<GetDiffSxRequest, SxBoolResponse>(request, ApiUriStrings.SxRevisions.GetDiff);
        }



        /// <summary>
        /// Asynchronous version of GetDiff
        /// </summary>
        public Task<SxBoolResponse> GetDiffAsync(GetDiffSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => GetDiff(request));
        }






        /// <summary>
        /// Server interface method to Update Revision Meta Data Sx.
        /// </summary>
        /// <param name="request">Sx request object with UpdateRevisionMetaData Method.</param>
        /// <returns>Returned bool response object</returns>
        public SxBoolResponse UpdateRevisionMetaData(UpdateRevisionMetaDataSxRequest request)
        {
            // Returns the generic bool response; null means failure.
            return SendHubRequestJsonUploadString<UpdateRevisionMetaDataSxRequest, SxBoolResponse>(request, ApiUriStrings.SxRevisions.UpdateRevisionMetaData);
        }



        /// <summary>
        /// Asynchronous version of UpdateRevisionMetaData
        /// </summary>
        public Task<SxBoolResponse> UpdateRevisionMetaDataAsync(UpdateRevisionMetaDataSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => UpdateRevisionMetaData(request));
        }






        /// <summary>
        /// Server interface method to Create Sx.
        /// </summary>
        /// <param name="request">Sx request object with CreateRev And Checkout Method.</param>
        /// <returns>Returned Create And Checkout response object</returns>
        public CreateAndCheckoutSxResponse CreateAndCheckout(CreateAndCheckoutSxRequest request)
        {
            // One round trip creates the revision and checks it out. A null result does not show
            // whether the server got as far as creating it.
            return SendHubRequestJsonUploadString<CreateAndCheckoutSxRequest, CreateAndCheckoutSxResponse>(request, ApiUriStrings.SxRevisions.CreateAndCheckout);
        }


        /// <summary>
        /// Asynchronous version of CreateAndCheckout
        /// </summary>
        public Task<CreateAndCheckoutSxResponse> CreateAndCheckoutAsync(CreateAndCheckoutSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<CreateAndCheckoutSxResponse>.Factory.StartNew(() => CreateAndCheckout(request));
        }






        /// <summary>
        /// Server interface method to Check-in Sx.
        /// </summary>
        /// <param name="request">Sx request object with Check-In Method.</param>
        /// <returns>Returned Checkin response object</returns>
        public CheckinSxResponse Checkin(CheckInSxRequest request)
        {
            // Check-in, partial check-in, undo check-in and the latest-version query all take
            // CheckInSxRequest and differ only by endpoint and response type.
            return SendHubRequestJsonUploadString<CheckInSxRequest, CheckinSxResponse>(request, ApiUriStrings.SxRevisions.Checkin);
        }


        /// <summary>
        /// Asynchronous version of Checkin
        /// </summary>
        public Task<CheckinSxResponse> CheckinAsync(CheckInSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<CheckinSxResponse>.Factory.StartNew(() => Checkin(request));
        }






        /// <summary>
        /// Server interface method to Partial Checkin Sx.
        /// </summary>
        /// <param name="request">Sx request object with PartialCheckin Method.</param>
        /// <returns>Returned bool response object</returns>
        public SxBoolResponse PartialCheckin(CheckInSxRequest request)
        {
            // Same request type as Checkin, but a partial check-in only returns the generic bool
            // response.
            return SendHubRequestJsonUploadString<CheckInSxRequest, SxBoolResponse>(request, ApiUriStrings.SxRevisions.PartialCheckin);
        }


        /// <summary>
        /// Asynchronous version of PartialCheckin
        /// </summary>
        public Task<SxBoolResponse> PartialCheckinAsync(CheckInSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => PartialCheckin(request));
        }




        /// <summary>
        /// Server interface method to Get Is Latest Version Sx.
        /// </summary>
        /// <param name="request">Sx request object with GetIsLatestVersion Method.</param>
        /// <returns>Returned GetIsLatestVersion response object</returns>
        public GetIsLatestVersionSxResponse GetIsLatestVersion(CheckInSxRequest request)
        {
            // Reuses the check-in request type as its query input.
            return SendHubRequestJsonUploadString<CheckInSxRequest, GetIsLatestVersionSxResponse>(request, ApiUriStrings.SxRevisions.GetIsLatestVersion);
        }



        /// <summary>
        /// Asynchronous version of GetIsLatestVersion
        /// </summary>
        public Task<GetIsLatestVersionSxResponse> GetIsLatestVersionAsync(CheckInSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<GetIsLatestVersionSxResponse>.Factory.StartNew(() => GetIsLatestVersion(request));

        }




        /// <summary>
        /// Server interface method to Checkout Sx.
        /// </summary>
        /// <param name="request">Sx request object with Checkout Method.</param>
        /// <returns>Returned Checkout response object</returns>
        public CheckOutSxResponse Checkout(CheckoutSxRequest request)
        {
            // Returns null on failure; an HTTP error body comes back as this response type.
            return SendHubRequestJsonUploadString<CheckoutSxRequest, CheckOutSxResponse>(request, ApiUriStrings.SxRevisions.Checkout);
        }



        /// <summary>
        /// Asynchronous version of Checkout
        /// </summary>
        public Task<CheckOutSxResponse> CheckoutAsync(CheckoutSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<CheckOutSxResponse>.Factory.StartNew(() => Checkout(request));
        }





        /// <summary>
        /// Server interface method to Get User Info Sx.
        /// </summary>
        /// <param name="request">Sx request object with GetUserInfo Method.</param>
        /// <returns>Returned bool response object</returns>
        public SxBoolResponse GetUserInfo(SxGenericRequest request)
        {
            // Returns the generic bool response; null means failure.
            return SendHubRequestJsonUploadString<SxGenericRequest, SxBoolResponse>(request, ApiUriStrings.SxRevisions.GetUserInfo);
        }



        /// <summary>
        /// Asynchronous version of GetUserInfo
        /// </summary>
        public Task<SxBoolResponse> GetUserInfoAsync(SxGenericRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => GetUserInfo(request));
        }





        /// <summary>
        /// Server interface method to Undo Checkin Sx.
        /// </summary>
        /// <param name="request">Sx request object with UndoCheckin Method.</param>
        /// <returns>Returned UndoCheckin response object</returns>
        public UndoCheckinSxResponse UndoCheckin(CheckInSxRequest request)
        {
            // Reuses the check-in request type.
            return SendHubRequestJsonUploadString<CheckInSxRequest, UndoCheckinSxResponse>(request, ApiUriStrings.SxRevisions.UndoCheckin);
        }


        /// <summary>
        /// Asynchronous version of UndoCheckin
        /// </summary>
        public Task<UndoCheckinSxResponse> UndoCheckinAsync(CheckInSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<UndoCheckinSxResponse>.Factory.StartNew(() => UndoCheckin(request));
        }





        /// <summary>
        /// Server interface method to Get Users By DC Roles Sx.
        /// </summary>
        /// <param name="request">Sx request object with GetUsersByDCRoles Method.</param>
        /// <returns>Returned bool response object</returns>
        public SxBoolResponse GetUsersByDCRoles(SxGenericRequest request)
        {
            // Returns the generic bool response; null means failure.
            return SendHubRequestJsonUploadString<SxGenericRequest, SxBoolResponse>(request, ApiUriStrings.SxRevisions.GetUsersByDCRoles);
        }


        /// <summary>
        /// Asynchronous version of GetUsersByDCRoles
        /// </summary>
        public Task<SxBoolResponse> GetUsersByDCRolesAsync(SxGenericRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => GetUsersByDCRoles(request));
        }





        /// <summary>
        /// Server interface method to GetCheckoutRevStatus Sx.
        /// </summary>
        /// <param name="request">Sx request object with GetCheckoutRevStatus Method.</param>
        /// <returns>Returned GetCheckoutRevStatus response object</returns>
        public GetCheckoutRevStatusSxResponse GetCheckoutRevStatus(GetCheckoutRevStatusSxRequest request)
        {
            // Returns null on failure; an HTTP error body comes back as this response type.
            return SendHubRequestJsonUploadString<GetCheckoutRevStatusSxRequest, GetCheckoutRevStatusSxResponse>(request, ApiUriStrings.SxRevisions.GetCheckoutRevStatus);
        }



        /// <summary>
        /// Asynchronous version of GetCheckoutRevStatus
        /// </summary>
        public Task<GetCheckoutRevStatusSxResponse> GetCheckoutRevStatusAsync(GetCheckoutRevStatusSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<GetCheckoutRevStatusSxResponse>.Factory.StartNew(() => GetCheckoutRevStatus(request));
        }





        /// <summary>
        /// Server interface method to Synchronize Sx.
        /// </summary>
        /// <param name="request">Sx request object with Synchronize Method.</param>
        /// <returns>Returned Synchronize response object</returns>
        public SynchronizeSxResponse Synchronize(SynchronizeSxRequest request)
        {
            // Returns null on failure; an HTTP error body comes back as this response type.
            return SendHubRequestJsonUploadString<SynchronizeSxRequest, SynchronizeSxResponse>(request, ApiUriStrings.SxRevisions.Synchronize);
        }



        /// <summary>
        /// Asynchronous version of Synchronize
        /// </summary>
        public Task<SynchronizeSxResponse> SynchronizeAsync(SynchronizeSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SynchronizeSxResponse>.Factory.StartNew(() => Synchronize(request));
        }






        /// <summary>
        /// Server interface method to UndoCheckout Sx.
        /// </summary>
        /// <param name="request">Sx request object with UndoCheckout Method.</param>
        /// <returns>Returned bool response object</returns>
        public SxBoolResponse UndoCheckout(UndoCheckoutSxRequest request)
        {
            // Returns the generic bool response; null means failure.
            return SendHubRequestJsonUploadString<UndoCheckoutSxRequest, SxBoolResponse>(request, ApiUriStrings.SxRevisions.UndoCheckout);
        }



        /// <summary>
        /// Asynchronous version of UndoCheckout
        /// </summary>
        public Task<SxBoolResponse> UndoCheckoutAsync(UndoCheckoutSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => UndoCheckout(request));
        }





        /// <summary>
        /// Server interface method to DeleteProject Sx.
        /// </summary>
        /// <param name="ProjectName">Name of the project to delete.</param>
        /// <returns>Returned bool response object</returns>
        public SxBoolResponse DeleteProject(string ProjectName)
        {
            // The project name alone is the body, serialized as a JSON string literal.
            return SendHubRequestJsonUploadString<string, SxBoolResponse>(ProjectName, ApiUriStrings.SxRevisions.DeleteProject);
        }



        /// <summary>
        /// Asynchronous version of DeleteProject
        /// </summary>
        public Task<SxBoolResponse> DeleteProjectAsync(string ProjectName)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => DeleteProject(ProjectName));
        }





        /// <summary>
        /// Server interface method to GetServerTime Sx.
        /// </summary>
        /// <returns>Returned sx string response object</returns>
        public SxStringResponse GetServerTime()
        {
            // A GET with no body; the reply is deserialized into a response object, not a raw time
            // string.
            return SendHubRequestJsonDownloadString<SxStringResponse>(ApiUriStrings.SxRevisions.GetServerTime);
        }



        /// <summary>
        /// Asynchronous version of GetServerTime
        /// </summary>
        public Task<SxStringResponse> GetServerTimeAsync()
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxStringResponse>.Factory.StartNew(() => GetServerTime());
        }





        /// <summary>
        /// Server interface method to UpdateUserInfo Sx.
        /// </summary>
        /// <param name="request">Sx request object with UpdateUserInfo Method.</param>
        /// <returns>Returned bool response object</returns>
        public SxBoolResponse UpdateUserInfo(UpdateUserInfoSxRequest request)
        {
            // Returns the generic bool response; null means failure.
            return SendHubRequestJsonUploadString<UpdateUserInfoSxRequest, SxBoolResponse>(request, ApiUriStrings.SxRevisions.UpdateUserInfo);
        }



        /// <summary>
        /// Asynchronous version of UpdateUserInfo
        /// </summary>
        public Task<SxBoolResponse> UpdateUserInfoAsync(UpdateUserInfoSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<SxBoolResponse>.Factory.StartNew(() => UpdateUserInfo(request));
        }





        /// <summary>
        /// Server interface method to Check Version Num Sx.
        /// </summary>
        /// <param name="request">Sx request object with CheckVersionNum Method.</param>
        /// <returns>Returned CheckVersionNum response object</returns>
        public CheckVersionNumSxResponse CheckVersionNum(CheckVersionNumSxRequest request)
        {
            // Returns null on failure; an HTTP error body comes back as this response type.
            return SendHubRequestJsonUploadString<CheckVersionNumSxRequest, CheckVersionNumSxResponse>(request, ApiUriStrings.SxRevisions.CheckVersionNum);
        }

        /// <summary>
        /// Asynchronous version of CheckVersionNum
        /// </summary>
        public Task<CheckVersionNumSxResponse> CheckVersionNumAsync(CheckVersionNumSxRequest request)
        {
            // Wraps the blocking call in a task; a failure gives a null result.
            return Task<CheckVersionNumSxResponse>.Factory.StartNew(() => CheckVersionNum(request));
        }



        #endregion




    }
}
