/*
 * Wraps one DxAPI design project behind the shared RenveRix.common.Project interface that the
 * desktop code works with. The constructor resolves a DxAPI.Project once, by id or else from the
 * running application, and most members then act on that stored _project: attribute reads and
 * writes, saving, opening and closing, read-only handling and report generation. Reports go
 * through DxHelper, which prepares XML in a temp folder before DxAPI runs it. Config-set listings
 * come from UploadServices and are written either as an HTML page or into a copy of a Word
 * template. Drawings are walked recursively into a parent-linked list, which is then used to name
 * exported JPEG images.
 */
using ZenneLia.desktop.utils;
using DxAPI;
using RenveRix.common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using JalreTix;
using RenveRix.common.xml;
using System.Xml.XPath;
using System.Diagnostics.CodeAnalysis;
using Consts = RenveRix.common.Consts;


namespace ZenneLia.desktop
{
#pragma warning disable CA1416
    [ExcludeFromCodeCoverageAttribute]
    public class DxProject : RenveRix.common.Project
    {
        private struct RunReportInput
        {
            internal string XmlReport;
            internal string Folder;
        }
        private struct RunReportResult
        {
            internal string OutputReportPath;
            internal string ErrorMessage;
            internal bool Result;
        }
        /// <summary>
        /// Stored by the constructor; no member here reads it.
        /// </summary>
        private Context _context;

        /// <summary>
        /// Holds the caller's id until a project is found, then the found project's own id;
        /// SaveProject can replace it again when it switches to the active project.
        /// </summary>
        private int _projectId = 0;
        /// <summary>
        /// Stays null when neither the id lookup nor the active project gives a project; most
        /// members then return a default such as false, "" or null.
        /// </summary>
        private DxAPI.Project _project = null;
        
        public DxProject(int projectId, Context context)
        {
            _projectId = projectId;
            _context = context;

            // The id is tried first. When it gives nothing, the application's active project is
            // used instead, so a stale or zero id still binds to whatever is open.
            DxAPI.Project project = DxAPI.Project.GetProject(_projectId);

            if (project == null)
            {
                project = DxAPI.Application.ActiveApplication.ActiveProject;
            }

            if (project != null)
            {
                _project = project;
                // The id is taken back from the resolved project, so ProjectId matches the bound
                // project even after the fallback. If nothing resolved, the caller's id is kept
                // unchanged.
                _projectId = project.GetProjectID();
            }
        }

        public override string ProjectId
        {
            get
            {
                return _projectId.ToString();
            }
        }

        public override FileInfo ProjectFile
        {
            get
            {
                // Returns null both when no project is bound and when the project has no source
                // path, for example one that has never been saved.
                if (_project != null && !string.IsNullOrEmpty(_project.SourceFilePath))
                {
                    return new FileInfo(_project.SourceFilePath);
                }
                else
                {
                    return null;
                }
            }
        }

        public override string ProjectName
        {
            get
            {
                if (_project != null)
                {
                    return _project.Name;
                }
                else
                {
                    return "";
                }
            }
        }


