/*
 * Turns plain arguments into the request model objects for the SX server's generic, revision,
 * account-team and task-list calls. Before building a request, the methods check some of their
 * arguments. A failed check only logs through ParserHelper.ArgumentErrorHandle, and the request is
 * still created and returned. XmlNode arguments are stored as their OuterXml strings, and a
 * DataTable is stored as a SerializedDataTable made by the AsXmlTable extension. The methods are
 * static and share no state, so they can be called in any order.
 */
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.AccountTeamManagmentWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS;
using System;
using System.Data;
using System.Xml;
using Solbetia.Hub.Sprint.SalesXpert.Models;
using Solbetia.Hub.Sprint.Connector.Common;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.TaskListWS;

namespace Solbetia.Hub.Sprint.Connector.DAL.Parser.SxServer
{
    public class SXRequestParser
    {
        #region Common

        /// <summary>
        /// Stores the whole node, its own element tag included, as OuterXml; every other
        /// SxGenericRequest property keeps its default value.
        /// </summary>
        public static SxGenericRequest ParseToSxGenericRequest(XmlNode xmlnodeinput)
        {
            if (xmlnodeinput == null)
            {
                // ArgumentErrorHandle only logs, so control falls through to the construction
                // below. The same holds for every check in this class.
                ParserHelper.ArgumentErrorHandle("ParseToSxGenericRequest throw argument exception");
            }

            return new SxGenericRequest()
            {
                XmlNodeInput = xmlnodeinput.OuterXml
            };
        }

        /// <summary>
        /// Sets only CurrentProject. A null or empty project name is logged but still stored as
        /// given.
        /// </summary>
        public static SxGenericRequest ParseToSxGenericRequest(string currentproject)
        {
            if (string.IsNullOrEmpty(currentproject))
            {
                ParserHelper.ArgumentErrorHandle("ParseToSxGenericRequest throw argument exception");
            }

            return new SxGenericRequest()
            {
                CurrentProject = currentproject
            };
        }

        /// <summary>
        /// Builds a query request bounded by a date range. totaltoprows, predicatemode and
        /// projectid are copied without checks, so zero or negative values reach the request
        /// unchanged.
        /// </summary>
        public static SxGenericRequest ParseToSxGenericRequest(int totaltoprows, int predicatemode, long projectid, DateTime fromdate, DateTime todate)
        {
            // An unset DateTime equals DateTime.MinValue. For example, a set fromdate with a
            // default todate logs an error, and the request still carries MinValue as ToDate.
            if ((fromdate == default(DateTime)) || (todate == default(DateTime)))
            {
                ParserHelper.ArgumentErrorHandle("ParseToSxGenericRequest throw argument exception");
            }

            return new SxGenericRequest()
            {
                TotalTopRows = totaltoprows,
                FromDate = fromdate,
                ToDate = todate,
                PredicateMode = predicatemode,
                ProjectID = projectid
            };
        }
        #endregion

        #region RevisionsWS

        /// <summary>
        /// Checkout needs all four strings. If userinforequest is "" while the others are set, the
        /// error is logged and UserInfoRequestXML is sent as "".
        /// </summary>
        public static CheckoutSxRequest ParseToCheckoutSxRequest(string username, string baselinerevision, string checkoutmode, string userinforequest)
        {
            if (string.IsNullOrEmpty(username)||string.IsNullOrEmpty(baselinerevision)||string.IsNullOrEmpty(checkoutmode)||string.IsNullOrEmpty(userinforequest))
            {
                ParserHelper.ArgumentErrorHandle("ParseToCheckoutSxRequest throw argument exception");
            }

            return new CheckoutSxRequest()
            {
                UserName = username,
                BaseLineRevision = baselinerevision,
                CheckoutModeCSV = checkoutmode,
                UserInfoRequestXML = userinforequest
            };
        }

