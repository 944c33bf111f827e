/*
 * These extension methods turn the SxStatus proxy object and the out-values of a SalesXpert web
 * service call into the connector's response models. Every response builder sets its status part
 * through the ParseToSxResponseStatus overload that matches the status type. The three status
 * types come from the revisions, account-team and task-list proxy namespaces. XmlNode outputs are
 * stored as their OuterXml string, and a null node stays null. DataTable outputs pass through
 * AsXmlTable before they are stored. The methods keep no state, so each call stands alone and they
 * can be called in any order.
 */
using Solbetia.Hub.Sprint.Connector.Common;
using Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxRevisionsWS;
using Solbetia.Hub.Sprint.SalesXpert.Models;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.TaskListWS;
using System;
using System.Xml;

namespace Solbetia.Hub.Sprint.Connector.DAL.Parser.SxServer
{
    /// <summary>
    /// The class is static so that its methods can be called as extension methods on each proxy
    /// SxStatus; the sections below repeat the same mapping once per proxy status type.
    /// </summary>
    public static class SXResponseParser
    {
        /// <summary>
        /// Enum.ToObject casts the raw numeric codes without checking that they are defined, so an
        /// unknown status such as 99 becomes (SxActionStatusEnum)99 rather than an error; a null
        /// sxStatus fails with NullReferenceException on the first field read.
        /// </summary>
        public static SxResponseStatus ParseToSxResponseStatus(this SxStatus sxStatus)
        {
            return new SxResponseStatus
            {
                ActionStatus = (SxActionStatusEnum)Enum.ToObject(typeof(SxActionStatusEnum), sxStatus.m_status),
                DetailedActionStatus =
                    (SxDetailedActionStatusEnum)
                    Enum.ToObject(typeof(SxDetailedActionStatusEnum), sxStatus.m_detailedStatus),
                DetailedStatus = sxStatus.m_detailedStatusStr,
                LogMessage = sxStatus.m_logMsg,
                UserMessge = sxStatus.m_userMsg
            };
        }

        /// <summary>
        /// The check-in output node is flattened to its OuterXml text, so the response holds a
        /// string and no reference to the proxy's XmlNode.
        /// </summary>
        public static CheckinSxResponse ParseToCheckinSxResponse
            (this SxStatus sxStatus, bool returnValue, string baselineRevOut, System.Xml.XmlNode dcInfo)
        {
            // The cast to string gives var a string type, so the variable can later take OuterXml
            // and stays null when no node came back.
            var xDocument = (string)null;
            if (dcInfo != null)
            {
                xDocument = dcInfo.OuterXml;
            }

            return new CheckinSxResponse
            {
                ReturnValue = returnValue,
                BaselineRevOut = baselineRevOut,
                DcInfo = xDocument,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus)
            };
        }