        public override Consts.SaveProjectResult SaveProject()
        {
            // Remembers the caller's read-only state so the finally block can put it back whether
            // the save succeeds, is cancelled or throws.
            bool isProjectReadOnly = false;

            try
            {
                if (_project != null)
                {
                    isProjectReadOnly = _project.ReadOnly;
                    // The flag is cleared for the length of the save because the project is
                    // written back to its file.
                    _project.ReadOnly = false;

                    // A project with no name is replaced by the active project before saving, and
                    // _projectId follows it.
                    if (_project.Name == null)
                    {
                        _project = DxAPI.Application.ActiveApplication.ActiveProject;
                        _projectId = _project.GetProjectID();
                    }

                    // Boxed as ValueType so DxAPI can write through the ref parameter. The result
                    // is read by its text: "true" means the user cancelled the save.
                    ValueType saveData = false;
                    // A false return from the save call is reported as ERROR; a true return is OK
                    // unless the flag above reports a cancel.
                    if (DxAPI.Application.ActiveApplication.SaveProjectExtBi(_project, ref saveData))
                    {
                        if (saveData.ToString().ToLower().Equals("true"))
                        {
                            ElterixLogger.Instance.DefaultLogger.WriteInfo("Save was cancelled");
                            return Consts.SaveProjectResult.CANCEL;
                        }

                        // Checked again after the save, since the save can leave the project
                        // without a name; the active project is then rebound the same way as
                        // before.
                        if (_project.Name == null)
                        {
                            _project = DxAPI.Application.ActiveApplication.ActiveProject;
                            _projectId = _project.GetProjectID();
                        }

                        return Consts.SaveProjectResult.OK;
                    }

                    return Consts.SaveProjectResult.ERROR;
                }
                else
                {
                    return Consts.SaveProjectResult.ERROR;
                }

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                // The error is logged and rethrown, so callers still see it, and the finally block
                // still restores the read-only flag.
                throw;
            }
            finally
            {
                if (_project != null )
                {

                    // Written back only when the value differs. If _project was swapped above, the
                    // old project's flag is applied to the new one.
                    if (isProjectReadOnly != _project.ReadOnly)
                        _project.ReadOnly = isProjectReadOnly;
                }
            }
        }

        public override bool SetAttributeValue(string groupName, string attributeName, string value)
        {
            if (_project != null)
            {
                // Returns the result of the DxAPI write, or false when no project is bound.
                return _project.SetAttributeValue(groupName, attributeName, value);
            }
            return false;
        }

        public override string GetAttributeValue(string groupName, string attributeName)
        {
            if (_project != null)
                return _project.GetAttributeValue(attributeName);
            else
                return "";
        }

        public override void RemoveAttribute(string groupName, string attributeName)
        {
            if (_project != null)
                _project.RemoveAttribute(attributeName);
        }

        public override List<string> GetGroupAttributes(string groupName)
        {
            if (_project != null)
            {
                // DxAPI fills this map of group name to attribute names. A failed read and an
                // unknown group both return null, so callers cannot tell them apart.
                Dictionary<string, List<string>> groupsPerAttributes = new Dictionary<string, List<string>>();
                if (!_project.GetAttributes(groupsPerAttributes, true))
                    return null;

                if (groupsPerAttributes.ContainsKey(groupName))
                    return groupsPerAttributes[groupName];

                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Checks the template before calling DxAPI. A missing file sets rc to ErrorFileNotFound;
        /// on success outputReportPath is filled by GetXmlBasedTemplate.
        /// </summary>
        public override bool GenerateXmlReport(string reportTemplatePath, ref string outputReportPath, ref string errMsg, ref Consts.ReturnCode rc)
        {
            if (_project == null)
                return false;

            if (!File.Exists(reportTemplatePath))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"Failed to generate report. File {reportTemplatePath} not exist");
                rc = Consts.ReturnCode.ErrorFileNotFound;
                return false;
            }

            return DxAPI.Application.GetXmlBasedTemplate(reportTemplatePath, ref outputReportPath);
        }

        public override bool GenerateReport(string reportTemplatePath, Consts.Report.Suffix fileReportSuffix, ref string outputReportPath, ref string errMsg, ref Consts.ReturnCode rc)
        {
            if (_project == null)
                return false;

            if (!File.Exists(reportTemplatePath))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"Failed to generate report. File {reportTemplatePath} not exist");
                rc = Consts.ReturnCode.ErrorFileNotFound;
                return false;
            }

            // Every report run shares this temp folder, which is emptied below before the XML is
            // prepared.
            string drawingTempPath = DxHelper.Instance.DesignXpertTempPath;

            Consts.Report.Type reportType = default(Consts.Report.Type);
            // The report type is read from the template and passed on to the XML preparation step;
            // when it cannot be read, rc becomes ErrorGenerateReport.
            if (!Helper.Instance.GetReportType(reportTemplatePath, out reportType))
            {
                rc = Consts.ReturnCode.ErrorGenerateReport;
                return false;
            }

            // Emptied first so leftover files from an earlier run are not picked up by this
            // report.
            Helper.Instance.EmptyTempFolder(drawingTempPath);

