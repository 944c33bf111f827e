/*
 * Wraps four SOAP web-service clients (revisions, account-team management, task list and version)
 * behind matching synchronous and task-based methods. Each method turns a raw service call's
 * return value and out parameters into a response object. A static constructor reads the timeout
 * and server root from an XML settings file beside the assembly and builds the four service URLs.
 * Each instance then builds its own clients in InitializeToDefault, using those URLs, its own
 * credentials and the default timeout. Every call re-assigns the client's proxy through GetProxy,
 * invokes the service, and passes the status out parameter and other outputs to a ParseTo...
 * extension method. Synchronous methods log failures and return null, while the async methods
 * adapt the Begin/End callback pattern to a Task through a TaskCompletionSource.
 */
using Solbetia.Hub.Sprint.ApiClient.Interfaces;
using Solbetia.Hub.Sprint.Connector.Common;
using Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxAccountTeamManagment;
using Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxRevisionsWS;
using Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxTaskListWS;
using Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxVersionWS;
using Solbetia.Hub.Sprint.Connector.DAL.Parser.SxServer;
using Solbetia.Hub.Sprint.Connector.Interfaces;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.AccountTeamManagmentWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.TaskListWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.TaskListWS;
using JalreTix;
using JalreTix.interfaces;
using ProxySettingHelper;
using ProxySettingHelper.Utils;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using AccountTeamSxStatus = Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxAccountTeamManagment.SxStatus;
using RevisionsSxStatus = Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxRevisionsWS.SxStatus;
using TaskListSxStatus = Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxTaskListWS.SxStatus;

namespace Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL
{
    /// <summary>
    /// One class serves several connector interfaces at once. The service addresses and default
    /// timeout are static and shared by every instance, while the credentials and the four client
    /// objects belong to each instance.
    /// </summary>
    internal class SprintLegacyDAL : Interfaces.ISxServer, ApiClient.Interfaces.ISxServer, ISxRevisionsWS, ISxAccountTeamManagment, ISxTaskList, ISxVersion, Interfaces.ISprintDAL
    {

        /// <summary>
        /// Server root read from the settings file. When it is null or empty, the static
        /// constructor stops early and the four URLs below are never assigned.
        /// </summary>
        private static readonly string _serverName;
        /// <summary>
        /// Full service addresses are built once in the static constructor by appending fixed paths
        /// to the server root. They are read only by InitializeToDefault when clients are created.
        /// </summary>
        private static readonly string _sxRevisionsWSUrl ;
        private static readonly string _sxAccountTeamManagmentUrl ;
        private static readonly string _sxTaskListWSUrl ;
        private static readonly string _sxVersionWSUrl;
        /// <summary>
        /// Timeout in milliseconds handed to every client. It comes from the settings file, or is
        /// 180000 when that value is missing or not an integer.
        /// </summary>
        private static readonly int _defaultTimeout ;

        /// <summary>
        /// The user name and password are used only to build a NetworkCredential in
        /// InitializeToDefault. The clients receive that credential object, not these fields.
        /// </summary>
        private string _username;
        private string _password;
        /// <summary>
        /// Backing field of the Timeout property. InitializeToDefault overwrites it with the static
        /// default before building clients.
        /// </summary>
        private int _timeout;