        /// <summary>
        /// The user-info node is flattened the same way as in check-in; the revision and user-list
        /// strings are copied unchanged.
        /// </summary>
        public static CheckOutSxResponse ParseToCheckOutSxResponse
            (this SxStatus sxStatus, bool returnValue, string checkOutRev, string checkOutUserList,
                System.Xml.XmlNode xUserInfoResponse)
        {
            var xDocument = (string)null;
            if (xUserInfoResponse != null)
            {
                xDocument = xUserInfoResponse.OuterXml;
            }

            return new CheckOutSxResponse
            {
                ReturnValue = returnValue,
                CheckoutRevision = checkOutRev,
                CheckoutUserList = checkOutUserList,
                UserInfoResponse = xDocument,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus)
            };
        }

        /// <summary>
        /// No version comparison happens here: the three version strings are copied exactly as the
        /// service returned them.
        /// </summary>
        public static CheckVersionNumSxResponse ParseToCheckVersionNumSxResponse
            (this SxStatus sxStatus, bool returnValue, string updateState, string softwareUpdateState,
                string minSoftwareVersion)
        {
            return new CheckVersionNumSxResponse
            {
                ReturnValue = returnValue,
                MinSoftwareVersion = minSoftwareVersion,
                SoftwareUpdateState = softwareUpdateState,
                UpdateState = updateState,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus)
            };
        }

        /// <summary>
        /// The project id array is assigned by reference, so the response shares the same array
        /// instance that the caller passed in.
        /// </summary>
        public static CreateAndCheckoutSxResponse ParseToCreateAndCheckoutSxResponse
            (this SxStatus sxStatus, bool returnValue, string checkoutRev, string newBaseLineRev,
                string[] outArrProjID, System.Xml.XmlNode xUserInfoResponse)
        {
            var xDocument = (string)null;
            if (xUserInfoResponse != null)
            {
                xDocument = xUserInfoResponse.OuterXml;
            }

            return new CreateAndCheckoutSxResponse
            {
                ReturnValue = returnValue,
                CheckoutRev = checkoutRev,
                NewBaselineRev = newBaseLineRev,
                ArrProjectID = outArrProjID,
                UserInfoRespnseXmlNode = xDocument,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus)
            };
        }

        /// <summary>
        /// The output node is optional, so operations without XML output pass only the status and
        /// the flag, and XmlNodeOutput then stays null.
        /// </summary>
        public static SxBoolResponse ParseToSxBoolResponse(this SxStatus sxStatus, bool returnValue, System.Xml.XmlNode xmlNodeOutput = null)
        {
            var xDocument = (string)null;
            if (xmlNodeOutput != null)
            {
                xDocument = xmlNodeOutput.OuterXml;
            }

            return new SxBoolResponse
            {
                ReturnValue = returnValue,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus),
                XmlNodeOutput = xDocument
            };
        }

        /// <summary>
        /// The checkout status is passed through as a raw string and is not mapped to an enum.
        /// </summary>
        public static GetCheckoutRevStatusSxResponse ParseToGetCheckoutRevStatusSxResponse
            (this SxStatus sxStatus, bool returnValue, string checkOutStatus)
        {
            return new GetCheckoutRevStatusSxResponse
            {
                CheckoutStatus = checkOutStatus,
                ReturnValue = returnValue,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus)
            };
        }

        /// <summary>
        /// The method carries two separate booleans: returnValue reports the call itself and
        /// bLatest is the answer to the question.
        /// </summary>
        public static GetIsLatestVersionSxResponse ParseToGetIsLatestVersionSxResponse
            (this SxStatus sxStatus, bool returnValue, bool bLatest, string baseLineRevOut)
        {
            return new GetIsLatestVersionSxResponse
            {
                BaselineRevision = baseLineRevOut,
                IsLatest = bLatest,
                ReturnValue = returnValue,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus)
            };
        }

        /// <summary>
        /// The revisions DataTable is converted with AsXmlTable before it is stored, so the
        /// response carries that converted form rather than the table.
        /// </summary>
        public static GetRevisionsSxResponse ParseToGetRevisionsSxResponse
            (this SxStatus sxStatus, bool returnValue, System.Data.DataTable revisions)
        {
            return new GetRevisionsSxResponse
            {
                ReturnValue = returnValue,
                TableResultXML = revisions.AsXmlTable(),
                SxResponseStatus = ParseToSxResponseStatus(sxStatus)
            };
        }

        /// <summary>
        /// No bool flag is passed here; the string itself is the return value and goes next to the
        /// mapped status.
        /// </summary>
        public static SxStringResponse ParseToSxStringResponse(this SxStatus sxStatus, string returnValue)
        {
            return new SxStringResponse
            {
                ReturnValue = returnValue,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus)
            };
        }

        /// <summary>
        /// The result node becomes its OuterXml string, or null when the service returned no node;
        /// the new baseline revision is copied unchanged.
        /// </summary>
        public static SynchronizeSxResponse ParseToSynchronizeSxResponse
            (this SxStatus sxStatus, bool returnValue, string newBaselineRev, System.Xml.XmlNode outXML)
        {
            var xDocument = (string)null;
            if (outXML != null)
            {
                xDocument = outXML.OuterXml;
            }

            return new SynchronizeSxResponse
            {
                ReturnValue = returnValue,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus),
                NewBaselineRevision = newBaselineRev,
                ResultXml = xDocument
            };
        }

        /// <summary>
        /// The two revision strings come from the service's out parameters and are stored without
        /// validation.
        /// </summary>
        public static UndoCheckinSxResponse ParseToUndoCheckinSxResponse
            (this SxStatus sxStatus, bool returnValue, string outCheckoutRev, string outBaselineRev)
        {
            return new UndoCheckinSxResponse
            {
                ReturnValue = returnValue,
                CheckoutRevision = outCheckoutRev,
                BaselineRevision = outBaselineRev,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus)
            };
        }

        #region Account Team Managment

        /// <summary>
        /// Overload resolution picks this method for the account-team proxy's SxStatus; its
        /// field-by-field mapping matches the revisions version, so a change to one mapping has to
        /// be repeated in the others.
        /// </summary>
        public static SxResponseStatus ParseToSxResponseStatus(this Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxAccountTeamManagment.SxStatus sxStatus)
        {
            return new SxResponseStatus
            {
                ActionStatus = (SxActionStatusEnum)Enum.ToObject(typeof(SxActionStatusEnum), sxStatus.m_status),
                DetailedActionStatus =
                    (SxDetailedActionStatusEnum)
                    Enum.ToObject(typeof(SxDetailedActionStatusEnum), sxStatus.m_detailedStatus),
                DetailedStatus = sxStatus.m_detailedStatusStr,
                LogMessage = sxStatus.m_logMsg,
                UserMessge = sxStatus.m_userMsg
            };
        }

        /// <summary>
        /// The status call inside resolves to the account-team overload by parameter type;
        /// otherwise the method behaves like the revisions version of ParseToSxBoolResponse.
        /// </summary>
        public static SxBoolResponse ParseToSxBoolResponse(this Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxAccountTeamManagment.SxStatus sxStatus, bool returnValue, System.Xml.XmlNode xmlNodeOutput = null)
        {
            var xDocument = (string)null;
            if (xmlNodeOutput != null)
            {
                xDocument = xmlNodeOutput.OuterXml;
            }

            return new SxBoolResponse
            {
                ReturnValue = returnValue,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus),
                XmlNodeOutput = xDocument
            };
        }

        #endregion

        #region Task List

        /// <summary>
        /// This is the task-list proxy's copy of the status mapping; undefined numeric codes pass
        /// through Enum.ToObject unchecked here as well.
        /// </summary>
        public static SxResponseStatus ParseToSxResponseStatus(this Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxTaskListWS.SxStatus sxStatus)
        {
            return new SxResponseStatus
            {
                ActionStatus = (SxActionStatusEnum)Enum.ToObject(typeof(SxActionStatusEnum), sxStatus.m_status),
                DetailedActionStatus =
                    (SxDetailedActionStatusEnum)
                    Enum.ToObject(typeof(SxDetailedActionStatusEnum), sxStatus.m_detailedStatus),
                DetailedStatus = sxStatus.m_detailedStatusStr,
                LogMessage = sxStatus.m_logMsg,
                UserMessge = sxStatus.m_userMsg
            };
        }

        /// <summary>
        /// The task list DataTable is converted with AsXmlTable, so the response carries the
        /// converted table and not the DataTable.
        /// </summary>
        public static GetTaskListSxResponse ParseToGetTaskListSxResponse
            (this Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxTaskListWS.SxStatus sxStatus, bool returnValue, System.Data.DataTable taskList)
        {
            return new GetTaskListSxResponse
            {
                ReturnValue = returnValue,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus),
                TableTaskListXML = taskList.AsXmlTable()
            };
        }

        /// <summary>
        /// The conflicts table and the updated-tasks table are converted independently; both go
        /// through AsXmlTable and land in separate properties.
        /// </summary>
        public static UpdateTasksSxResponse ParseToUpdateTasksSxResponse
            (this Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxTaskListWS.SxStatus sxStatus, bool returnValue, System.Data.DataTable conflictTable, System.Data.DataTable updateTask)
        {
            return new UpdateTasksSxResponse
            {
                ReturnValue = returnValue,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus),
                ConflictsTableXML = conflictTable.AsXmlTable(),
                UpdatedTasksTableXML = updateTask.AsXmlTable()
            };
        }

        /// <summary>
        /// This is the task-list counterpart of ParseToSxBoolResponse; the output node is optional
        /// and is stored as OuterXml or null.
        /// </summary>
        public static SxBoolResponse ParseToSxBoolResponse(this Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxTaskListWS.SxStatus sxStatus, bool returnValue, System.Xml.XmlNode xmlNodeOutput = null)
        {
            var xDocument = (string)null;
            if (xmlNodeOutput != null)
            {
                xDocument = xmlNodeOutput.OuterXml;
            }

            return new SxBoolResponse
            {
                ReturnValue = returnValue,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus),
                XmlNodeOutput = xDocument
            };
        }

        /// <summary>
        /// The mapping is the same as ParseToGetTaskListSxResponse but fills the distinct
        /// TestGetTaskListSxResponse model.
        /// </summary>
        public static TestGetTaskListSxResponse ParseToTestGetTaskListSxResponse
          (this Solbetia.Hub.Sprint.Connector.DAL.LegacyDAL.ProxyClasses.SxTaskListWS.SxStatus sxStatus, bool returnValue, System.Data.DataTable taskList)
        {
            return new TestGetTaskListSxResponse
            {
                ReturnValue = returnValue,
                SxResponseStatus = ParseToSxResponseStatus(sxStatus),
                TableTaskListXML = taskList.AsXmlTable()
            };
        }



        #endregion



    }
}