            // Builds the XML input that RunReport reads; its path is passed on as the report to
            // run.
            string outputReport = DxHelper.Instance.PrepareXmlToReport(reportTemplatePath, reportType, fileReportSuffix, false, true, false, false);
            DateTime now = DateTime.Now;
            ElterixLogger.Instance.DefaultLogger.WriteDebug("Start DxAPI.Application.RunReport");
            bool result;
            var runReportErrorMessage = "";
            // On success DxAPI fills outputReportPath. On failure the error text is turned into
            // errMsg and rc by ParseRunReportErrorMessage.
            result = DxAPI.Application.RunReport(outputReport, DxHelper.Instance.DesignXpertTempPath, ref outputReportPath, 1, ref runReportErrorMessage);
            if (!result)
            {
                ParseRunReportErrorMessage(reportTemplatePath, runReportErrorMessage, ref errMsg, ref rc);
                return false;
            }
            DateTime end = DateTime.Now;
            TimeSpan duration = end - now;
            ElterixLogger.Instance.DefaultLogger.WriteDebug("End DxAPI.Application.RunReport. Execution Time:" + duration.Seconds + " seconds.");
            return result;
        }

        /// <summary>
        /// Maps known DxAPI error texts to a message and return code. Text that matches neither
        /// pattern, or empty text, leaves errMsg and rc as the caller passed them.
        /// </summary>
        private void ParseRunReportErrorMessage(string reportName, string runReportErrorMessage, ref string errMsg, ref Consts.ReturnCode rc)
        {
            if (!string.IsNullOrEmpty(runReportErrorMessage))
            {
                //report template does not support multi currency
                if (runReportErrorMessage.Contains("The report for the selected scope does not support currency conversion"))
                {
                    // Only the file name is shown. For example, a template path ending in
                    // "\Reports\Cost.xml" gives "Multi currency is not supported for report
                    // template 'Cost.xml'".
                    var file = reportName.Split('\\');
                    var errformat = "Multi currency is not supported for report template '{0}'";
                    errMsg = String.Format(errformat, file[file.Length - 1]);
                    rc = Consts.ReturnCode.ErrorMulticurrencyNotSupported;
                }
                else if (runReportErrorMessage.Contains("The report is empty."))
                {
                    var file = reportName.Split('\\');
                    var errformat = "Cannot generate a BOM report using report template '{0}'.";
                    errMsg = String.Format(errformat, file[file.Length - 1]);
                    rc = Consts.ReturnCode.ErrorGenerateBOM;
                }
            }
        }

        public override string GetCalculatedAttribute(string groupName, string attributeName, bool recalculate)
        {
            if (_project == null)
                return "";

            // Reads the predefined value by attribute name only. The boolean argument goes to
            // DxAPI unchanged, and the recalculate parameter is not passed on.
            string value = _project.GetPredefinedAttributeValue(attributeName, true);
            return value;
        }

        public override List<string> GetCalculatedAttributes()
        {
            if (_project == null)
                return null;

            // DxAPI fills this with the default attributes per group. A failed read returns null
            // rather than an empty list.
            Dictionary<string, List<string>> predefinedAttributes = new Dictionary<string, List<string>>();
            List<string> calculatedAttributes = new List<string>();
            if (!_project.GetDefaultAttributes(predefinedAttributes))
                return null;

            // Merges all groups into one list without duplicates, in first-seen order. For
            // example, groups {A: [x, y], B: [y, z]} give [x, y, z].
            foreach (string group in predefinedAttributes.Keys)
            {
                List<string> attributes = predefinedAttributes[group];
                foreach (string attribute in attributes)
                {
                    if (!calculatedAttributes.Contains(attribute))
                        calculatedAttributes.Add(attribute);
                }
            }

            return calculatedAttributes;
        }

        public override List<string> GetProjectAttributes()
        {
            if (_project == null)
                return null;

            // Uses the same group map as GetGroupAttributes but flattens it. An attribute that
            // appears in several groups is listed once.
            Dictionary<string, List<string>> groupsPerAttributes = new Dictionary<string, List<string>>();
            if (!_project.GetAttributes(groupsPerAttributes, true))
                return null;

            List<string> projectAttributes = new List<string>();

            foreach (string group in groupsPerAttributes.Keys)
            {
                List<string> attributes = groupsPerAttributes[group];
                foreach (string attribute in attributes)
                {
                    if (!projectAttributes.Contains(attribute))
                        projectAttributes.Add(attribute);
                }
            }
            return projectAttributes;
        }

        public override Dictionary<string, List<string>> GetGroupsPerAttributes()
        {
            if (_project == null)
                return null;

            Dictionary<string, List<string>> groupsPerAttributes = new Dictionary<string, List<string>>();
            if (!_project.GetAttributes(groupsPerAttributes, true))
                return null;

            return groupsPerAttributes;
        }

        /// <summary>
        /// Writes a standalone HTML page listing the project's config sets to the temp folder and
        /// returns its path. On any exception the partly written file is deleted and false is
        /// returned.
        /// </summary>
        public override bool GenerateCiscoConfigSetsFileAsHtml(out string outputPath)
        {
            outputPath = "";
            if (_project == null)
                return false;

            outputPath = "";
            StreamWriter sw = null;
            try
            {
                string tempDir = DxHelper.Instance.DesignXpertTempPath;
                // The temp folder may not exist yet, so it is created before the path is built.
                if (!Directory.Exists(tempDir))
                {
                    Directory.CreateDirectory(tempDir);
                }

                // The file name is the project name plus a fixed suffix, so an earlier file for
                // the same project is deleted first and then replaced.
                outputPath = $"{tempDir}\\{ProjectName}.{Consts.Files.CiscoConfigSetsHtml}";

                if (File.Exists(outputPath))
                    Helper.Instance.DeleteFile(outputPath, true);

                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.01 Transitional//EN' 'http://www.w3.org/TR/html4/loose.dtd'>");
                sb.AppendLine("<html><head><title>DesignXpert project details</title><link  href='https://na7.salesforce.com/sCSS/20.0/sprites/1286072048000/Theme2/default/sf/elements.css' media='handheld,print,projection,screen,tty,tv' rel='stylesheet' type='text/css' /><link  href='https://na7.salesforce.com/sCSS/20.0/sprites/1286072048000/Theme2/default/sf/common.css' media='handheld,print,projection,screen,tty,tv' rel='stylesheet' type='text/css' /><link  href='https://na7.salesforce.com/sCSS/20.0/sprites/1286072049000/Theme2/sf/dStandard.css' media='handheld,print,projection,screen,tty,tv' rel='stylesheet' type='text/css' /><link  href='https://na7.salesforce.com/sCSS/20.0/sprites/1286072049000/Theme2/ORG_ID/USER_ID/sf/dCustom0.css' media='handheld,print,projection,screen,tty,tv' rel='stylesheet' type='text/css' />");
                sb.AppendLine("<script type='text/javascript' src='https://na7.salesforce.com/static/060710/js/functions.js'></script>");
                sb.AppendLine("<script type='text/javascript'>");
                sb.AppendLine("function navigateToOrderingTool(){window.open('https://apps.cisco.com/qtc/order/IPCEntranceServlet?ipc_store=CISCO_NETWORKING_PRODUCTS_NEW_OT');}");
                sb.AppendLine("</script>");
                sb.AppendLine("</head>");
                sb.AppendLine("<body class='productTab  overviewPage sfdcBody'>");
                sb.AppendLine("<div class='bodyDiv'>");
                sb.AppendLine("<table class='outer' width='100%' id='bodyTable' border='0' cellspacing='0' cellpadding='0'>");
                sb.AppendLine("<tr>");
                sb.AppendLine("<td id='bodyCell'>");
                sb.AppendLine("<div class='bPageTitle'><div class='ptBody secondaryPalette'><div class='content'>");
                sb.AppendLine($"<h2 class='pageType'>DesignXpert project '{ProjectName}'</h2>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div></div>");

                sb.AppendLine("<!-- Begin RelatedListElement -->");
                sb.AppendLine("<div class='bRelatedList'>");
                sb.AppendLine("<!-- Begin ListElement -->");
                sb.AppendLine("<!-- WrappingClass -->");
                sb.AppendLine("<div class='hotListElement'>");
                sb.AppendLine("<div class='bPageBlock secondaryPalette'>");
                sb.AppendLine("<div class='pbHeader'>");
                sb.AppendLine("<form  action='/01t/o' id='hotlist' method='GET' name='hotlist' onsubmit='if (window.ffInAlert) { return false; }' >");
                sb.AppendLine("<table  border='0' cellpadding='0' cellspacing='0'><tr><td class='pbTitle'><img src='/s.gif' alt='' width='1' height='1' class='minWidth' title='' />");
                sb.AppendLine("<h3>Cisco ConfigSets</h3></td>");
                sb.AppendLine("<td class='pbButton'><input value=' Cisco Ordering Tool '  class='btn' name='new' onClick='navigateToOrderingTool();' title='Cisco Ordering Tool' type='button' /></td>");
                sb.AppendLine("</tr>");
                sb.AppendLine("</table></form></div><div class='pbBody'>");
                sb.AppendLine("<table class='list' border='0' cellspacing='0' cellpadding='0'><tr class='headerRow'><th scope='col' class=''>ConfigSet</th><th scope='col' class=''>Access Key</th><th scope='col' class=''>Name</th>");
                sb.AppendLine("</tr>");

                int count = 0;
                bool isfirst = true;

                // UploadServices fills two tables keyed by config-set name: one maps to the access
                // key, the other to the display name. Each listed set is expected to have an entry
                // in both tables.
                Hashtable configSets = new Hashtable();
                Hashtable prettyNamesForConfigSets = new Hashtable();
                UploadServices.GetProjectConfigSets(ref configSets, ref prettyNamesForConfigSets);
                IDictionaryEnumerator enumerator = configSets.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    // Get the keys and the values
                    string configSetName = enumerator.Key.ToString();
                    string prettyName;
                    string accessKey = enumerator.Value.ToString();

                    // If the second table has no entry for a set, the lookup returns null and
                    // ToString throws. The outer catch then returns false and no file is kept.
                    prettyName = prettyNamesForConfigSets[configSetName].ToString();
                    // The display name is the project name with the set's own name added when it
                    // has one, for example "Plant - Rack1"; otherwise the project name alone.
                    if (!string.IsNullOrEmpty(prettyName))
                        prettyName = ProjectName + " - " + prettyName;
                    else
                        prettyName = ProjectName;


                    try
                    {
                        string line = $" onblur='if (window.hiOff){{hiOff(this);}}' onfocus='if (window.hiOn){{hiOn(this);}}' onmouseout='if (window.hiOff){{hiOff(this);}}' onmouseover='if (window.hiOn){{hiOn(this);}}'><th scope='row' class=' dataCell  '>{configSetName}</th><td class=' dataCell  '>{accessKey}</td><td class=' dataCell  '>{prettyName}</td></tr>";
                        // Row classes depend on position, not on the key, so Hashtable order does
                        // not matter. With three sets: count 0 gives "even first", count 1 gives
                        // "even", and count 2, the last, gives "odd last".
                        if (isfirst)
                        {
                            sb.AppendLine("<tr class=' dataRow even first' " + line);
                            isfirst = false;
                        }
                        else if (count == configSets.Count - 1)
                        {
                            sb.AppendLine("<tr class=' dataRow odd last' " + line);
                        }
                        else if (count % 2 == 0)
                        {
                            sb.AppendLine("<tr class=' dataRow odd' " + line);
                        }
                        else
                        {
                            sb.AppendLine("<tr class=' dataRow even' " + line);
                        }

                    }
                    finally
                    {
                        // Incremented in finally, so the position count stays correct even if
                        // building a row throws.
                        count++;
                    }
                }

                sb.AppendLine("</div><div class='bg'></div></div></div></div><div class='listElementBottomNav'></div>");
                sb.AppendLine("<!-- End ListElement -->");
                sb.AppendLine("</div>");
                sb.AppendLine("</td>");
                sb.AppendLine("</tr>");
                sb.AppendLine("</table>");
                sb.AppendLine("</div>");
                sb.AppendLine("</body>");
                sb.AppendLine("</html>");


                // The whole page is built in memory first and written in one go, so a failure
                // during building leaves no file behind.
                sw = File.CreateText(outputPath);
                sw.Write(sb.ToString());
                sw.Close();

                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);

                // Closes the writer if the failure happened after the file was opened, so the
                // delete below can remove the file.
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                }

                if (File.Exists(outputPath))
                {
                    Helper.Instance.DeleteFile(outputPath, true);
                }

                return false;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Fills a new document made from the given Word template: the ProjectName bookmark gets
        /// the project name, and the template's first table gets one row per config set. The
        /// document is saved to the temp folder, and Word is always closed in finally.
        /// </summary>
        public override bool GenerateCiscoConfigSetsFileAsMSWord(string wordTemplatePath, out string filePath)
        {
            filePath = "";
            bool status = true;
            string tempDir = DxHelper.Instance.DesignXpertTempPath;

            //create the Word application instance
            Microsoft.Office.Interop.Word._Application msWordApp = null;

            //create new word document instance
            Microsoft.Office.Interop.Word._Document msWordDoc = null;

            try
            {
                msWordApp = new Microsoft.Office.Interop.Word.Application();
                object templatePath = wordTemplatePath;
                object missing = Type.Missing;
                // Documents.Add with a template path opens a new, unsaved document based on that
                // template, so the template file itself is left unchanged.
                msWordDoc = msWordApp.Documents.Add(templatePath, missing, missing, missing);
                string projectName = _project.Name;

                // Only the first bookmark named "ProjectName" is filled; the loop stops there.
                foreach (Bookmark bookmark in msWordDoc.Bookmarks)
                {
                    string bookmarkName = bookmark.Name;
                    if (bookmarkName == "ProjectName")
                    {
                        bookmark.Range.Text = projectName;
                        break;
                    }
                }

                //get the first table
                IEnumerator docTable = msWordDoc.Tables.GetEnumerator();
                // The template must contain at least one table. Each row added below needs at
                // least three cells, filled in order with name, access key and display name.
                docTable.MoveNext();
                Microsoft.Office.Interop.Word.Table configSetTable = docTable.Current as Microsoft.Office.Interop.Word.Table;

                Hashtable configSets = new Hashtable();
                Hashtable prettyNamesForConfigSets = new Hashtable();
                UploadServices.GetProjectConfigSets(ref configSets, ref prettyNamesForConfigSets);
                IDictionaryEnumerator enumerator = configSets.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    string configSetName = enumerator.Key.ToString();
                    string accessKey = enumerator.Value.ToString();
                    // Same display-name rule as the HTML output: "project - name", or just the
                    // project name when the set has no name.
                    string prettyName = prettyNamesForConfigSets[configSetName].ToString();
                    if (!string.IsNullOrEmpty(prettyName))
                        prettyName = projectName + " - " + prettyName;
                    else
                        prettyName = projectName;

                    //create new row
                    Row row = configSetTable.Rows.Add();

                    //get the first cell in the newly added row and populate
                    IEnumerator rowCells = row.Cells.GetEnumerator();
                    rowCells.MoveNext();
                    Cell cell = rowCells.Current as Cell;
                    cell.Range.Text = configSetName;

                    //move on to next cell in the row. insert info
                    rowCells.MoveNext();
                    cell = rowCells.Current as Cell;
                    cell.Range.Text = accessKey;

                    //move on to third cell in the row. insert info
                    rowCells.MoveNext();
                    cell = rowCells.Current as Cell;
                    cell.Range.Text = prettyName;
                }

                string newFileName = null;
                // Follows the HTML naming scheme, project name plus a fixed suffix, but in the
                // temp folder without creating it first.
                newFileName = tempDir + "\\" + _project.Name + "." + Consts.Files.CiscoConfigSetsWord;

                object fileName = newFileName;
                msWordDoc.SaveAs(ref fileName);

                // filePath is set only after SaveAs succeeds, so an earlier failure leaves it as
                // "" and the cleanup in the catch block finds no file to delete.
                filePath = newFileName.ToString();
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);

                if (File.Exists(filePath))
                {
                    Helper.Instance.DeleteFile(filePath, true);
                }
                status = false;
            }
            finally
            {
                //close the Word application and document

                if (msWordDoc!= null)
                {
                    ((Microsoft.Office.Interop.Word._Document)msWordDoc).Close();
                }

                // Quits the Word instance this method started, whether the save succeeded or not,
                // so no Word process is left running.
                if (msWordApp != null)
                {
                    ((Microsoft.Office.Interop.Word._Application)msWordApp).Quit();
                }

            }

            return status;

        }

        /// <summary>
        /// Builds a method descriptor from the validation settings and runs the named advisor with
        /// it on the application's active project, not on the stored _project. The advisor fills
        /// errMsg on failure.
        /// </summary>
        public override bool ValidateProject(RenveRix.common.xml.Validate validateInfo, ref string errMsg)
        {
            ElterixAPI.ClrMethodInfo customAdvisorMethod = new ElterixAPI.ClrMethodInfo();
            customAdvisorMethod.ClassName = validateInfo.ClassName;
            customAdvisorMethod.MethodName = validateInfo.MethodName;
            customAdvisorMethod.ModulePath = validateInfo.ModulePath;
            if (!DxAPI.Application.ActiveApplication.ActiveProject.InvokeAdvisorWithMethodTransient(validateInfo.AdvisorName, customAdvisorMethod, ref errMsg))
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Project validation Failed!");
                return false;
            }
            ElterixLogger.Instance.DefaultLogger.WriteInfo("Project validation success!");
            return true;
        }

        public override bool IsProjectContainsCiscoConfigSet()
        {
            Hashtable configSets = new Hashtable();
            Hashtable prettyNamesForConfigSets = new Hashtable();
            UploadServices.GetProjectConfigSets(ref configSets, ref prettyNamesForConfigSets);
            // True only when both tables have entries. If either is empty, the project is treated
            // as having no config sets.
            if (configSets.Count > 0 && prettyNamesForConfigSets.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Expects a project to be bound, since _project is used directly.
        /// </summary>
        public override bool InvalidateProjectLabels()
        {
            return _project.InvalidateProjectLabels();
        }

        public override bool OpenProject(string path)
        {
            return DxAPI.Application.OpenProject(path, false);
        }

        public override bool CloseCurrentProject()
        {
            // The read-only flag is cleared before the application closes the project.
            _project.ReadOnly = false;
            DxAPI.Application.CloseCurrentProject(true);
            return true;
        }

        public override bool Readonly
        {
            get
            {
                return _project.ReadOnly;
            }
            set
            {
                _project.ReadOnly = value;
                // Unlocking the project also clears the file-system attributes of its source file,
                // so the file on disk becomes writable too. Setting the flag to true leaves the
                // file attributes unchanged.
                if (value == false)
                    System.IO.File.SetAttributes(_project.SourceFilePath, FileAttributes.Normal);
            }
        }

        public override void WriteMessageToOutputWindow(string msg)
        {
            DxAPI.Application.SendOutputData(msg, OutputDestination.OutputWindow);
        }

        /// <summary>
        /// Exports one JPEG per sub-drawing and always returns true. The result of each export is
        /// not checked.
        /// </summary>
        public override bool GenerateDesignHtmlReport(string outputDirectory)
        {
            ElterixAPI.Collection drawings = _project.GetSubDrawings(true);
            foreach (DxAPI.Drawing drawing in drawings)
            {
                GenerateDrawingImage(outputDirectory, drawing);
            }

            return true;
        }

        /// <summary>
        /// Writes the image under a random file name first and renames it only if DxAPI reports
        /// success, so a failed export never takes the final name.
        /// </summary>
        private bool GenerateDrawingImage(string outputDirectory, DxAPI.Drawing drawing)
        {
            // The final name is the drawing's dotted path from the top-level drawing down, plus
            // ".jpeg".
            string drawingImageName = GetDrawingFullName(drawing.DrawingID) + ".jpeg";

            string tempFile = Guid.NewGuid().ToString();

            // Adds a separator only when outputDirectory does not already end in one, so "C:\out"
            // and "C:\out\" give the same path.
            string tempOutputFile = outputDirectory + (!outputDirectory.EndsWith("\\") ? "\\" : "") + tempFile;

            bool result = drawing.CreateDrawingJPEG(tempOutputFile, drawingImageName);
            if (result)
            {
                RenveRix.common.Helper.Instance.RenameFileName(tempOutputFile, drawingImageName);
            }

            return result;
        }

        private string GetDrawingFullName(int drawingId)
        {
            // Rebuilds the whole drawing tree on each call. The drawing id must be in that tree,
            // or item is null and the name lookup fails.
            List<DrawingItem> drawingItems = GetDrawings();

            DrawingItem item = drawingItems.Find(x => x.Id == drawingId);
            var orderedFileNames = new List<string>();

            orderedFileNames.Add(item.Name);

            // Follows Parent links up to the top-level drawing, collecting names from leaf to
            // root.
            while (item.Parent != null)
            {
                item = item.Parent;
                orderedFileNames.Add(item.Name);
            }

            // Reversed into root-to-leaf order and joined with dots. For example, "Site"
            // containing "Rack" containing "Panel" gives "Site.Rack.Panel".
            orderedFileNames.Reverse();

            var sb = new StringBuilder();

            foreach (var fileName in orderedFileNames)
            {
                sb.Append(fileName);
                sb.Append(".");
            }

            // Removes the single trailing dot added after the last name.
            if (sb.ToString().EndsWith("."))
            {
                sb = sb.Remove(sb.Length - 1, 1);
            }

            string drawingFullName = sb.ToString();

            return drawingFullName;
        }

        /// <summary>
        /// Returns a flat list of the whole drawing tree, each parent followed directly by its
        /// descendants, depth first. Top-level items have a null Parent.
        /// </summary>
        public override List<DrawingItem> GetDrawings()
        {
            ElterixAPI.Collection drawings = _project.GetSubDrawings(false);

            List<DrawingItem> drawingsList = new List<DrawingItem>();
            foreach (DxAPI.Drawing drawing in drawings)
            {
                DrawingItem item = new DrawingItem() { Name =drawing.GetName(), Parent = null, Id =drawing.DrawingID};
                drawingsList.Add(item);
                SearchAllDrawings(item,drawing, ref drawingsList);
            }

            return drawingsList;
        }

        /// <summary>
        /// Adds every child of the drawing, and recursively every child of those, with Parent
        /// pointing to the item it was found under.
        /// </summary>
        private void SearchAllDrawings(DrawingItem parent, DxAPI.Drawing drawing, ref List<DrawingItem> drawings)
        {
            ElterixAPI.Collection drawingsCollection = drawing.GetSubDrawings(false);
            
            foreach (DxAPI.Drawing childDrawing in drawingsCollection)
            {
                DrawingItem item = new DrawingItem() { Name = childDrawing.GetName(), Parent = parent, Id = childDrawing.DrawingID};
                drawings.Add(item);
                SearchAllDrawings(item,childDrawing, ref drawings);
            }
        }

        /// <summary>
        /// Adds each listed attribute the project does not yet have, with an empty value in group
        /// "General", then saves the project.
        /// </summary>
        public override bool AddMissingAttributes(List<string> attributes)
        {
            List<string> projectAttributes = GetProjectAttributes();
            foreach (string attribute in attributes)
            {
                if (projectAttributes.Contains(attribute))
                    continue;

                // Names already present in any group are skipped, so an attribute is never added
                // twice.
                SetAttributeValue("General", attribute, "");
            }

            // Only a user cancel gives false. A save that reports ERROR still returns true.
            Consts.SaveProjectResult result = SaveProject();
            if (result == Consts.SaveProjectResult.CANCEL)
            {
                return false;
            }

            return true;
        }
    }
#pragma warning restore CA1416
}