        /// <summary>
        /// Full check-in request. Only username, baselinerevision, actionmode and userxml are
        /// checked. checkoutrevision, checkincomments and checkinlable may be null or empty without
        /// any log. rootprojectspecialattribute defaults to null when it is omitted.
        /// </summary>
        public static CheckInSxRequest ParseToCheckInSxRequest(string username, string baselinerevision,string checkoutrevision, string actionmode, string checkincomments, string checkinlable,string userxml,string[][] rootprojectspecialattribute=null)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(baselinerevision) || string.IsNullOrEmpty(actionmode) || string.IsNullOrEmpty(userxml))
            {
                ParserHelper.ArgumentErrorHandle("ParseToCheckInSxRequest throw argument exception");
            }

            return new CheckInSxRequest()
            {
                UserName = username,
                BaselineRevision = baselinerevision,
                CheckoutRevision = checkoutrevision,
                ActionModeArray = actionmode,
                RootProjectSpecialAttributes = rootprojectspecialattribute,
                CheckinComments = checkincomments,
                CheckinLabel = checkinlable,
                UserXml = userxml,
            };
        }
        /// <summary>
        /// A call with exactly seven arguments binds here, because C# prefers an overload that
        /// needs no default arguments. This overload forwards null for the special attributes, so
        /// its validation and construction happen in the eight-parameter overload.
        /// </summary>
        public static CheckInSxRequest ParseToCheckInSxRequest(string username, string baselinerevision, string checkoutrevision, string actionmode, string checkincomments, string checkinlable, string userxml)
        {
           return ParseToCheckInSxRequest(username, baselinerevision, checkoutrevision, actionmode, checkincomments, checkinlable, userxml, null);
        }

        /// <summary>
        /// Short check-in form. Only UserName, BaselineRevision and ActionModeArray are set, so
        /// comments, label, checkout revision and user XML stay at their defaults.
        /// </summary>
        public static CheckInSxRequest ParseToCheckInSxRequest(string username, string baselinerevision, string actionmode)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(baselinerevision) || string.IsNullOrEmpty(actionmode))
            {
                ParserHelper.ArgumentErrorHandle("ParseToCheckInSxRequest throw argument exception");
            }

            return new CheckInSxRequest()
            {
                UserName = username,
                BaselineRevision = baselinerevision,
                ActionModeArray = actionmode
            };
        }

        /// <summary>
        /// Only baselinerevision and actionmode are required. checkoutrevision and currentxml are
        /// copied even when null or empty.
        /// </summary>
        public static SynchronizeSxRequest ParseToSynchronizeSxRequest(string baselinerevision, string checkoutrevision, string actionmode, string currentxml)
        {
            if (string.IsNullOrEmpty(baselinerevision) || string.IsNullOrEmpty(actionmode))
            {
                ParserHelper.ArgumentErrorHandle("ParseToSynchronizeSxRequest throw argument exception");
            }

            return new SynchronizeSxRequest()
            {
                BaseLineRevision = baselinerevision,
                CheckOutRevision = checkoutrevision,
                ActionModeArray = actionmode,
                CurrentXML = currentxml
            };
        }

        /// <summary>
        /// baselinerev is not checked. For projectnames only null is logged, so an empty array
        /// passes without a log.
        /// </summary>
        public static CreateAndCheckoutSxRequest ParseToCreateAndCheckoutSxRequest(string username, string baselinerev, string userinforequest, string[] projectnames)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(userinforequest) || projectnames ==null)
            {
                ParserHelper.ArgumentErrorHandle("ParseToCreateAndCheckoutSxRequest throw argument exception");
            }

            return new CreateAndCheckoutSxRequest()
            {
                UserName = username,
                BaselineRev = baselinerev,
                UserInfoRequestXmlNode = userinforequest,
                ProjectNames = projectnames
            };
        }

        /// <summary>
        /// Both the user name and the checkout revision must be non-empty for the request to pass
        /// without a log.
        /// </summary>
        public static GetCheckoutRevStatusSxRequest ParseToGetCheckoutRevStatusSxRequest(string username, string checkoutrev)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(checkoutrev))
            {
                ParserHelper.ArgumentErrorHandle("ParseToGetCheckoutRevStatusSxRequest throw argument exception");
            }

            return new GetCheckoutRevStatusSxRequest()
            {
                UserName = username,
                CheckoutRevision = checkoutrev
            };
        }

        /// <summary>
        /// checkoutrev is optional here. Only username and projectname are checked.
        /// </summary>
        public static UndoCheckoutSxRequest ParseToUndoCheckoutSxRequest(string username, string projectname, string checkoutrev)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(projectname))
            {
                ParserHelper.ArgumentErrorHandle("ParseToUndoCheckoutSxRequest throw argument exception");
            }

            return new UndoCheckoutSxRequest()
            {
                UserName = username,
                ProjectName = projectname,
                CheckoutRevision = checkoutrev
            };
        }

        /// <summary>
        /// Both the user name and the full name are required. An empty full name is logged and then
        /// stored as given.
        /// </summary>
        public static UpdateUserInfoSxRequest ParseToUpdateUserInfoSxRequest(string username, string userfullname)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(userfullname))
            {
                ParserHelper.ArgumentErrorHandle("ParseToUpdateUserInfoSxRequest throw argument exception");
            }

            return new UpdateUserInfoSxRequest()
            {
                UserName = username,
                UserFullName = userfullname
            };
        }

        /// <summary>
        /// Both revisions are passed as full element markup. For example, a node &lt;rev
        /// id="1"/&gt; is stored as that exact string, not as its inner content.
        /// </summary>
        public static GetDiffSxRequest ParseToGetDiffSxRequest(XmlNode targetrevxml, XmlNode refrevisionxml)
        {
            if (targetrevxml == null || refrevisionxml == null)
            {
                ParserHelper.ArgumentErrorHandle("ParseToGetDiffSxRequest throw argument exception");
            }

            return new GetDiffSxRequest()
            {
                TargetRevXML = targetrevxml.OuterXml,
                RefRevisionXML = refrevisionxml.OuterXml
            };
        }

        /// <summary>
        /// Two-node form. UserInfoRequestXML stays unset on the returned request.
        /// </summary>
        public static GetVersionSxRequest ParseToGetVersionSxRequest(XmlNode targetrevxml, XmlNode refrevisionxml)
        {
            if (targetrevxml == null || refrevisionxml == null)
            {
                ParserHelper.ArgumentErrorHandle("ParseToGetVersionSxRequest throw argument exception");
            }
            return new GetVersionSxRequest()
            {
                TargetRevisionXML = targetrevxml.OuterXml,
                RefRevisionXML = refrevisionxml.OuterXml
            };
        }

        /// <summary>
        /// Same as the two-node overload, but it also carries optional user-info XML. A null
        /// userinforequestxml is accepted without a log.
        /// </summary>
        public static GetVersionSxRequest ParseToGetVersionSxRequest(XmlNode targetrevxml, XmlNode refrevisionxml, XmlNode userinforequestxml)
        {
            if (targetrevxml == null || refrevisionxml == null)
            {
                ParserHelper.ArgumentErrorHandle("ParseToGetVersionSxRequest throw argument exception");
            }
            // Starting from null means an absent user-info node is sent as null rather than as an
            // empty string.
            string userinforequestxmlstr = null;
            if (userinforequestxml !=null)
            {
                userinforequestxmlstr = userinforequestxml.OuterXml;
            }
            return new GetVersionSxRequest()
            {
                TargetRevisionXML = targetrevxml.OuterXml,
                RefRevisionXML = refrevisionxml.OuterXml,
                UserInfoRequestXML = userinforequestxmlstr
            };
        }

        /// <summary>
        /// All four values are required. For example, an empty comments string is logged, and the
        /// request is still built with Comments set to "".
        /// </summary>
        public static UpdateRevisionMetaDataSxRequest ParseToUpdateRevisionMetaDataSxRequest(string revisionid, string comments, string lable, string actionmode)
        {
            if (string.IsNullOrEmpty(revisionid) || string.IsNullOrEmpty(comments) || string.IsNullOrEmpty(lable) || string.IsNullOrEmpty(actionmode))
            {
                ParserHelper.ArgumentErrorHandle("ParseToUpdateRevisionMetaDataSxRequest throw argument exception");
            }
            return new UpdateRevisionMetaDataSxRequest()
            {
                RevisionID = revisionid,
                Comments = comments,
                Label = lable,
                ActionModeArrayCSV = actionmode
            };
        }

        /// <summary>
        /// Only clientversion is checked. Unlike the date-range request above, versiondate is not
        /// compared with DateTime.MinValue, so an unset date is sent unchanged.
        /// </summary>
        public static CheckVersionNumSxRequest ParseToCheckVersionNumSxRequest(string clientversion, string clientsoftwareversion, DateTime versiondate)
        {
            if (string.IsNullOrEmpty(clientversion))
            {
                ParserHelper.ArgumentErrorHandle("ParseToCheckVersionNumSxRequest throw argument exception");
            }
            return new CheckVersionNumSxRequest()
            {
                ClientVersion = clientversion,
                ClientSoftwareVersion = clientsoftwareversion,
                VersionDate = versiondate
            };
        }
        #endregion

        #region AccountTeamManagmentWS
        /// <summary>
        /// Both the user name and the file-server URL must be non-empty.
        /// </summary>
        public static DoesUserExistsInDCSxRequest ParseToDoesUserExistsInDCSxRequest(string username,string fileserverurl)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(fileserverurl))
            {
                ParserHelper.ArgumentErrorHandle("ParseToDoesUserExistsInDCSxRequest throw argument exception");
            }
            return new DoesUserExistsInDCSxRequest()
            {
                FileServerURL = fileserverurl,
                UserName = username
            };
        }

        /// <summary>
        /// All four inputs are required, including the design node, which is stored as its
        /// OuterXml.
        /// </summary>
        public static UpdateUserRelatedProjectsInfoSxRequest ParseToUpdateUserRelatedProjectsInfoSxRequest(string username, string useremail, string fileserverurl, XmlNode relevantdesignxml)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(useremail) || string.IsNullOrEmpty(fileserverurl) || relevantdesignxml == null)
            {
                ParserHelper.ArgumentErrorHandle("ParseToUpdateUserRelatedProjectsInfoSxRequest throw argument exception");
            }
            return new UpdateUserRelatedProjectsInfoSxRequest()
            {
                FileServerURL = fileserverurl,
                RelevantDesignsXML = relevantdesignxml.OuterXml,
                UserEmail = useremail,
                UserName = username
            };
        }
        #endregion

        #region TaskListWS
        /// <summary>
        /// All five inputs are checked for null or empty. filterinfo and tabletasktoupdate are
        /// checked only for null, so an empty jagged array or a table with no rows passes.
        /// </summary>
        public static UpdateTasksSxRequest ParseToUpdateTasksSxRequest(string username, string view, string[][] filterinfo, XmlNode fileserverinfo, DataTable tabletasktoupdate)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(view) || filterinfo == null || fileserverinfo == null || tabletasktoupdate == null)
            {
                ParserHelper.ArgumentErrorHandle("ParseToUpdateTasksSxRequest throw argument exception");
            }
            // AsXmlTable writes the table's schema and a DiffGram, each UTF-32 encoded and then
            // Base64 encoded, so row states travel with the data. It logs and returns null when
            // the table is null or writing fails, and in that case TableTasksToUpdateXML is null.
            return new UpdateTasksSxRequest()
            {
                UserName = username,
                TableTasksToUpdateXML = tabletasktoupdate.AsXmlTable(),
                FilterInfo = filterinfo,
                View = view,
                FileServerInfoXML = fileserverinfo.OuterXml
            };
        }

        /// <summary>
        /// Needs a view name and a non-null filter array. An empty filter array is not logged.
        /// </summary>
        public static GetTaskListSxRequest ParseToGetTaskListSxRequest(string view, string[][] filterinfo)
        {
            if (string.IsNullOrEmpty(view) || filterinfo == null)
            {
                ParserHelper.ArgumentErrorHandle("ParseToGetTaskListSxRequest throw argument exception");
            }
            return new GetTaskListSxRequest()
            {
                FilterInfo = filterinfo,
                View = view
            };
        }
        #endregion

    }
}
