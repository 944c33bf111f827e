/*
 * Loads, edits and saves assignment task data through SXServer web-service calls, and works out
 * which views and optional assignee values the current user gets. The constructor stores the views
 * and user-details XML and builds the file-server element and the not-supported value table that
 * later calls read. GetTaskList must run first: it fills m_dt and accepts its changes, so later
 * edits show up as pending changes that GetIsChanged and ApplyChanges detect through
 * GetChangedItemsToApply. Each service call wraps an async request in WebServiceHelper's busy
 * state, waits for it, and turns failures into an error message and a false result.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using Solbetia.Hub.Sprint.Connector;
using Solbetia.Hub.Sprint.Connector.Interfaces;
using Solbetia.Hub.Sprint.Connector.DAL.Parser.SxServer;
using Solbetia.Hub.Sprint.Connector.Common;
using Solbetia.Hub.Sprint.ApiClient.Interfaces;
using ISxServer = Solbetia.Hub.Sprint.Connector.Interfaces.ISxServer;

using JalreTix.interfaces;
using JalreTix;
using Solbetia.Hub.Sprint.SalesXpert.Models;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.TaskListWS;

namespace NnetRevisionControl
{
    /// <summary>
    /// Provides the logic of the assignment operations.
    /// </summary>
    public class AssignmentLogic
    {
        #region Const
        /// <summary>
        /// Appended once to the conflicts message by EditConflicts when the conflicts table has at
        /// least one row.
        /// </summary>
        public const string ADDITIONAL_INFO_MSG = "For more details see Version History of the project.";
        public const string CONFLICT_UPDATED_TASKS_MSG = "The following tasks has conflicts:";
        public const string CONFLICT_REMOVED_TASKS_MSG = "The following tasks no longer relevant as a resault of conflicts:";
        public const string CONFLICT_MSG = "The task {0} that you are trying to assign to {1}, was modified by {2}. The {3} value has been changed from {4} to {5}.";
        /// <summary>
        /// Formatted with the column key when GetOptionalValues ends up with an empty value table.
        /// </summary>
        public const string NO_OPT_VALS_MSG = "There no optional values for {0} column";

        public const string NO_EMAIL_MSG = "The action failed.\nThe current user does not have an Email address.";
        public const string IT_ERRORS_MSG = "The following errors were discovered:";
        public const string IT_MSG = "\nFor assistance, please contact your IT.";
        /// <summary>
        /// Headers for the warning GetOptionalValues builds: users listed by display name when they
        /// have no email, and email addresses that were returned for more than one user.
        /// </summary>
        public const string NO_KEY_MSG = "The users shown below do not have registered Email address:";
        public const string MULT_VAL_MSG = "The users Email address shown below are registered multiple times:";

        /// <summary>
        /// Request template for GetOptionalValues: {0} is the file server URL, {1} the site path
        /// and {2} the view's DC roles, placed into attributes of the params element before the
        /// string is parsed as XML.
        /// </summary>
        public const string WS_GET_USERS_BY_DC_ROLE = "<ElterixML version=\"1.0\" " +
                                                "xmlns=\"\"><header><schemaType>SXRequest</schemaType>" +
                                                "<params SPUrl='{0}' SPSite='{1}' roles='{2}'/></header><body/></ElterixML>";  
        #endregion

        #region Members

        //The TaskData
        public DataTable m_dt;

        //File server info
        private XmlNode m_xmlFileServerInfo;

        //FileServerUrl
        private string m_sFileServerUrl;

        //Site Path
        private string m_sSitePath;

        //User Details xml
        private XmlDocument m_UserDetailsXml;

        //Views xml
        private XmlDocument m_ViewsXml;

        // Dictionary of string tha not supported for the "Assiment to me" function.
        private Dictionary<string, Dictionary<string, bool>> m_dNotSpprtForAsgnmt;

        // Credentials for the SXServer WS.
        private string _username;
        private string _password;

        // SXServer DAL class wraps ISxServer.
        private ISxServer _sprintSxServer;

        /// <summary>
        /// Exposes the SXServer wrapper created in the constructor; every service call in this
        /// class goes through it and takes its timeout from it.
        /// </summary>
        public ISxServer SprintSxServerDAL
        {
            get
            {
                return _sprintSxServer;
            }
        }
        #endregion

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="ViewsXml">Views xml</param>
        /// <param name="UserDetailsXml">User Details xml</param>
        /// <param name="FileServerUrl">Files server url</param>
        /// <param name="SitePath">Sites path</param>
        public AssignmentLogic(string username, string password, XmlDocument ViewsXml, XmlDocument UserDetailsXml, string FileServerUrl, string SitePath)
        {
            // Credentials for the Assignment to me.
            _username = username;
            _password = password;

            // Initialize Sprint2.0 SXServer DAL class which wraps ISxServer interface.
            _sprintSxServer = new SprintDAL(_username, _password).SxServer;

            m_ViewsXml = ViewsXml;
            m_UserDetailsXml = UserDetailsXml;
            // Starts as an empty table, so GetIsChanged and ApplyChanges find nothing to apply
            // until GetTaskList replaces it with loaded data.
            m_dt = new DataTable();
            m_sFileServerUrl = FileServerUrl;
            m_sSitePath = SitePath;
            // Built once here and reused by every update request in ApplyChanges.
            m_xmlFileServerInfo = GetFileServerInfo(FileServerUrl, SitePath);

            // Fills m_dNotSpprtForAsgnmt from the NON-VAS view settings, which
            // CellSupportedForAssignment reads later.
            GetNotSupportedForAssignmentNode("NON-VAS");
        }

        /// <summary>
        /// Builds a FileServerInfo element with SPUrl and SPSite attributes; the owning document is
        /// local and the element is never appended to it, so the detached element is what
        /// ApplyChanges hands to ParseToUpdateTasksSxRequest.
        /// </summary>
        private XmlNode GetFileServerInfo(string FileServerUrl, string SitePath)
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlNode xnFileServerInfo = xmlDoc.CreateNode(
                XmlNodeType.Element, "FileServerInfo", null);

            XmlNode xaSPUrl = xmlDoc.CreateNode(
                XmlNodeType.Attribute, "SPUrl", null);
            xaSPUrl.Value = FileServerUrl;

            XmlNode xaSPSite = xmlDoc.CreateNode(
                XmlNodeType.Attribute, "SPSite", null);
            xaSPSite.Value = SitePath;

            // SetNamedItem replaces any attribute of the same name, so each of the two attributes
            // appears once.
            xnFileServerInfo.Attributes.SetNamedItem(xaSPUrl);
            xnFileServerInfo.Attributes.SetNamedItem(xaSPSite);

            return xnFileServerInfo;

        }
        #region Public methods

        /// <summary>
        /// The function that called binding the combo in the cell change event.
        /// </summary>
        /// <param name="ctrl">Control window that is requesting to run an asynchronous operation.</param>
        /// <param name="columnKey">Column key name.</param>
        /// <param name="ViewName">the current view.</param>
        /// <param name="bReadOnly">Indicator for the show message box.</param>
        /// <param name="optionalValues">out table with requested data.</param>
        /// <param name="errMsg">out user message</param>
        /// <returns>true if succeeded</returns>
        public bool GetOptionalValues(
            Control ctrl,
            string columnKey,
            string ViewName,
            bool bReadOnly,
            out DataTable optionalValues,
            out string errMsg)
        {
            // Outputs are set first so every return path leaves them defined; for any column other
            // than ASSIGNMENT the method returns true with optionalValues still null, so callers
            // must check it.
            errMsg = "";
            optionalValues = null;
            try
            {
                //get all optional values (like plant names)
                if (columnKey != "ASSIGNMENT")
                    return true;

                // DC role convert to string
                string xPath = String.Format(XPathsViews.AssignmentDCRoles, ViewName);
                
                // The view's DC roles setting is read through its Value and passed unchanged as
                // the roles parameter of the request.
                XmlNode dcRoles = m_ViewsXml.SelectSingleNode(xPath);
                string sRoles = dcRoles.Value;

                string wsRequest = String.Format(
                    WS_GET_USERS_BY_DC_ROLE,              // WS request format
                    m_sFileServerUrl,       // FileServerUrl -> SPUrl
                    m_sSitePath,            // SitePath -> sSite
                    sRoles);                 // DC Roles
                XmlDocument wsRequestDoc = new XmlDocument();
                ((XmlDocument)wsRequestDoc).LoadXml(wsRequest);
                SxBoolResponse sxBoolResponse = new SxBoolResponse();

                // Create WebServiceHelper class to support GUI with busy cursor.
                WebServiceHelper wsHelper =
                    new WebServiceHelper(ctrl, SprintSxServerDAL.Timeout);

                // BeginLongOperation and the EndLongOperation in finally bracket the call, so the
                // busy state ends even when waiting throws.
                try
                {
                    wsHelper.BeginLongOperation();

                    // Get User by DC Roles WS
                    var sxRequest = SXRequestParser.ParseToSxGenericRequest(wsRequestDoc);
                    var sxRevisionTask = SprintSxServerDAL.GetUsersByDCRolesAsync(sxRequest);
                    wsHelper.WaitForAsyncCall(sxRevisionTask);
                    sxBoolResponse = sxRevisionTask.Result;
                }
                catch (System.TimeoutException timeoutExc)
                {
                    // Only a timeout is caught here: it is written into the response status so
                    // that, when ReturnValue is false, the check below reports the timeout text;
                    // other exceptions go to the outer catch.
                    ILogger logger = ElterixLogger.Instance.DefaultLogger;
                    logger.WriteError("AssignmentLogic::GetOptionalValues failed with exception." + timeoutExc);

                    if (sxBoolResponse.SxResponseStatus == null)
                    {
                        sxBoolResponse.SxResponseStatus = new SxResponseStatus();
                    }

                    sxBoolResponse.SxResponseStatus.ActionStatus = SxActionStatusEnum.Exception;
                    sxBoolResponse.SxResponseStatus.UserMessge = timeoutExc.Message;
                }
                finally
                {
                    wsHelper.EndLongOperation();
                }

                // If WS failed parse error message from response status and return false.
                if (sxBoolResponse.ReturnValue == false)
                {
                    NnetRevisions.HandleProxyStatus(sxBoolResponse.SxResponseStatus, ref errMsg);
                    return false;
                }


                string sNoEmailUsrs = "";
                string sNoUniqueEmailUsrs = "";

                var xmlUserInfo = new XmlDocument();
                // The user list comes back as an XML string; every userInfo element at any depth
                // is read for the value attributes of its email and displayName children.
                xmlUserInfo.LoadXml(sxBoolResponse.XmlNodeOutput);

                XmlNode xmlNdUsrs = xmlUserInfo.DocumentElement;

                optionalValues = new DataTable();
                optionalValues.Columns.Add("Key");
                optionalValues.Columns.Add("Value");

                DataColumn[] keyColumn = new DataColumn[1];
                keyColumn[0] = optionalValues.Columns["Key"];

                // Email is the primary key, so Rows.Find spots a repeated address and the first
                // user with that email keeps the row.
                optionalValues.PrimaryKey = keyColumn;

                // Collects each repeated email once, since assigning an existing key just
                // overwrites it; StringDictionary stores keys in lower case, so the listed
                // duplicates appear lower-cased.
                StringDictionary DupValues = new StringDictionary();
                var usersInfo = xmlNdUsrs.SelectNodes("//userInfo");
                foreach (XmlNode xmlNdUsrInfo in usersInfo)
                {
                    var xmlNdEmail = xmlNdUsrInfo.SelectSingleNode("./email");
                    var xmlNdName = xmlNdUsrInfo.SelectSingleNode("./displayName");

                    XmlAttribute xmlEmailAttrib = xmlNdEmail.Attributes["value"];
                    XmlAttribute xmlNameAttrib = xmlNdName.Attributes["value"];
                   
                    // A user without an email cannot be a key, so only their display name is
                    // gathered for the warning.
                    if (string.IsNullOrEmpty(xmlEmailAttrib.InnerText))
                    {
                        sNoEmailUsrs += xmlNameAttrib.InnerText + ", ";
                    }
                    else
                    {
                        // Falls back to the email as the shown name when displayName has no value
                        // attribute.
                        if (xmlNameAttrib == null) 
                            xmlNameAttrib = xmlEmailAttrib;

                        if ((optionalValues.Rows.Find(xmlEmailAttrib.InnerText) == null))
                        {
                            optionalValues.Rows.Add(new object[] { xmlEmailAttrib.InnerText, xmlNameAttrib.InnerText });
                        }
                        else
                        {
                            //add to dup list
                            DupValues[xmlEmailAttrib.InnerText] = "";
                        }
                    }

                }

                if (!String.IsNullOrEmpty(sNoEmailUsrs))
                {
                    // Drops the trailing ", " left by the loop, e.g. "A, B, " becomes "A, B" and
                    // then a blank line, NO_KEY_MSG and "A, B.".
                    sNoEmailUsrs = sNoEmailUsrs.Remove(sNoEmailUsrs.Length - 2);
                    sNoEmailUsrs = "\n\n" + NO_KEY_MSG + "\n" + sNoEmailUsrs+ ".";
                }

                foreach (string sKey in DupValues.Keys)
                {
                    sNoUniqueEmailUsrs += sKey+ ", ";
                }

                if (!String.IsNullOrEmpty(sNoUniqueEmailUsrs))
                {
                    sNoUniqueEmailUsrs = sNoUniqueEmailUsrs.Remove(sNoUniqueEmailUsrs.Length - 2);
                    sNoUniqueEmailUsrs = "\n\n" + MULT_VAL_MSG + "\n" + sNoUniqueEmailUsrs + ".";
                }

                // The warning appears only when something was collected and the caller did not ask
                // for read-only mode; the value table is returned either way.
                if (!String.IsNullOrEmpty(sNoEmailUsrs+ sNoUniqueEmailUsrs) && !bReadOnly)
                {
                    MessageBox.Show(IT_ERRORS_MSG + sNoEmailUsrs + sNoUniqueEmailUsrs + IT_MSG, "Warning"
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // An empty key/value row gives the list a blank choice; sorting DefaultView by Key
                // places it first without reordering Rows.
                optionalValues.Rows.Add(new object[] { "", "" });
                optionalValues.DefaultView.Sort = "Key";

                if (optionalValues == null || optionalValues.Rows.Count == 0)
                {
                    errMsg = string.Format(NO_OPT_VALS_MSG, columnKey);
                    return false;
                }
                else
                {
                    // ReturnValue was already checked to be true above, so this path yields true.
                    return sxBoolResponse.ReturnValue;
                }
            }
            catch (Exception exp)
            {
                // Any other failure, such as unparsable XML or a missing node, is logged and its
                // message returned in errMsg.
                ILogger logger = ElterixLogger.Instance.DefaultLogger;
                logger.WriteError("AssignmentLogic::GetOptionalValues failed with exception." + exp);
                errMsg = exp.Message;
                return false;
            }
        }

        /// <summary>
        /// Applying the changes made by the user
        /// </summary>
        /// <param name="ctrl">Control window that is requesting to run an asynchronous operation.</param>
        /// <param name="ViewName">the current view.</param>
        /// <param name="bReturnUpdatedValue">calculated values, used when datarefreshed event takes place</param>
        /// <param name="conflictsMsg">out current user message.</param>
        /// <param name="errMsg">out user message</param>
        /// <param name="dtConflicts">out conflicted table.</param>
        /// <returns>true if succeeded</returns>
        public bool ApplyChanges(
            Control ctrl,
            string ViewName, 
            bool bReturnUpdatedValue,
            out string conflictsMsg, 
            out string errMsg,
            out DataTable dtConflicts)
        {
            errMsg = "";
            conflictsMsg = "";
            // dtConflicts starts as an empty table so callers get a non-null table on early
            // returns; a completed service call replaces it with the parsed conflicts table.
            dtConflicts = new DataTable();
            try
            {
                //Get changed rows having at least one changed editable column
                DataTable dtChanges = GetChangedItemsToApply();
                // Nothing pending, whether no table or no qualifying rows, counts as success and
                // makes no service call.
                if (dtChanges == null)
                {
                    return true;
                }
                else if (dtChanges.Rows.Count == 0)
                {
                    return true;
                }
                //local target data (used for already deleted projects)
                DataTable dtUpdatedTaskLst = new DataTable();

                string[][] filterInfo;
                // Filters come from the view definition and need the user's email; without it the
                // method stops with NO_EMAIL_MSG.
                if (!GetFilterInfo(ViewName, out errMsg, out filterInfo))
                {
                    return false;
                }

                // User
                string sUser = m_UserDetailsXml.SelectSingleNode(XPathsUserDetails.UserName).Value;
                UpdateTasksSxResponse response = new UpdateTasksSxResponse();

                // Create WebServiceHelper class to support GUI with busy cursor.
                WebServiceHelper wsHelper =
                    new WebServiceHelper(ctrl, SprintSxServerDAL.Timeout);

                try
                {
                    wsHelper.BeginLongOperation();

                    // Update Tasks
                    var sxRequest =
                        SXRequestParser.ParseToUpdateTasksSxRequest(sUser, ViewName, filterInfo, m_xmlFileServerInfo, dtChanges);
                    // The request carries only the rows and columns GetChangedItemsToApply kept,
                    // along with the user name, view, filters and file server element.
                    var sxTask = SprintSxServerDAL.UpdateTasksAsync(sxRequest);
                    wsHelper.WaitForAsyncCall(sxTask);
                    response = sxTask.Result;

                    // Conflicts and the server's updated tasks arrive as XML tables and are turned
                    // into DataTables for the steps below.
                    dtConflicts = response.ConflictsTableXML.AsDataTable();
                    dtUpdatedTaskLst = response.UpdatedTasksTableXML.AsDataTable();
                }
                catch (System.TimeoutException timeoutExc)
                {
                    // Same timeout handling as in GetOptionalValues; other exceptions reach the
                    // outer catch.
                    ILogger logger = ElterixLogger.Instance.DefaultLogger;
                    logger.WriteError("AssignmentLogic::ApplyChanges failed with exception." + timeoutExc);

                    if (response.SxResponseStatus == null)
                    {
                        response.SxResponseStatus = new SxResponseStatus();
                    }

                    response.SxResponseStatus.ActionStatus = SxActionStatusEnum.Exception;
                    response.SxResponseStatus.UserMessge = timeoutExc.Message;
                }
                finally
                {
                    wsHelper.EndLongOperation();
                }

                // If WS failed parse error message from response status and return false.
                if (response.ReturnValue == false)
                {
                    // The pending edits stay pending, so GetIsChanged still reports them and the
                    // same edits can be sent again.
                    HandleProxyStatus(response.SxResponseStatus, ref errMsg);                    
                    return false;
                }
                else
                {
                    // When no updated task list was parsed, the method returns before conflicts
                    // are labelled or changes accepted, so the edits remain pending.
                    if (dtUpdatedTaskLst == null)
                        return true;

                    // Conflicts are labelled against the updated list first; the list is then
                    // merged into m_dt, and AcceptChanges makes the merged state the new baseline
                    // so GetIsChanged no longer reports the applied edits.
                    EditConflicts(dtUpdatedTaskLst, dtConflicts, out conflictsMsg);

                    //Update task list
                    UpdateTaskList(dtUpdatedTaskLst, dtChanges);
                    //accept changes
                    m_dt.AcceptChanges();

                    return response.ReturnValue;
                }
            }
            catch (Exception exp)
            {
                ILogger logger = ElterixLogger.Instance.DefaultLogger;
                logger.WriteError("AssignmentLogic::ApplyChanges failed with exception." + exp);
                errMsg = exp.Message;
                return false;
            }
        }
        /// <summary>
        /// Labels each conflict row's ACTION: a task missing from the updated list is outside the
        /// assignment scope, or deleted when the conflict names no column, and a task still present
        /// was modified by another user. Rows naming a column that is read-only in m_dt get
        /// USER_DATA blanked.
        /// </summary>
        private void EditConflicts(DataTable dtUpdatedTaskLst, DataTable dtConflicts, out string conflictsMsg)
        {
            conflictsMsg = "";
            if (dtConflicts == null)
                return;

            // UNIQUE_ID is made writable before conflict rows are passed to Assignment.SetUniqeID.
            if(dtConflicts.Columns.Contains("UNIQUE_ID"))
                dtConflicts.Columns["UNIQUE_ID"].ReadOnly = false; //Sprint2.0

            foreach (DataRow conf in dtConflicts.Rows)
            {
                // The conflicts table must have a primary key; its first key column gives the task
                // ID, which is looked up in the updated list by that list's primary key.
                string sTaskID = conf[dtConflicts.PrimaryKey[0]].ToString();
                string sRowColumn = conf["COLUMN_NAME"] as string;
                if (dtUpdatedTaskLst.Rows.Find(sTaskID) == null)
                {
                    conf["ACTION"] = "Outside the assignment scope.";
                    // A missing task with no column name is labelled deleted and skips the
                    // SetUniqeID and USER_DATA steps.
                    if (string.IsNullOrEmpty(sRowColumn))
                    {
                        conf["ACTION"] = "The project/task was deleted.";
                        continue;
                    }
                }
                else
                {
                    conf["ACTION"] = "Modified by other user.";
                }

                Assignment.SetUniqeID(dtConflicts, conf);

                // The column is looked up in m_dt's schema, so a conflict's COLUMN_NAME has to
                // exist there.
                if (!string.IsNullOrEmpty(sRowColumn) && m_dt.Columns[sRowColumn].ReadOnly == true)
                    conf["USER_DATA"] = string.Empty;

            }

            if (dtConflicts != null && dtConflicts.Rows.Count > 0)
                conflictsMsg += ADDITIONAL_INFO_MSG;
        }
        /// <summary>
        /// Reconciles m_dt with the server's updated tasks: changed tasks absent from the updated
        /// list are removed from m_dt, the rest are passed to Assignment.SetUniqeID, and the
        /// updated list is then merged in.
        /// </summary>
        private void UpdateTaskList(DataTable dtUpdatedTaskList, DataTable dtChanges)
        {
            // Without a primary key on the changes table no task IDs can be read, so nothing is
            // removed or merged.
            if (dtChanges.PrimaryKey.Length == 0)
                return;


            if (dtChanges.Columns.Contains("UNIQUE_ID"))
                dtChanges.Columns["UNIQUE_ID"].ReadOnly = false; //Sprint2.0

            for (int i = 0; i < dtChanges.Rows.Count; i++)
            {
                object sTaskID = dtChanges.Rows[i][dtChanges.PrimaryKey[0]];
                // The updated list is searched with the ID converted to Int32, so its key column
                // is expected to hold integers, while m_dt below is searched with the original
                // value.
                DataRow updatedTaskList = dtUpdatedTaskList.Rows.Find(Convert.ToInt32(sTaskID));
                if (updatedTaskList == null)
                {
                    // A changed task the server did not return is dropped from m_dt before the
                    // merge.
                    m_dt.Rows.Remove(m_dt.Rows.Find(sTaskID));
                    continue;
                }
                Assignment.SetUniqeID(dtUpdatedTaskList, updatedTaskList);
            }

            // Merge with preserveChanges false lets server values overwrite rows with the same
            // primary key, and MissingSchemaAction.Add brings in any columns m_dt lacks.
            m_dt.Merge(dtUpdatedTaskList, false, MissingSchemaAction.Add);
        }
        #region private Methods

        //Get changed rows having at least one changed editable column
        private DataTable GetChangedItemsToApply()
        {
            // Returns null when there is no table or no added, modified or deleted rows; callers
            // treat null as nothing to apply.
            if (m_dt == null)
                return null;
            DataTable dtChanges = m_dt.GetChanges();
            if (dtChanges == null)
                return null;

            if (dtChanges.Rows.Count == 0)
                return null;

            // Works on a copy, which keeps each row's original version for the comparison below,
            // so removing rows and columns never touches m_dt.
            DataTable dtChangesTmp = dtChanges.Copy();


            string[] columns = new string[dtChangesTmp.Columns.Count];
            // al holds the indices of columns that are not read-only; only those are compared
            // between versions.
            ArrayList al = new ArrayList();

            for (int i = 0; i < dtChangesTmp.Columns.Count; i++)
            {
                columns[i] = dtChangesTmp.Columns[i].ColumnName;
                if (!dtChangesTmp.Columns[i].ReadOnly)
                    al.Add(i);
            }

            // Walks backwards so removing row i leaves the indices still to be visited unchanged.
            for (int i = dtChangesTmp.Rows.Count - 1; i >= 0; i--)
            {
                bool bChanged = false;
                //Check modified rows
                if (dtChangesTmp.Rows[i].HasVersion(DataRowVersion.Original))
                {
                    //check if row has at least one changed column
                    for (int j = 0; j < al.Count && !bChanged; j++)
                    {
                        // A row counts as changed when any writable column's original and current
                        // values differ by object.Equals; a value edited and then set back to what
                        // it was leaves the row unchanged, so it is removed.
                        if (!object.Equals(dtChangesTmp.Rows[i][(int)al[j], DataRowVersion.Original], dtChangesTmp.Rows[i][(int)al[j]]))
                            bChanged = true;
                    }
                }
                // Rows with no original version, such as newly added rows, are removed too,
                // because bChanged stays false for them.
                if (!bChanged)
                    dtChangesTmp.Rows.Remove(dtChangesTmp.Rows[i]);
            }

            // An empty result returns early with all columns; callers read its zero row count as
            // nothing to apply.
            if (dtChangesTmp.Rows.Count == 0)
                return dtChangesTmp;

           


            //remove all non-editable columns
            for (int i = 0; i < columns.Length; i++)
            {
                bool bFail = true;
                // Keeps only columns whose ReturnToServer extended property in m_dt is "1"; the
                // names were captured before any removal, so each is still valid as columns
                // disappear from the copy.
                string sType = m_dt.Columns[columns[i]].ExtendedProperties["ReturnToServer"].ToString();
                if (!string.IsNullOrEmpty(sType) && sType == "1")
                {
                    bFail = false;
                }

                if (bFail)
                    dtChangesTmp.Columns.Remove(columns[i]);
            }

            return dtChangesTmp;
        }
        #endregion

        /// <summary>
        /// Gets the assignment tasks list.
        /// </summary>
        /// <param name="ctrl">Control window that is requesting to run an asynchronous operation.</param>
        /// <param name="ViewName">the current view.</param>
        /// <param name="errMsg">out user message</param>
        /// <returns>true if succeeded</returns>
        public bool GetTaskList( Control ctrl,string ViewName, out string errMsg)
        {
            // Empties the old table first, including its key and columns, so a failed load leaves
            // no stale tasks behind.
            if (m_dt != null)
            {
                m_dt.Clear();
                m_dt.PrimaryKey = null;
                m_dt.Columns.Clear();
            }
            try
            {
                errMsg = "";
                string[][] filterInfo;
                if (!GetFilterInfo(ViewName, out errMsg, out filterInfo))
                {
                    return false;
                }

                GetTaskListSxResponse response = new GetTaskListSxResponse();

                // Create WebServiceHelper class to support GUI with busy cursor.
                WebServiceHelper wsHelper =
                    new WebServiceHelper(ctrl, SprintSxServerDAL.Timeout);

                try
                {
                    wsHelper.BeginLongOperation();

                    // Get Task List
                    var sxRequest = SXRequestParser.ParseToGetTaskListSxRequest(ViewName, filterInfo);
                    var sxTask = SprintSxServerDAL.GetTaskListAsync(sxRequest);
                    wsHelper.WaitForAsyncCall(sxTask);
                    response = sxTask.Result;
                    // The table object is replaced with the parsed task list rather than refilled.
                    m_dt = response.TableTaskListXML.AsDataTable();
                }
                catch (Exception exp)
                {
                    // Unlike the other service calls, every exception here is caught and turned
                    // into an exception status carrying its message.
                    ILogger logger = ElterixLogger.Instance.DefaultLogger;
                    logger.WriteError("AssignmentLogic::GetTaskList failed with exception." + exp);

                    if (response.SxResponseStatus == null)
                    {
                        response.SxResponseStatus = new SxResponseStatus();
                    }

                    response.SxResponseStatus.ActionStatus = SxActionStatusEnum.Exception;
                    response.SxResponseStatus.UserMessge = exp.Message;
                }
                finally
                {
                    wsHelper.EndLongOperation();
                }

                // If WS failed parse error message from response status and return false.
                if (response.ReturnValue == false)
                {
                    HandleProxyStatus(response.SxResponseStatus, ref errMsg);
                    return false;
                }

                // Accepting changes makes the loaded rows the baseline that GetChangedItemsToApply
                // compares edits against.
                m_dt.AcceptChanges();

                return true;
            }
            catch (Exception exp)
            {
                ILogger logger = ElterixLogger.Instance.DefaultLogger;
                logger.WriteError("AssignmentLogic::GetTaskList failed with exception." + exp);
                errMsg = exp.Message;
                return false;
            }
        }

        private bool GetFilterInfo(string ViewName, out string errMsg, out string[][] filterInfo)
        {
            filterInfo = null;
            errMsg = "";
            XmlNodeList xnlFilters = m_ViewsXml.SelectNodes(
                String.Format(XPathsViews.FiltersNodes, ViewName));

            // The array is sized before the email check, so on that failure filterInfo is non-null
            // but its entries are unset.
            filterInfo = new string[xnlFilters.Count][];

            string sUserEmail = m_UserDetailsXml.SelectSingleNode(
                XPathsUserDetails.UserEmail).Value;

            if (string.IsNullOrEmpty(sUserEmail))
            {
                errMsg = NO_EMAIL_MSG;
                return false;
            }

            for (int i = 0; i < xnlFilters.Count; i++)
            {
                string sAttrName = xnlFilters[i].Attributes["attrName"].Value;

                string sFilterValue =
                    (((XmlElement)xnlFilters[i]).HasAttribute("value")) ?
                    xnlFilters[i].Attributes["value"].Value : (null);

                if (sFilterValue != null)
                {
                    sFilterValue = "'" + sFilterValue.Replace("|", "','").Replace("@Me", sUserEmail) + "'";
                }

                filterInfo[i] = new string[2];
                filterInfo[i][0] = sAttrName;
                filterInfo[i][1] = sFilterValue;
            }

            return true;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Checks if there is something to save
        /// </summary>
        /// <returns>true if succeeded</returns>
        public bool GetIsChanged()
        {
            // Any exception is logged and reported as no changes.
            try
            {
                //Get changed rows having atleast one changed editable column
                DataTable dtChanges = GetChangedItemsToApply();
                if (dtChanges == null)
                {
                    return false;
                }
                if (dtChanges.Rows.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                ILogger logger = ElterixLogger.Instance.DefaultLogger;
                logger.WriteError("AssignmentLogic::GetIsChanged failed with exception." + exp);
                return false;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Lists the views the user may see, with display names and enabled flags, and picks the
        /// initial view index. A view is visible or enabled when its setting allows everyone, names
        /// the user's DC role, or names any of the user's SP groups.
        /// </summary>
        internal void GetUserViews(out DataTable UserViews, out int InitViewIndex)
        {
            UserViews = null;
            // These stay as the result only if an exception is thrown; with no visible view the
            // index remains -1 and the table is empty.
            InitViewIndex = -1;

            string UserDCRole = m_UserDetailsXml.SelectSingleNode(XPathsUserDetails.DCRole).Value;
            // Each selected node must be an attribute, since InternalIsView iterates the list as
            // XmlAttribute.
            XmlNodeList UserSPGroups = m_UserDetailsXml.SelectNodes(XPathsUserDetails.SPGroups);

            UserViews = new DataTable("TblViews");
            DataColumn Col1, Col2, Col3;

            //Create table
            Col1 = new DataColumn("ViewName", typeof(string));
            UserViews.Columns.Add(Col1);
            Col2 = new DataColumn("DisplayName", typeof(string));
            UserViews.Columns.Add(Col2);
            Col3 = new DataColumn("Enabled", typeof(bool));
            UserViews.Columns.Add(Col3);

            UserViews.PrimaryKey = new DataColumn[] { Col1 };


            XmlNodeList xnlViews = m_ViewsXml.SelectNodes(
                XPathsViews.ViewsNodes);

            int MinPriority = Int32.MaxValue;

            foreach (XmlElement xelView in xnlViews)
            {
                if (IsViewVisible(xelView, UserDCRole, UserSPGroups))
                {
                    string sViewName = xelView.Attributes[XPathsViews.AttributeViewName].Value;
                    string sViewDisplayName = xelView.Attributes[XPathsViews.AttributeViewDisplayName].Value;

                    //returns true if the view object is enabled and false for disabled object
                    bool IsEnabled = IsViewEnabled(xelView, UserDCRole, UserSPGroups);

                    UserViews.Rows.Add(new object[3] { sViewName, sViewDisplayName, IsEnabled });

                    // Priority must parse as an integer; a parse failure propagates to the caller
                    // because this method has no catch.
                    int Priority = Int32.Parse(xelView.Attributes[XPathsViews.AttributeViewPriority].Value);

                    // The first visible view is the starting pick; after that enabled views win
                    // over disabled ones, and within the same state the lower priority number
                    // wins. E.g. A (disabled, 1), B (enabled, 5), C (enabled, 3): A is picked
                    // first, then B because it is enabled, then C because 3 < 5, giving index 2.
                    if ((InitViewIndex < 0) ||
                        (
                            (IsEnabled) &&
                            ((!(bool)(UserViews.Rows[InitViewIndex]["Enabled"]) || ((bool)(UserViews.Rows[InitViewIndex]["Enabled"]) && Priority < MinPriority)))
                        ) ||
                        (
                            (!IsEnabled) &&
                            ((!(bool)(UserViews.Rows[InitViewIndex]["Enabled"]) && Priority < MinPriority)))
                        )
                    {
                        InitViewIndex = UserViews.Rows.Count - 1;
                        MinPriority = Priority;
                    }
                }
            }
        }


        #region ViewElement Settings

        private bool IsViewEnabled(XmlElement ViewElement, string UserDCRole, XmlNodeList UserSPGroups)
        {
            XmlNode SettingNode = ViewElement.SelectSingleNode(XPathsViews.EnabledTo);
            return InternalIsView(SettingNode, UserDCRole, UserSPGroups);
        }

        private bool IsViewVisible(XmlElement ViewElement, string UserDCRole, XmlNodeList UserSPGroups)
        {
            XmlNode SettingNode = ViewElement.SelectSingleNode(XPathsViews.VisibleTo);
            return InternalIsView(SettingNode, UserDCRole, UserSPGroups);
        }

        /// <summary>
        /// Membership tests wrap both the pipe-separated list and the candidate in '|' so only
        /// whole entries match: with roles "PM|QA" the text "|PM|QA|" contains "|QA|" but not
        /// "|Q|".
        /// </summary>
        private bool InternalIsView(XmlNode SettingNode, string UserDCRole, XmlNodeList UserSPGroups)
        {
            //all have permission
            if (SettingNode.Attributes[XPathsViews.AttributeToAll].Value == "1")
            {
                return true;
            }

            //check by user DC role
            if (("|" + SettingNode.Attributes[XPathsViews.AttributeDCRoles].Value + "|").IndexOf("|" + UserDCRole + "|") > -1)
            {
                return true;
            }

            string sSPGroups = "|" + SettingNode.Attributes[XPathsViews.AttributeSPGroups].Value + "|";

            //check by user SP Group 
            foreach (XmlAttribute SPGroup in UserSPGroups)
            {
                if (sSPGroups.IndexOf("|" + SPGroup.Value + "|") > -1)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #endregion

        /// <summary>
        /// Adds the status's user message to ErrMsg, on a new line when ErrMsg already has text;
        /// e.g. "" and "Timeout" give "Timeout", while "A" and an empty message give "A" followed
        /// by a newline. ErrMsg must not be null.
        /// </summary>
        public static void HandleProxyStatus(SxResponseStatus status, ref string ErrMsg)
        {
            //append user message string
            string sUserMsg = "";
            if (!string.IsNullOrEmpty(status.UserMessge))
            {
                sUserMsg = status.UserMessge;
            }

            if (ErrMsg.Length == 0)
            {
                ErrMsg = sUserMsg;
            }
            else
            {
                ErrMsg += "\n" + sUserMsg;
            }
        }

        /// <summary>
        /// Checks a trimmed cell value against the OWNER entry of the not-supported table: with no
        /// OWNER entry, or a value that is not listed, it returns true, and a listed value returns
        /// its stored flag, which GetNotSupportedForAssignmentNode always sets to false. Matching
        /// is case-sensitive.
        /// </summary>
        public bool CellSupportedForAssignment(string value)
        {
            // Remove Spaces at the begin and the end of string.
            string sEditValue = value.Trim();

            // All the lines that not in NotSupportedForAssignment should to presents.
            Dictionary<string, bool> dInner = null;
            if (m_dNotSpprtForAsgnmt.ContainsKey("OWNER"))
                dInner = m_dNotSpprtForAsgnmt["OWNER"];
            else
                return true;

                return (!dInner.ContainsKey(sEditValue)) ? true : dInner[sEditValue];
        }

        /// <summary>
        /// Rebuilds the table on each call, with one inner dictionary per distinct name attribute
        /// holding the '|'-separated entries of its value, each mapped to false. Only the first
        /// node for a given name is used, and later nodes with that name are ignored.
        /// </summary>
        public void GetNotSupportedForAssignmentNode(string view)
        {
            // Create dictionary.
            m_dNotSpprtForAsgnmt = new Dictionary<string, Dictionary<string, bool>>();

            // Find all NotSupportedForAssignment nodes.
            XmlNodeList xnlViewsNonVas = m_ViewsXml.SelectNodes(
                String.Format(XPathsViews.NotSupportedForAssignment, view)); // NotSupportedForAssignment

            // Initialize inner dictionary and dictionary by all settings for each columns.
            for (int i = 0; i < xnlViewsNonVas.Count; i++)
            {
                // Check if dictionary already contain name key.
                if (!m_dNotSpprtForAsgnmt.ContainsKey(xnlViewsNonVas[i].Attributes["name"].Value))
                {
                    // Create new dictionarya
                    Dictionary<string, bool> dInnerDict = new Dictionary<string, bool>();

                    // Split setting and add to inner dictionary.
                    string[] asNotSupport = xnlViewsNonVas[i].Attributes["value"].Value.ToString().Split('|');
                    foreach (string sNotSupport in asNotSupport)
                    {
                        // Repeated entries are added once, e.g. "A|B|A" gives entries A and B,
                        // both false.
                        if (!dInnerDict.ContainsKey(sNotSupport))
                        {
                            // Add the not supported strings to the inner dictionary by name.
                            // Name is the dictionary key
                            // Value is not/supported for search (boolean)
                            dInnerDict.Add(sNotSupport, false);
                        }
                    }

                    // Add inner dictionary to the new dictionary by settings.
                    m_dNotSpprtForAsgnmt.Add(xnlViewsNonVas[i].Attributes["name"].Value.ToString(), dInnerDict);
                }
            }
        }
    }
}