        /// <summary>
        /// Asks the account-team service whether a user exists, using the user name and file server
        /// URL from the request. The boolean result and the status out parameter are combined by
        /// ParseToSxBoolResponse. Any exception, including the NullReferenceException from a null
        /// request, is logged and turned into a null return.
        /// </summary>
        public SxBoolResponse DoesUserExistInDC(DoesUserExistsInDCSxRequest request)
        {
            // The status starts as null and is filled by the service's out parameter. It is then
            // the receiver of the ParseTo... extension call.
            AccountTeamSxStatus sxStatus = null;
            try
            {
                // The proxy is looked up again for the client's current URL on every call, in
                // addition to the one set in InitializeToDefault. So the HTTP or HTTPS proxy
                // choice follows the URL the client holds at call time.
                SxAccountTeamManagment.Proxy = GetProxy(SxAccountTeamManagment.Url);
                
                var res = SxAccountTeamManagment.DoesUserExistInDC(
                      request.UserName, request.FileServerURL,
                      out sxStatus);

                // Parsing happens inside the try. An exception thrown while building the response
                // object is logged and returns null, the same as a failed service call.
                return sxStatus.ParseToSxBoolResponse(res);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("DoesUserExistInDC Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of DoesUserExistInDC. The other async methods in this class follow the same
        /// pattern, so its rules apply to them too.
        /// </summary>
        public Task<SxBoolResponse> DoesUserExistInDCAsync(DoesUserExistsInDCSxRequest request)
        {
            // The TaskCompletionSource bridges the Begin/End callback pair and the returned Task.
            // The task is finished only from the callback below or from the outer catch, so an
            // awaiting caller waits until the service replies or the request fails to start.
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxAccountTeamManagment.Proxy = GetProxy(SxAccountTeamManagment.Url);

                // BeginDoesUserExistInDC starts the request and returns at once. The lambda runs
                // when the reply arrives or the request fails. The trailing null is the async
                // state argument, which is unused because the lambda captures everything it needs.
                SxAccountTeamManagment.BeginDoesUserExistInDC(
                      request.UserName, request.FileServerURL,
                     iar =>
                     {
                         try
                         {
                             AccountTeamSxStatus sxStatus = null;
                             // EndDoesUserExistInDC must be called with the same IAsyncResult to
                             // collect the return value and the out status. A SOAP or transport
                             // error from the request surfaces here as an exception, inside this
                             // try.
                             var res = SxAccountTeamManagment.EndDoesUserExistInDC(iar, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("DoesUserExistInDCAsync Method failed with OperationCanceledException." + ex);
                             // A cancellation becomes a cancelled task, so an awaiting caller sees
                             // a TaskCanceledException rather than a fault.
                             tcs.TrySetCanceled();
                         }

                         
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("DoesUserExistInDCAsync Method failed with exception." + ex);
                             // Any other error faults the task with the original exception, and
                             // awaiting rethrows it. This differs from the synchronous method,
                             // which swallows every error and returns null.
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateUserInfoAsync Method failed with exception." + ex);
                // A failure before the request starts, such as a null request or an error while
                // choosing the proxy, does not fault the task. Instead the task completes with a
                // null result, so callers must check for null as well as catch exceptions.
                tcs.TrySetResult(null);
            }

            // The task is returned right after the request is started, usually before it has
            // completed.
            return tcs.Task;
        }


        /// <summary>
        /// Looks up the projects related to an e-mail address. The service also returns an XML
        /// node, which is passed together with the boolean result to the two-argument
        /// ParseToSxBoolResponse overload. Failures are logged and give null.
        /// </summary>
        public SxBoolResponse FindUserRelatedProjects(string userEmail)
        {
            XmlNode xmlOutput = null;
            AccountTeamSxStatus sxStatus = null;
            try
            {
                SxAccountTeamManagment.Proxy = GetProxy(SxAccountTeamManagment.Url);
                
                // The argument order follows the proxy signature: the e-mail address, then the XML
                // out parameter, then the status out parameter.
                var res = SxAccountTeamManagment.FindUserRelatedProjects(
                      userEmail,
                      out xmlOutput, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res, xmlOutput);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("FindUserRelatedProjects Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of FindUserRelatedProjects. Service errors fault the task, a cancellation
        /// cancels it, and a failure before BeginFindUserRelatedProjects completes it with null.
        /// </summary>
        public Task<SxBoolResponse> FindUserRelatedProjectsAsync(string userEmail)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxAccountTeamManagment.Proxy = GetProxy(SxAccountTeamManagment.Url);

                SxAccountTeamManagment.BeginFindUserRelatedProjects(
                      userEmail,
                     iar =>
                     {
                         try
                         {
                             // These out locals are declared inside the callback because they are
                             // filled only when EndFindUserRelatedProjects runs on completion.
                             // Each completion therefore gets its own variables.
                             XmlNode xmlOutput = null;
                             AccountTeamSxStatus sxStatus = null;
                             var res = SxAccountTeamManagment.EndFindUserRelatedProjects(iar, out xmlOutput, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res, xmlOutput);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("FindUserRelatedProjectsAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                         
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("FindUserRelatedProjectsAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("FindUserRelatedProjectsAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Sends a user's relevant designs to the account-team service along with the e-mail
        /// address, file server URL and user name. The designs are converted from the request by
        /// AsXmlNode. The reply XML and boolean result are parsed the same way as in
        /// FindUserRelatedProjects.
        /// </summary>
        public SxBoolResponse UpdateUserRelatedProjectsInfo(UpdateUserRelatedProjectsInfoSxRequest request)
        {
            XmlNode xmlOutput = null;
            AccountTeamSxStatus sxStatus = null;
            try
            {
                SxAccountTeamManagment.Proxy = GetProxy(SxAccountTeamManagment.Url);
                
                // The order of these arguments must match the generated proxy signature: e-mail,
                // designs node, file server URL, user name, then the XML and status out
                // parameters.
                var res = SxAccountTeamManagment.UpdateUserRelatedProjectsInfo(
                      request.UserEmail, request.RelevantDesignsXML.AsXmlNode(),
                      request.FileServerURL, request.UserName,
                      out xmlOutput, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res, xmlOutput);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateUserRelatedProjectsInfo Method failed with exception." + ex);
                return null;
            }
        }

        
        /// <summary>
        /// Task form of UpdateUserRelatedProjectsInfo. AsXmlNode is evaluated before
        /// BeginUpdateUserRelatedProjectsInfo runs, so a conversion error ends in the outer catch
        /// and yields a null result rather than a faulted task.
        /// </summary>
        public Task<SxBoolResponse> UpdateUserRelatedProjectsInfoAsync(UpdateUserRelatedProjectsInfoSxRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxAccountTeamManagment.Proxy = GetProxy(SxAccountTeamManagment.Url);

                SxAccountTeamManagment.BeginUpdateUserRelatedProjectsInfo(
                      request.UserEmail, request.RelevantDesignsXML.AsXmlNode(),
                      request.FileServerURL, request.UserName,
                     iar =>
                     {
                         try
                         {
                             XmlNode xmlOutput = null;
                             AccountTeamSxStatus sxStatus = null;
                             // The XML reply and the status are available only from
                             // EndUpdateUserRelatedProjectsInfo. Both are needed by the parser on
                             // the next line.
                             var res = SxAccountTeamManagment.EndUpdateUserRelatedProjectsInfo(iar, out xmlOutput, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res, xmlOutput);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UpdateUserRelatedProjectsInfoAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                         
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UpdateUserRelatedProjectsInfoAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateUserRelatedProjectsInfoAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Checks in a checked-out revision. The request supplies the user, baseline and checkout
        /// revisions, action modes, user XML, root project special attributes, comment and label.
        /// Besides the result and status, the service returns a target revision string and an XML
        /// node, and all of them go to ParseToCheckinSxResponse.
        /// </summary>
        public CheckinSxResponse Checkin(CheckInSxRequest request)
        {
            string targetRev = null; XmlNode xmlOutput = null; RevisionsSxStatus sxStatus = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                // Eight inputs are followed by three out parameters, in the proxy's order: target
                // revision, XML output, status.
                var res = SxRevisionsWS.Checkin(
                        request.UserName, request.BaselineRevision,
                        request.CheckoutRevision, request.ActionModeArray,
                        request.UserXml.AsXmlNode(), request.RootProjectSpecialAttributes,
                        request.CheckinComments, request.CheckinLabel, out targetRev, out xmlOutput, out sxStatus);

                return sxStatus.ParseToCheckinSxResponse( res, targetRev, xmlOutput);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Checkin Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of Checkin. The target revision, XML node and status come back only through
        /// EndCheckin in the callback. A null request or a failing AsXmlNode conversion ends in the
        /// outer catch with a null result.
        /// </summary>
        public Task<CheckinSxResponse> CheckinAsync(CheckInSxRequest request)
        {
            var tcs = new TaskCompletionSource<CheckinSxResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginCheckin(
                      request.UserName, request.BaselineRevision,
                       request.CheckoutRevision, request.ActionModeArray,
                       request.UserXml.AsXmlNode(), request.RootProjectSpecialAttributes,
                       request.CheckinComments, request.CheckinLabel,
                     iar =>
                     {
                         try
                         {
                             string targetRev = null; XmlNode xmlOutput = null; RevisionsSxStatus sxStatus = null;
                             // The order of EndCheckin's out parameters matches the synchronous
                             // Checkin: target revision, then XML, then status.
                             var res = SxRevisionsWS.EndCheckin(iar, out targetRev, out xmlOutput, out sxStatus);
                             var finalResult = sxStatus.ParseToCheckinSxResponse(res, targetRev, xmlOutput);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("CheckinAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("CheckinAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("CheckinAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }

        /// <summary>
        /// Checks out a baseline revision for a user, with the checkout modes given as a CSV string
        /// and user info request XML. The service returns the new checkout revision, a target
        /// revision, the status and user info XML, all handed to ParseToCheckOutSxResponse.
        /// </summary>
        public CheckOutSxResponse Checkout(CheckoutSxRequest request)
        {
            RevisionsSxStatus sxStatus = null;
            string checkOutRevision = null, targetRev = null;
            XmlNode userInfoXML = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                // In this proxy signature the status out parameter comes before the user info XML,
                // unlike most methods here where the status is last.
                var res = SxRevisionsWS.Checkout(
                       request.UserName, request.BaseLineRevision, request.CheckoutModeCSV, request.UserInfoRequestXML.AsXmlNode(),
                       out checkOutRevision, out targetRev, out sxStatus, out userInfoXML);

                return sxStatus.ParseToCheckOutSxResponse(res, checkOutRevision, targetRev, userInfoXML);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Checkout Method failed with exception." + ex);
                return null;
            }
        }            


        /// <summary>
        /// Task form of Checkout. Errors raised by the service fault the task, while errors raised
        /// before BeginCheckout complete it with null.
        /// </summary>
        public Task<CheckOutSxResponse> CheckoutAsync(CheckoutSxRequest request)
        {
            var tcs = new TaskCompletionSource<CheckOutSxResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginCheckout(
                      request.UserName, request.BaseLineRevision, request.CheckoutModeCSV, request.UserInfoRequestXML.AsXmlNode(),
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;
                             string checkOutRevision = null, targetRev = null;
                             XmlNode userInfoXML = null;

                             // The order of the four out parameters here matches the synchronous
                             // Checkout call.
                             var res = SxRevisionsWS.EndCheckout(iar, out checkOutRevision, out targetRev, out sxStatus, out userInfoXML);
                             var finalResult = sxStatus.ParseToCheckOutSxResponse(res, checkOutRevision, targetRev, userInfoXML);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("CheckoutAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("CheckoutAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("CheckoutAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Sends the client's version, version date and software version to the revisions service.
        /// It receives the server software version, system comments and a client version string
        /// from the server. These are passed with the result to ParseToCheckVersionNumSxResponse.
        /// </summary>
        public CheckVersionNumSxResponse CheckVersionNum(CheckVersionNumSxRequest request)
        {
          
            string clientVersionFromServer= null, serverSoftwareVersion = null, systemComments = null;
            RevisionsSxStatus sxStatus = null;
            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                // The proxy's order puts the server software version first, then status, then
                // system comments, then the client version from the server.
                var res = SxRevisionsWS.CheckVersionNum(
                        request.ClientVersion, request.VersionDate,
                        request.ClientSoftwareVersion,
                        out serverSoftwareVersion, out sxStatus,
                        out systemComments, out clientVersionFromServer);

                return sxStatus.ParseToCheckVersionNumSxResponse(res,serverSoftwareVersion,systemComments,clientVersionFromServer);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("CheckVersionNum Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of CheckVersionNum. The three request values are passed to
        /// BeginCheckVersionNum, and the string outputs and status are collected in the callback.
        /// </summary>
        public Task<CheckVersionNumSxResponse> CheckVersionNumAsync(CheckVersionNumSxRequest request)
        {
            var tcs = new TaskCompletionSource<CheckVersionNumSxResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginCheckVersionNum(
                        request.ClientVersion, request.VersionDate,
                        request.ClientSoftwareVersion,
                     iar =>
                     {
                         try
                         {
                             string clientVersionFromServer = null, serverSoftwareVersion = null, systemComments = null;
                             RevisionsSxStatus sxStatus = null;

                             var res = SxRevisionsWS.EndCheckVersionNum(iar, out clientVersionFromServer, out sxStatus,
                                 out serverSoftwareVersion, out systemComments);
                             var finalResult = sxStatus.ParseToCheckVersionNumSxResponse(res, clientVersionFromServer, serverSoftwareVersion, systemComments);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("CheckVersionNumAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("CheckVersionNumAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("CheckVersionNumAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Creates projects and checks them out in one service call. The request supplies the user,
        /// project names, baseline revision and user info request XML. The product ID array,
        /// checkout and target revisions and user info XML returned by the service all go to
        /// ParseToCreateAndCheckoutSxResponse.
        /// </summary>
        public CreateAndCheckoutSxResponse CreateAndCheckout(CreateAndCheckoutSxRequest request)
        {
            string[] outArrProdID = null; XmlNode userInfoResponseXML = null;
            string checkoutRevision, targetRev; targetRev = checkoutRevision = null;
            RevisionsSxStatus sxStatus = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(  SxRevisionsWS.Url);

                // outArrProdID is passed by ref. It goes in as null here, and whatever array the
                // service writes back is what gets forwarded to the parser.
                var res = SxRevisionsWS.CreateAndCheckout(request.UserName, request.ProjectNames,
                     request.BaselineRev, request.UserInfoRequestXmlNode.AsXmlNode(),
                     ref outArrProdID, out checkoutRevision, out targetRev, out sxStatus,
                     out userInfoResponseXML);

                return sxStatus.ParseToCreateAndCheckoutSxResponse(res, checkoutRevision, targetRev, outArrProdID, userInfoResponseXML);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("CreateAndCheckout Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of CreateAndCheckout. It follows the same completion rules as the other async
        /// methods.
        /// </summary>
        public Task<CreateAndCheckoutSxResponse> CreateAndCheckoutAsync(CreateAndCheckoutSxRequest request)
        {
            var tcs = new TaskCompletionSource<CreateAndCheckoutSxResponse>();
            // This array is declared outside the callback because BeginCreateAndCheckout takes it
            // as an input, matching the ref value of the synchronous call. The lambda captures the
            // same variable, so EndCreateAndCheckout can write the returned array into it.
            string[] outArrProdID = null;
            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginCreateAndCheckout(
                      request.UserName, request.ProjectNames,
                     request.BaselineRev, request.UserInfoRequestXmlNode.AsXmlNode(),
                     outArrProdID,
                     iar =>
                     {
                         try
                         {
                             string checkoutRevision, targetRev; targetRev = checkoutRevision = null;
                             XmlNode userInfoResponseXML = null;
                             RevisionsSxStatus sxStatus = null;

                             // EndCreateAndCheckout writes the product IDs into the captured
                             // outArrProdID before the revisions, status and user info XML.
                             var res = SxRevisionsWS.EndCreateAndCheckout(iar, out outArrProdID, out checkoutRevision,
                                 out targetRev, out sxStatus, out userInfoResponseXML);
                             var finalResult = sxStatus.ParseToCreateAndCheckoutSxResponse(res, checkoutRevision, targetRev, outArrProdID, userInfoResponseXML);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("CreateAndCheckoutAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("CreateAndCheckoutAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("CreateAndCheckoutAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Deletes a project by name through the revisions service. The name is not checked
        /// locally, so any problem with it surfaces as a service error or a false result.
        /// </summary>
        public SxBoolResponse DeleteProject(string ProjectName)
        {
            RevisionsSxStatus sxStatus = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.DeleteProject(ProjectName, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("DeleteProject Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of DeleteProject. Only a boolean and a status come back, so the
        /// single-argument ParseToSxBoolResponse is used.
        /// </summary>
        public Task<SxBoolResponse> DeleteProjectAsync(string ProjectName)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginDeleteProject(
                     ProjectName,
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;

                             var res = SxRevisionsWS.EndDeleteProject(iar, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("DeleteProjectAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("DeleteProjectAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("DeleteProjectAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Asks the revisions service for the state of a checkout revision for a user. The
        /// hasLatestInfoInum string returned by the service is passed unchanged to
        /// ParseToGetCheckoutRevStatusSxResponse together with the result and status.
        /// </summary>
        public GetCheckoutRevStatusSxResponse GetCheckoutRevStatus(GetCheckoutRevStatusSxRequest request)
        {
            string hasLatestInfoInum = null;
            RevisionsSxStatus sxStatus = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                var res = SxRevisionsWS.GetCheckoutRevStatus(
                        request.UserName, request.CheckoutRevision,
                        out hasLatestInfoInum, out sxStatus);
                return sxStatus.ParseToGetCheckoutRevStatusSxResponse(res, hasLatestInfoInum);


            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetCheckoutRevStatus Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetCheckoutRevStatus. The string output and status are read from
        /// EndGetCheckoutRevStatus in the callback.
        /// </summary>
        public Task<GetCheckoutRevStatusSxResponse> GetCheckoutRevStatusAsync(GetCheckoutRevStatusSxRequest request)
        {
            var tcs = new TaskCompletionSource<GetCheckoutRevStatusSxResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginGetCheckoutRevStatus(
                      request.UserName, request.CheckoutRevision,
                     iar =>
                     {
                         try
                         {
                             string hasLatestInfoInum = null;
                             RevisionsSxStatus sxStatus = null;

                             var res = SxRevisionsWS.EndGetCheckoutRevStatus(iar, out hasLatestInfoInum, out sxStatus);
                             var finalResult = sxStatus.ParseToGetCheckoutRevStatusSxResponse(res, hasLatestInfoInum);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetCheckoutRevStatusAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                         
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetCheckoutRevStatusAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetCheckoutRevStatusAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Compares two revisions described by XML. The target and reference revision XML from the
        /// request are converted with AsXmlNode, and the difference comes back as an XML node
        /// wrapped in an SxBoolResponse.
        /// </summary>
        public SxBoolResponse GetDiff(GetDiffSxRequest request)
        {
            RevisionsSxStatus sxStatus = null;
            XmlNode xmlOutput = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                // Both conversions run before the service call. A failure in either is logged and
                // returns null without contacting the server.
                var res = SxRevisionsWS.GetDiff(request.TargetRevXML.AsXmlNode(),
                    request.RefRevisionXML.AsXmlNode(), out xmlOutput, out sxStatus);
                return sxStatus.ParseToSxBoolResponse(res, xmlOutput);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetDiff Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetDiff. The diff XML and status are collected from EndGetDiff and parsed
        /// like the synchronous version.
        /// </summary>
        public Task<SxBoolResponse> GetDiffAsync(GetDiffSxRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
               
                SxRevisionsWS.BeginGetDiff(request.TargetRevXML.AsXmlNode(),
                    request.RefRevisionXML.AsXmlNode(),
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;
                             XmlNode xmlOutput = null;
                             SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                             var res = SxRevisionsWS.EndGetDiff(iar, out xmlOutput, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res, xmlOutput);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetDiffAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                        
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetDiffAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetDiffAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Reuses CheckInSxRequest but reads only BaselineRevision and ActionModeArray from it. The
        /// service answers with a latest-version flag and the server's revision string, which go to
        /// ParseToGetIsLatestVersionSxResponse.
        /// </summary>
        public GetIsLatestVersionSxResponse GetIsLatestVersion(CheckInSxRequest request)
        {
            bool latestVer = false;
            RevisionsSxStatus sxStatus = null;
            string serverRev = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                var res = SxRevisionsWS.GetIsLatestVersion(request.BaselineRevision, request.ActionModeArray,
                       out latestVer, out serverRev, out sxStatus);

                return sxStatus.ParseToGetIsLatestVersionSxResponse(res, latestVer, serverRev);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetIsLatestVersion Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetIsLatestVersion. The flag, server revision and status come back through
        /// EndGetIsLatestVersion.
        /// </summary>
        public Task<GetIsLatestVersionSxResponse> GetIsLatestVersionAsync(CheckInSxRequest request)
        {
            var tcs = new TaskCompletionSource<GetIsLatestVersionSxResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginGetIsLatestVersion(
                      request.BaselineRevision, request.ActionModeArray,
                     iar =>
                     {
                         try
                         {
                             bool latestVer = false;
                             RevisionsSxStatus sxStatus = null;
                             string serverRev = null;

                             var res = SxRevisionsWS.EndGetIsLatestVersion(iar, out latestVer, out serverRev, out sxStatus);
                             var finalResult = sxStatus.ParseToGetIsLatestVersionSxResponse(res, latestVer, serverRev);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetIsLatestVersionAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                         
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetIsLatestVersionAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetIsLatestVersionAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }

        /// <summary>
        /// Fetches the project hierarchy for request.CurrentProject as an XML node. Other fields of
        /// SxGenericRequest are ignored here.
        /// </summary>
        public SxBoolResponse GetProjectHierarchy(SxGenericRequest request)
        {
            RevisionsSxStatus sxStatus = null;
            XmlNode xmlOutput = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(  SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.GetProjectHierarchy(request.CurrentProject,
                    out xmlOutput, out sxStatus);
                return sxStatus.ParseToSxBoolResponse(res, xmlOutput);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetProjectHierarchy Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetProjectHierarchy. Only CurrentProject is sent, and the reply XML is
        /// parsed into an SxBoolResponse.
        /// </summary>
        public Task<SxBoolResponse> GetProjectHierarchyAsync(SxGenericRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginGetProjectHierarchy(request.CurrentProject,
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;
                             XmlNode xmlOutput = null;

                             var res = SxRevisionsWS.EndGetProjectHierarchy(iar, out xmlOutput, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res, xmlOutput);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetProjectHierarchyAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                         
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetProjectHierarchyAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetProjectHierarchyAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Fetches revisions of the project given by request.ProjectID, with XmlNodeInput as an
        /// extra XML argument. The service returns a DataTable, which goes to
        /// ParseToGetRevisionsSxResponse.
        /// </summary>
        public GetRevisionsSxResponse GetRevisions(SxGenericRequest request)
        {
            RevisionsSxStatus sxStatus = null;
            DataTable output = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.GetRevisions(request.ProjectID,
                    request.XmlNodeInput.AsXmlNode(), out output, out sxStatus);

                return sxStatus.ParseToGetRevisionsSxResponse(res, output);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetRevisions Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetRevisions. The DataTable is produced only by EndGetRevisions in the
        /// callback.
        /// </summary>
        public Task<GetRevisionsSxResponse> GetRevisionsAsync(SxGenericRequest request)
        {
            var tcs = new TaskCompletionSource<GetRevisionsSxResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginGetRevisions(request.ProjectID,
                    request.XmlNodeInput.AsXmlNode(),
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;
                             DataTable output = null;

                             var res = SxRevisionsWS.EndGetRevisions(iar, out output, out sxStatus);
                             var finalResult = sxStatus.ParseToGetRevisionsSxResponse(res, output);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetRevisionsAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                         
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetRevisionsAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetRevisionsAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// A filtered form of GetRevisions. It sends a row limit (TotalTopRows), a date range and a
        /// predicate mode instead of XML input. It returns the same response type, so callers can
        /// handle both alike.
        /// </summary>
        public GetRevisionsSxResponse GetRevisionsWithPredicate(SxGenericRequest request)
        {
            RevisionsSxStatus sxStatus = null;
            DataTable output = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.GetRevisionsWithPredicate(request.ProjectID,
                    request.TotalTopRows, request.FromDate, request.ToDate, request.PredicateMode,
                    out output, out sxStatus);

                return sxStatus.ParseToGetRevisionsSxResponse(res, output);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetRevisionsWithPredicate Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetRevisionsWithPredicate. All five request values are read when
        /// BeginGetRevisionsWithPredicate is called.
        /// </summary>
        public Task<GetRevisionsSxResponse> GetRevisionsWithPredicateAsync(SxGenericRequest request)
        {
            var tcs = new TaskCompletionSource<GetRevisionsSxResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginGetRevisionsWithPredicate(request.ProjectID,
                    request.TotalTopRows, request.FromDate, request.ToDate, request.PredicateMode,
                    iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;
                             DataTable output = null;

                             var res = SxRevisionsWS.EndGetRevisionsWithPredicate(iar, out output, out sxStatus);
                             var finalResult = sxStatus.ParseToGetRevisionsSxResponse(res, output);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetRevisionsWithPredicateAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetRevisionsWithPredicateAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetRevisionsWithPredicateAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Asks the revisions service for its time with no input. The string result and status are
        /// wrapped in an SxStringResponse, and failures give null.
        /// </summary>
        public SxStringResponse GetServerTime()
        {
            RevisionsSxStatus sxStatus = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.GetServerTime(out sxStatus);

                return sxStatus.ParseToSxStringResponse(res);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetServerTime Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetServerTime. The Begin call takes only the callback and the null state
        /// because the service method has no inputs.
        /// </summary>
        public Task<SxStringResponse> GetServerTimeAsync()
        {
            var tcs = new TaskCompletionSource<SxStringResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginGetServerTime(
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;

                             var res = SxRevisionsWS.EndGetServerTime(iar, out sxStatus);
                             var finalResult = sxStatus.ParseToSxStringResponse(res);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetServerTimeAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetServerTimeAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetServerTimeAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Sends the request's XmlNodeInput to the revisions service and returns the user info XML
        /// it replies with, inside an SxBoolResponse.
        /// </summary>
        public SxBoolResponse GetUserInfo(SxGenericRequest request)
        {
            RevisionsSxStatus sxStatus = null;
            XmlNode xmlOutput = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.GetUserInfo(request.XmlNodeInput.AsXmlNode(), out xmlOutput, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res, xmlOutput);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetUserInfo Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetUserInfo, with the same XML input and parsed XML output.
        /// </summary>
        public Task<SxBoolResponse> GetUserInfoAsync(SxGenericRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginGetUserInfo(
                      request.XmlNodeInput.AsXmlNode(),
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;
                             XmlNode xmlOutput = null;

                             var res = SxRevisionsWS.EndGetUserInfo(iar, out xmlOutput, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res, xmlOutput);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetUserInfoAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetUserInfoAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetUserInfoAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Sends XmlNodeInput to the revisions service to list users by the roles it describes. The
        /// reply XML is wrapped in an SxBoolResponse.
        /// </summary>
        public SxBoolResponse GetUsersByDCRoles(SxGenericRequest request)
        {
            RevisionsSxStatus sxStatus = null;
            XmlNode xmlOutput = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.GetUsersByDCRoles(request.XmlNodeInput.AsXmlNode(), out xmlOutput, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res, xmlOutput);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetUsersByDCRoles Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetUsersByDCRoles. The reply XML and status are read in the callback.
        /// </summary>
        public Task<SxBoolResponse> GetUsersByDCRolesAsync(SxGenericRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginGetUsersByDCRoles(
                      request.XmlNodeInput.AsXmlNode(),
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;
                             XmlNode xmlOutput = null;

                             var res = SxRevisionsWS.EndGetUsersByDCRoles(iar, out xmlOutput, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res, xmlOutput);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetUsersByDCRolesAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetUsersByDCRolesAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetUsersByDCRolesAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Fetches a version from the revisions service using three XML inputs: target revision,
        /// reference revision and user info request. This overload returns a parsed XML reply,
        /// unlike the parameterless GetVersion further down, which calls the version service and
        /// returns a plain string.
        /// </summary>
        public SxBoolResponse GetVersion(GetVersionSxRequest request)
        {
            RevisionsSxStatus sxStatus = null;
            XmlNode xmlOutput = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.GetVersion(request.TargetRevisionXML.AsXmlNode(),
                    request.RefRevisionXML.AsXmlNode(), request.UserInfoRequestXML.AsXmlNode(),
                    out xmlOutput, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res, xmlOutput);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetVersion Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetVersion with a request. All three AsXmlNode conversions run before
        /// BeginGetVersion, so a conversion failure completes the task with null.
        /// </summary>
        public Task<SxBoolResponse> GetVersionAsync(GetVersionSxRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginGetVersion(
                      request.TargetRevisionXML.AsXmlNode(),
                     request.RefRevisionXML.AsXmlNode(), request.UserInfoRequestXML.AsXmlNode(),
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;
                             XmlNode xmlOutput = null;

                             var res = SxRevisionsWS.EndGetVersion(iar, out xmlOutput, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res, xmlOutput);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetVersionAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetVersionAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetVersionAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }

        /// <summary>
        /// Takes the same inputs as Checkin except the root project special attributes. The service
        /// returns only a boolean and a status, with no target revision or XML, so
        /// ParseToSxBoolResponse is enough.
        /// </summary>
        public SxBoolResponse PartialCheckin(CheckInSxRequest request)
        {
            RevisionsSxStatus sxStatus = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.PartialCheckin(
                        request.UserName, request.BaselineRevision,
                        request.CheckoutRevision, request.ActionModeArray,
                        request.UserXml.AsXmlNode(),
                        request.CheckinComments, request.CheckinLabel, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("PartialCheckin Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of PartialCheckin. Seven request values are passed to BeginPartialCheckin, and
        /// only the status comes back from EndPartialCheckin.
        /// </summary>
        public Task<SxBoolResponse> PartialCheckinAsync(CheckInSxRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginPartialCheckin(
                      request.UserName, request.BaselineRevision,
                      request.CheckoutRevision, request.ActionModeArray,
                     request.UserXml.AsXmlNode(),
                     request.CheckinComments, request.CheckinLabel,
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;

                             var res = SxRevisionsWS.EndPartialCheckin(iar, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("PartialCheckinAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("PartialCheckinAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("PartialCheckinAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Synchronizes using baseline and checkout revisions, action modes and the current XML.
        /// The service replies with an XML node and the server revision, which go to
        /// ParseToSynchronizeSxResponse together with the result.
        /// </summary>
        public SynchronizeSxResponse Synchronize(SynchronizeSxRequest request)
        {
            string serverRevision = null;
            RevisionsSxStatus sxStatus = null;
            XmlNode xmlOutput = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                // The proxy's out order is XML, then server revision, then status. The parser
                // takes the server revision before the XML.
                var res = SxRevisionsWS.Synchronize(
                        request.BaseLineRevision, request.CheckOutRevision,
                        request.ActionModeArray, request.CurrentXML.AsXmlNode(),
                        out xmlOutput,out serverRevision,out sxStatus);

                return sxStatus.ParseToSynchronizeSxResponse(res, serverRevision, xmlOutput);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Synchronize Method failed with exception." + ex);
                return null;
            }
        }

        /// <summary>
        /// Task form of Synchronize. EndSynchronize supplies the three outputs in the same order as
        /// the synchronous call.
        /// </summary>
        public Task<SynchronizeSxResponse> SynchronizeAsync(SynchronizeSxRequest request)
        {
            var tcs = new TaskCompletionSource<SynchronizeSxResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginSynchronize(
                      request.BaseLineRevision, request.CheckOutRevision,
                      request.ActionModeArray, request.CurrentXML.AsXmlNode(),
                     iar =>
                     {
                         try
                         {
                             string serverRevision = null;
                             RevisionsSxStatus sxStatus = null;
                             XmlNode xmlOutput = null;

                             var res = SxRevisionsWS.EndSynchronize(iar, out xmlOutput,out serverRevision, out sxStatus);
                             var finalResult = sxStatus.ParseToSynchronizeSxResponse(res, serverRevision, xmlOutput);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("SynchronizeAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("SynchronizeAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("SynchronizeAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Reuses CheckInSxRequest, reading only BaselineRevision and ActionModeArray. The service
        /// returns a baseline revision string and a last check-in time string, which go to
        /// ParseToUndoCheckinSxResponse.
        /// </summary>
        public UndoCheckinSxResponse UndoCheckin(CheckInSxRequest request)
        {
            string baselineRevision = null, lastCheckinTime = null;
            RevisionsSxStatus sxStatus = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                var res = SxRevisionsWS.UndoCheckin(
                        request.BaselineRevision, request.ActionModeArray,
                        out baselineRevision, out lastCheckinTime, out sxStatus);

                return sxStatus.ParseToUndoCheckinSxResponse(res, baselineRevision, lastCheckinTime);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UndoCheckin Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of UndoCheckin. The two strings and the status are collected in the callback.
        /// </summary>
        public Task<UndoCheckinSxResponse> UndoCheckinAsync(CheckInSxRequest request)
        {
            var tcs = new TaskCompletionSource<UndoCheckinSxResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginUndoCheckin(
                      request.BaselineRevision, request.ActionModeArray,
                     iar =>
                     {
                         try
                         {
                             string baselineRevision = null, lastCheckinTime = null;
                             RevisionsSxStatus sxStatus = null;

                             var res = SxRevisionsWS.EndUndoCheckin(iar, out baselineRevision, out lastCheckinTime, out sxStatus);
                             var finalResult = sxStatus.ParseToUndoCheckinSxResponse(res, baselineRevision, lastCheckinTime);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UndoCheckinAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UndoCheckinAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UndoCheckinAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Undoes a checkout for a user, checkout revision and project name. Only a boolean and a
        /// status come back.
        /// </summary>
        public SxBoolResponse UndoCheckout(UndoCheckoutSxRequest request)
        {
            RevisionsSxStatus sxStatus = null;
            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.UndoCheckout(
                        request.UserName, request.CheckoutRevision,
                        request.ProjectName, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UndoCheckout Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of UndoCheckout. Its completion rules match the other async methods.
        /// </summary>
        public Task<SxBoolResponse> UndoCheckoutAsync(UndoCheckoutSxRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginUndoCheckout(
                      request.UserName, request.CheckoutRevision,
                     request.ProjectName,
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;

                             var res = SxRevisionsWS.EndUndoCheckout(iar, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UndoCheckoutAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UndoCheckoutAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UndoCheckoutAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Updates the comments, label and action modes (as CSV) of the revision identified by
        /// RevisionID. The result is a boolean and a status.
        /// </summary>
        public SxBoolResponse UpdateRevisionMetaData(UpdateRevisionMetaDataSxRequest request)
        {
            RevisionsSxStatus sxStatus = null;

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);
                
                var res = SxRevisionsWS.UpdateRevisionMetaData(
                      request.RevisionID, request.Comments,
                      request.Label, request.ActionModeArrayCSV, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateRevisionMetaData Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of UpdateRevisionMetaData. The four request values are read when
        /// BeginUpdateRevisionMetaData is called.
        /// </summary>
        public Task<SxBoolResponse> UpdateRevisionMetaDataAsync(UpdateRevisionMetaDataSxRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginUpdateRevisionMetaData(
                      request.RevisionID, request.Comments,
                      request.Label, request.ActionModeArrayCSV, 
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;

                             var res = SxRevisionsWS.EndUpdateRevisionMetaData(iar, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UpdateRevisionMetaDataAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UpdateRevisionMetaDataAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateRevisionMetaDataAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Sends a user name and full name to the revisions service and returns the boolean outcome
        /// with its status.
        /// </summary>
        public SxBoolResponse UpdateUserInfo(UpdateUserInfoSxRequest request)
        {
            RevisionsSxStatus sxStatus = null;
            
            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                var res = SxRevisionsWS.UpdateUserInfo(
                      request.UserName, request.UserFullName, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateUserInfo Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of UpdateUserInfo. It returns an SxBoolResponse built in the callback.
        /// </summary>
        public Task<SxBoolResponse> UpdateUserInfoAsync(UpdateUserInfoSxRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxRevisionsWS.Proxy = GetProxy(SxRevisionsWS.Url);

                SxRevisionsWS.BeginUpdateUserInfo(
                      request.UserName, request.UserFullName,
                     iar =>
                     {
                         try
                         {
                             RevisionsSxStatus sxStatus = null;

                             var res = SxRevisionsWS.EndUpdateUserInfo(iar, out sxStatus);
                             var finalResult = sxStatus.ParseToSxBoolResponse(res);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UpdateUserInfoAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UpdateUserInfoAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateUserInfoAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }
            return tcs.Task;
        }

        /// <summary>
        /// Reads the task list from the task list service for the given filter info and view. The
        /// DataTable reply goes to ParseToGetTaskListSxResponse.
        /// </summary>
        public GetTaskListSxResponse GetTaskList(GetTaskListSxRequest request)
        {
            TaskListSxStatus sxStatus = null;
            DataTable outputTable = null;

            try
            {
                SxTaskListWS.Proxy = GetProxy(SxTaskListWS.Url); 

                var res = SxTaskListWS.GetTaskList(
                      request.FilterInfo, request.View, out outputTable, out sxStatus);

                return sxStatus.ParseToGetTaskListSxResponse(res, outputTable);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetTaskList Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of GetTaskList. The output table and status come from EndGetTaskList.
        /// </summary>
        public Task<GetTaskListSxResponse> GetTaskListAsync(GetTaskListSxRequest request)
        {
            var tcs = new TaskCompletionSource<GetTaskListSxResponse>();

            try
            {
                SxTaskListWS.Proxy = GetProxy(SxTaskListWS.Url);

                SxTaskListWS.BeginGetTaskList(
                      request.FilterInfo, request.View,
                     iar =>
                     {
                         try
                         {
                             TaskListSxStatus sxStatus = null;
                             DataTable outputTable = null;

                             var res = SxTaskListWS.EndGetTaskList(iar, out outputTable, out sxStatus);
                             var finalResult = sxStatus.ParseToGetTaskListSxResponse(res, outputTable);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetTaskListAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                         
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetTaskListAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetTaskListAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Sends task updates to the task list service. The tasks come from the request's XML
        /// converted with AsDataTable, together with the user name, filter info, view and file
        /// server info XML. Two tables come back, conflicting tasks and an output log, and both go
        /// to ParseToUpdateTasksSxResponse.
        /// </summary>
        public UpdateTasksSxResponse UpdateTasks(UpdateTasksSxRequest request)
        {
            TaskListSxStatus sxStatus = null;
            DataTable conflictingTasks = null, outputLogTable = null;

            try
            {
                SxTaskListWS.Proxy = GetProxy(SxTaskListWS.Url);

                // Both conversions run before the call. A malformed or null input therefore ends
                // in the catch and returns null before the service is contacted.
                var res = SxTaskListWS.UpdateTasks(
                        request.UserName, request.TableTasksToUpdateXML.AsDataTable(),
                        request.FilterInfo, request.View,
                        request.FileServerInfoXML.AsXmlNode(),
                        out conflictingTasks, out outputLogTable, out sxStatus);

                return sxStatus.ParseToUpdateTasksSxResponse(res, conflictingTasks, outputLogTable);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateTasks Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of UpdateTasks. The conflict and log tables are available only through
        /// EndUpdateTasks in the callback.
        /// </summary>
        public Task<UpdateTasksSxResponse> UpdateTasksAsync(UpdateTasksSxRequest request)
        {
            var tcs = new TaskCompletionSource<UpdateTasksSxResponse>();

            try
            {
                SxTaskListWS.Proxy = GetProxy(SxTaskListWS.Url);

                SxTaskListWS.BeginUpdateTasks(
                      request.UserName, request.TableTasksToUpdateXML.AsDataTable(),
                      request.FilterInfo, request.View,
                      request.FileServerInfoXML.AsXmlNode(),
                     iar =>
                     {
                         try
                         {
                             DataTable conflictingTasks = null, outputLogTable = null;
                             TaskListSxStatus sxStatus = null;

                             var res = SxTaskListWS.EndUpdateTasks(iar, out conflictingTasks, out outputLogTable, out sxStatus);
                             var finalResult = sxStatus.ParseToUpdateTasksSxResponse(res, conflictingTasks, outputLogTable);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UpdateTasksAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                         
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("UpdateTasksAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateTasksAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Sets the submitted date of the object identified by NobjID through the task list
        /// service. A failure is logged and null is returned.
        /// </summary>
        public SxBoolResponse SetSubmittedDate(SetSubmittedDateSxRequest request)
        {
            TaskListSxStatus sxStatus = null;

            try
            {
                SxTaskListWS.Proxy = GetProxy(SxTaskListWS.Url);
                
                var res = SxTaskListWS.SetSubmittedDate(request.NobjID, request.SubmittedDate, out sxStatus);

                return sxStatus.ParseToSxBoolResponse(res);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("UpdateTasks Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of SetSubmittedDate. Only the boolean result and status are parsed.
        /// </summary>
        public Task<SxBoolResponse> SetSubmittedDateAsync(SetSubmittedDateSxRequest request)
        {
            var tcs = new TaskCompletionSource<SxBoolResponse>();

            try
            {
                SxTaskListWS.Proxy = GetProxy(SxTaskListWS.Url);

                SxTaskListWS.BeginSetSubmittedDate(
                      request.NobjID, request.SubmittedDate,
                     iar =>
                     {
                         try
                         {
                             TaskListSxStatus sxStatus = null;

                             var res = SxTaskListWS.EndSetSubmittedDate(iar, out sxStatus);

                             var finalResult = sxStatus.ParseToSxBoolResponse(res);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("SetSubmittedDateAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }


                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("SetSubmittedDateAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("SetSubmittedDateAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }


        /// <summary>
        /// Like GetTaskList, but also sends request.DateNow to the service with the filter info and
        /// view. The DataTable reply goes to ParseToTestGetTaskListSxResponse.
        /// </summary>
        public TestGetTaskListSxResponse TestGetTaskList(TestGetTaskListSxRequest request)
        {
            TaskListSxStatus sxStatus = null;
            DataTable outputTable = null;

            try
            {
                SxTaskListWS.Proxy = GetProxy(SxTaskListWS.Url);

                var res = SxTaskListWS.TestGetTaskList(
                      request.FilterInfo, request.View, request.DateNow, out outputTable, out sxStatus);
                return sxStatus.ParseToTestGetTaskListSxResponse(res, outputTable);

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("TestGetTaskList Method failed with exception." + ex);
                return null;
            }
        }


        /// <summary>
        /// Task form of TestGetTaskList. The three request values are passed to
        /// BeginTestGetTaskList.
        /// </summary>
        public Task<TestGetTaskListSxResponse> TestGetTaskListAsync(TestGetTaskListSxRequest request)
        {
            var tcs = new TaskCompletionSource<TestGetTaskListSxResponse>();

            try
            {
                SxTaskListWS.Proxy = GetProxy(SxTaskListWS.Url);

                SxTaskListWS.BeginTestGetTaskList(
                      request.FilterInfo, request.View, request.DateNow,
                     iar =>
                     {
                         try
                         {
                             TaskListSxStatus sxStatus = null;
                             DataTable outputTable = null;

                             var res = SxTaskListWS.EndTestGetTaskList(iar, out outputTable, out sxStatus);
                             var finalResult = sxStatus.ParseToTestGetTaskListSxResponse(res, outputTable);
                             if (!tcs.TrySetResult(finalResult))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("TestGetTaskListAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                         
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("TestGetTaskListAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("TestGetTaskListAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }

            return tcs.Task;
        }

        /// <summary>
        /// Asks the version service for its version. There is no status or parser here: the string
        /// is returned directly, and null is returned both on failure and when the service itself
        /// returns null.
        /// </summary>
        public string GetVersion()
        {
            string versionNumber = null;

            try
            {
                // This uses the fourth client, which points at the version service URL rather than
                // the revisions service.
                SxVersionWS.Proxy = GetProxy(SxVersionWS.Url);
                
                versionNumber = SxVersionWS.GetVersion();

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetVersion Method failed with exception." + ex);
                return null;
            }
            return versionNumber;
        }


        /// <summary>
        /// Task form of the parameterless GetVersion. The string from EndGetVersion becomes the
        /// task result unchanged.
        /// </summary>
        public Task<string> GetVersionAsync()
        {
            var tcs = new TaskCompletionSource<string>();

            try
            {
                SxVersionWS.Proxy = GetProxy(SxVersionWS.Url);

                SxVersionWS.BeginGetVersion(
                     iar =>
                     {
                         try
                         {
                             string versionNumber = null;
                             versionNumber = SxVersionWS.EndGetVersion(iar);

                             if (!tcs.TrySetResult(versionNumber))
                             {
                                 tcs.TrySetResult(null);
                             }
                         }

                         catch (OperationCanceledException ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetVersionAsync Method failed with OperationCanceledException." + ex);
                             tcs.TrySetCanceled();
                         }

                        
                         catch (Exception ex)
                         {
                             ElterixLogger.Instance.DefaultLogger.WriteError("GetVersionAsync Method failed with exception." + ex);
                             tcs.TrySetException(ex);
                         }
                     }
                 , null);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetVersionAsync Method failed with exception." + ex);
                tcs.TrySetResult(null);
            }
            return tcs.Task;
        }


        /// <summary>
        /// These four clients belong to each instance. Each constructor call builds them through
        /// InitializeToDefault with that instance's credentials and timeout.
        /// </summary>
        private SxRevisionsWS SxRevisionsWS { get; set; }
        /// <summary>
        /// These clients are private with private setters, so only InitializeToDefault replaces
        /// them. Every call on an instance, including concurrent async calls, goes through the same
        /// client objects and re-assigns their Proxy property.
        /// </summary>
        private SxAccountTeamManagment SxAccountTeamManagment { get; set; }
        private SxTaskListWS SxTaskListWS { get; set; }
        private SxVersionWS SxVersionWS { get; set; }

        /// <summary>
        /// Holds the timeout the clients were built with. Changing it does not update the
        /// clients until InitializeToDefault runs again, and that run resets it to the default.
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// Runs once, before the class is first used, and fills the shared configuration. The
        /// timeout is read first so it has a value even when the server name is missing and the
        /// constructor returns early. In that case all four URLs stay null for every instance.
        /// </summary>
        static SprintLegacyDAL()
        {
            // TryParse fails on null (missing file or attribute) and on non-numeric text, and then
            // 180000 milliseconds is used. For example, a timeout attribute of "60000" gives
            // clients a one-minute timeout, while "1 min" falls back to the default.
            if(!int.TryParse(GetServerXMLData("timeout"), out _defaultTimeout))
            {
                _defaultTimeout = 180000;
            }

            // Each GetServerXMLData call loads and parses the settings file again, so the file is
            // read twice by this constructor.
            _serverName = GetServerXMLData("revCtrlServerUrl");
            if (string.IsNullOrEmpty(_serverName))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("SprintLegacyDAL static Ctor failed to load servername from file.");
                return;
            }

            // The configured root is used verbatim as a prefix and must include the scheme. Its
            // https or http prefix later decides which proxy GetProxy returns for each client.
            _sxRevisionsWSUrl = $"{_serverName}/SalesExpert/WebServices/SX/SxRevisions.asmx";
            _sxAccountTeamManagmentUrl = $"{_serverName}/SalesExpert/WebServices/SX/SxAccountTeamManagment.asmx";
            _sxTaskListWSUrl = $"{_serverName}/SalesExpert/WebServices/SX/SxTaskList.asmx";   
            _sxVersionWSUrl = $"{_serverName}/SalesExpert/WebServices/SX/SxVersion.asmx";
        }

        
        /// <summary>
        /// Credentials are stored and this instance's clients are built immediately. Other
        /// instances keep the credentials they were constructed with.
        /// </summary>
        public SprintLegacyDAL(string username, string password)
        {
            _username = username;
            _password = password;
            // InitializeToDefault reads _username and _password, so both must be assigned before
            // it runs. It also depends on the static URLs, which are null if the static
            // constructor stopped early.
            InitializeToDefault();
        }

        /// <summary>
        /// Applies credentials to one generated SOAP client. Null credentials switch the client to
        /// the process's default credentials rather than leaving it with none. Otherwise default
        /// credentials are turned off before the explicit credentials are assigned, so the explicit
        /// ones are used instead.
        /// </summary>
        private void SetProxyClassCredentials(System.Web.Services.Protocols.SoapHttpClientProtocol proxyClass, ICredentials credentials)
        {
            // A null client is ignored without an error, so the caller gets no sign that nothing
            // was applied.
            if (proxyClass == null)
            {
                return;
            }
            if (credentials == null)
            {
                proxyClass.UseDefaultCredentials = true;
                return;
            }

            proxyClass.UseDefaultCredentials = false;
            proxyClass.Credentials = credentials;

        }


        /// <summary>
        /// Reads one attribute from the uploadSettings element of a SERVERS.XML file stored under
        /// db\files\favorites\Sprint beside the executing assembly. It returns null when the file
        /// is missing, when the attribute is absent, or when loading or querying throws.
        /// </summary>
        internal static string GetServerXMLData(string attributeName)
        {
            // Assembly.Location is the loaded assembly's file path, so the settings file is found
            // relative to that file and not to the current working directory.
            string favoriteServerFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                @"db\files\favorites\Sprint\SERVERS.XML");


            if (!File.Exists(favoriteServerFile))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"GetServerRUL::failed to find file:{favoriteServerFile}");
                return null;
            }

            try
            {
                // Worked cases for SingleOrDefault: no uploadSettings element gives null, and
                // exactly one gives its attribute value or null. Two or more elements make
                // SingleOrDefault throw InvalidOperationException, which the catch turns into null
                // even when every element has the attribute.
                return XDocument.Load(favoriteServerFile).Descendants("uploadSettings")
                    .Select(p =>
                    {
                        // The attribute is matched by a name with no namespace, so an attribute
                        // carrying a namespace prefix would not be found and null is returned.
                        var attribute = p.Attribute(attributeName);
                        if (attribute != null)
                            return attribute.Value;

                        return null;
                    }).SingleOrDefault();
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("GetServerRUL Method failed with Exception." + ex);
                return null;
            }
        }
    
        /// <summary>
        /// Picks the configured HTTPS proxy when the address starts with "https", compared without
        /// regard to case, and the HTTP proxy otherwise. A null address gets the HTTP
        /// proxy.
        /// </summary>
        internal static IWebProxy GetProxy(string address)
        {
            IWebProxy webproxy;
            if (address != null && address.StartsWith("https", StringComparison.InvariantCultureIgnoreCase))
            {
                // The proxy object itself comes from the ProxySetting singleton. This method only
                // chooses which of its two types to request.
                webproxy = ProxySetting.Instance.GetProxy(ProxyType.Https);
            }
            else
            {
                webproxy = ProxySetting.Instance.GetProxy(ProxyType.Http);
            }
            return webproxy;
        }

        /// <summary>
        /// Builds all four clients from scratch using the static URLs, the default timeout and this
        /// instance's credentials. It is public, so calling it later discards the current clients
        /// and any timeout set through the Timeout property.
        /// </summary>
        public void InitializeToDefault()
        {
            ICredentials credentials = null;

            // Credentials are created only when both the user name and the password are non-empty.
            // For example, a user name with an empty password gives null credentials, and every
            // client then uses default credentials.
            if (!string.IsNullOrEmpty(_username) && !string.IsNullOrEmpty(_password))
            {
                credentials = new NetworkCredential(_username, _password);
            }

            // Timeout is reset before the clients read it, so each new client gets the configured
            // default in milliseconds, for example 180000 when the settings file has no valid
            // timeout.
            Timeout = _defaultTimeout;

            // The proxy is chosen from the URL at construction, and each service call later
            // reassigns it from the client's Url. Credentials are applied after the object is
            // built, because SetProxyClassCredentials needs the finished client.
            SxRevisionsWS = new SxRevisionsWS() {Url = _sxRevisionsWSUrl, Timeout = Timeout, Proxy = GetProxy(_sxRevisionsWSUrl)};
            SetProxyClassCredentials(SxRevisionsWS, credentials);

            SxAccountTeamManagment = new SxAccountTeamManagment() { Url = _sxAccountTeamManagmentUrl, Timeout = Timeout, Proxy = GetProxy(_sxAccountTeamManagmentUrl)};
            SetProxyClassCredentials(SxAccountTeamManagment, credentials);

            SxTaskListWS = new SxTaskListWS() { Url = _sxTaskListWSUrl, Timeout = Timeout, Proxy = GetProxy(_sxTaskListWSUrl)};
            SetProxyClassCredentials(SxTaskListWS, credentials);

            SxVersionWS = new SxVersionWS() { Url = _sxVersionWSUrl, Timeout = Timeout, Proxy = GetProxy(_sxVersionWSUrl)};
            // The same credentials object, or null, is shared by all four clients, so they all
            // authenticate the same way.
            SetProxyClassCredentials(SxVersionWS, credentials);
        }
    }
}
