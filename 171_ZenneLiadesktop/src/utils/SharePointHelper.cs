/*
 * Static helpers that open a SharePoint project from an open-project form, either from the
 * recent-projects list or through a browse dialog. OnSharePointAction is the entry point: it
 * checks the adapter, logs in silently and validates the SharePoint XML, then goes to OnBrowse or
 * straight to OpenFileFromSharePoint. OpenFileFromSharePoint asks the adapter for the file's live
 * status, chooses between check-out and read-only, downloads the file, opens it and sets its
 * read-only flag. Everything goes through the single DxSharePointApplication instance and the
 * per-runtime SharePoint.xml named by SharePointXmlPath. Failures are shown in message boxes, and
 * exceptions are logged rather than passed on.
 */
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.xml;
using ZenneLia.desktop.ecm;
using QuaraVo.ui;
using JalreTix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using DxAPI;
using Project = DxAPI.Project;
using System.Linq;

namespace ZenneLia.desktop.utils
{
    public class SharePointHelper
    {

        /// <summary>
        /// The SharePoint resource string, used as the category key for the recent-projects store.
        /// </summary>
        static public string Label
        {
            get
            {
                return string.Format(Resource.IDS_SHAREPOINT);

            }
        }

        /// <summary>
        /// Builds a new list on each read, filled by Persistance with up to 10 recent projects
        /// stored under Label.
        /// </summary>
        static public List<ECMProjectInfo> ListRecentSharePointProjects
        {
            get
            {
                List<ECMProjectInfo> projects  = new List<ECMProjectInfo>();
                Persistance.Instance.GetRecentProjects(SharePointHelper.Label, 10, ref projects);
                return projects;
            }
        }


        /// <summary>
        /// Returns false when the adapter has a fatal error, the silent login fails, or manual
        /// publish mode has no upload library name. The browse path and any item that is neither
        /// Browse nor in the Project group leave returnValue at true. An exception is logged and
        /// also returns true.
        /// </summary>
        static public bool OnSharePointAction(Form parent, ListViewItem item)
        {
            bool returnValue = true;

            if (((DxSharePointApplication.Instance as DxSharePointApplication).HasFataLError))
            {
                MessageBox.Show(parent, "Failed to activate SharePoint adapter.\nPlease restart DesignXpert and try again.", "Failed to activate SharePoint adapter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            string eStr = "";
            ReturnCode rc = 0;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                

                if (!(DxSharePointApplication.Instance as DxSharePointApplication).SilentLogin(ref eStr, ref rc))
                {
                    // A login error that mentions the Internet connection is replaced by a fuller
                    // message that points to local editing of a recent project.
                    if (eStr.Contains("Note: Please check your Internet connection"))
                    {
                        eStr = "Unable to connect to the SharePoint server, please check your network  connection." + Environment.NewLine +
                            "If you are working offline then select the file from the recent project list, and select the Local Edit option.";
                    }
                    MessageBox.Show(eStr, "Open From SharePoint Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                ECMXml xml = new ECMXml(SharePointXmlPath);
                // Manual publish mode needs an upload document library name; without one the
                // adapter cannot be used.
                if (xml.PublishLocationMode == ECMPublishLocationMode.Manual && string.IsNullOrEmpty(xml.UploadDocumentLibraryName))
                {
                    eStr = "Failed to activate SharePoint adapter.\n" + string.Format(Helper.Instance.GetResourceKey("ROOT_DIRECTORY_NOT_EXIST_ON_SYSTEM"), "SharePoint");
                    MessageBox.Show(parent, eStr, "Failed to activate SharePoint adapter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (item.Text.Equals(string.Format(Resource.IDS_BROWSE)))
                {
                    OnBrowse(parent);
                }
                else if (item.Group.Header.Equals(string.Format(Resource.IDS_PROJECT)))
                {
                    // The item's text must match a recent project name. Its ToolTipText supplies
                    // the file URL, and its text is passed on as the file name.
                    ECMProjectInfo projectInfo = ListRecentSharePointProjects.Find(s => s.ProjectName == item.Text);
                    if (projectInfo == null) return false;
                    returnValue = OpenFileFromSharePoint(parent, item.ToolTipText, item.Text, ref eStr, ref rc);
                }
                
               

            }
            catch (Exception ec)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ec);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return returnValue;
        }

        /// <summary>
        /// The last parameter is false for files outside the configured root. Those skip the status
        /// lookup and the check-out choice, and they get a fresh status attribute instead. A Cancel
        /// in the check-out dialog returns true, meaning no error. Any other early exit returns
        /// false.
        /// </summary>
        static bool OpenFileFromSharePoint(Form parent, string fileUrl,string fileName, ref string errMsg, ref ReturnCode rc, bool isFileExistUnderSharePoinRootDirectory = true)
        {
            bool ok = true;
            errMsg = "";
            rc = 0;
            OpenECMFileDialog dialog = null;

            bool bAlwaysCheckUponOpenProject = false;
            bool shareAnotherUserFile = false;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ECMFileInfo fileInfo = null;

                if (isFileExistUnderSharePoinRootDirectory)
                {

                    // Fetches the file's current existence and check-out state; on failure the
                    // adapter's message is shown only if it gave one.
                    if (!(DxSharePointApplication.Instance as DxSharePointApplication).GetRealFileStatus(fileUrl, ref fileInfo, ref errMsg, ref rc))
                    {
                        if (!string.IsNullOrEmpty(errMsg))
                        {
                            MessageBox.Show(parent, errMsg, "Open From SharePoint Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return false;
                    }

                    // A file gone from SharePoint is also dropped from the recent list under
                    // "SharePoint", so it stops being offered.
                    if (!fileInfo.IsExist)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteWarning("Found that file " + fileInfo.FilePath + " is not exist enymore.");
                        string message = "The file '" + fileInfo.FilePath + "' cannot be found on SharePoint.";
                        MessageBox.Show(message, "File Not Exist", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Persistance.Instance.RemoveProject("SharePoint", fileName);
                        return false;
                    }

                    // For a file no one has checked out, the AlwaysCheckOutUponOpenProject setting
                    // forces edit mode and skips the dialog. Otherwise the dialog decides.
                    if (!fileInfo.IsCheckOut)
                    {
                        ECMXml xml = new ECMXml(SharePointXmlPath);
                        dialog = new OpenECMFileDialog(fileUrl, "SharePoint");
                        DialogResult dr = DialogResult.None;
                        if (isFileExistUnderSharePoinRootDirectory)
                        {
                            if (xml.AlwaysCheckOutUponOpenProject)
                            {
                                bAlwaysCheckUponOpenProject = true;
                                ElterixLogger.Instance.DefaultLogger.WriteInfo("AlwaysCheckOutUponOpenProject is true");
                                dr = DialogResult.OK;
                            }
                            else dr = dialog.ShowDialog();
                        }

                        if (dr == DialogResult.Cancel)
                        {
                           return true;
                        }
                    } else
                    {
                        string logonUser = "";
                        (DxSharePointApplication.Instance as DxSharePointApplication).GetECMLoggedOnUser(-1, SharePointXmlPath, out logonUser);
                        // The user names are compared case-insensitively. A checkout by someone
                        // else sets shareAnotherUserFile, which later forces the opened project to
                        // read-only.
                        if (logonUser.ToLower() == fileInfo.CheckoutUser.ToLower())
                        {
                            shareAnotherUserFile = false;
                        }
                        else
                        {
                            shareAnotherUserFile = true;
                            // Shows only the text after the first '#', so "abc#user1" becomes
                            // "user1"; with no '#', IndexOf gives -1 and the whole name is shown.
                            string msg = "Note that file '" + fileName + "' is locked or checked out by user '" + fileInfo.CheckoutUser.Substring(fileInfo.CheckoutUser.IndexOf("#") + 1) + "'.";
                            MessageBox.Show(dialog, msg, "Selected File Is In Use", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }
                }
                

                // errMsg and rc are cleared again so values from the status lookup do not carry
                // into the download result.
                string localProjectPath = "";
                errMsg = "";
                rc = 0;
                bool bOpenInEditMode = false;

                // Edit mode comes from the dialog only when it was shown, or is forced when the
                // setting chose automatic check-out.
                if (dialog != null && isFileExistUnderSharePoinRootDirectory) bOpenInEditMode = dialog.OpenInEditMode;

                if (bAlwaysCheckUponOpenProject)
                    bOpenInEditMode = true;

                // Stops before any download when a project with the same file name is already
                // open.
                if (ProjectAlreadyOpenInDX(fileUrl)) return false;

                long docID = 0;
                ok = (DxSharePointApplication.Instance as DxSharePointApplication).DownloadProjectFile(parent, fileUrl, false, bOpenInEditMode, ref docID, ref localProjectPath, ref errMsg, ref rc, true);
                bool bDowngradeToLocalEdit = false;
                // A failed check-out does not stop the open. The error is shown, ok is set back to
                // true, and bDowngradeToLocalEdit later makes the project read-only.
                if (!ok && (rc == ReturnCode.ErrorCheckOut || rc == ReturnCode.ErrorFileCheckOutByOtherUser))
                {
                    string str = "Failed to checkout file '" + fileUrl.Substring(fileUrl.LastIndexOf("/") + 1) + "'.\n" + errMsg;
                    MessageBox.Show(str, "Check-Out Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ok = true;
                    bDowngradeToLocalEdit = true;
                }


                if (ok)
                {
                    // The calling form is closed before the project opens in the application.
                    parent.Close();
                    DxAPI.Application.OpenSharePointProject(localProjectPath, false);
                    (DxSharePointApplication.Instance as DxSharePointApplication).PersistProject();
                    // The read-only rules run in order. Edit mode makes the project writable;
                    // otherwise it is writable only if the file was already checked out. Another
                    // user's checkout or a downgraded check-out then forces read-only. Trace: a
                    // file checked out by someone else has IsCheckOut true, so it is first
                    // writable, then shareAnotherUserFile sets it read-only.
                    if (isFileExistUnderSharePoinRootDirectory)
                    {
                        (DxSharePointApplication.Instance as DxSharePointApplication).UpdateStausAttribute(fileUrl, docID);
                        Project activeProject = DxAPI.Application.ActiveApplication.ActiveProject;
                        if (bOpenInEditMode)
                            activeProject.ReadOnly = false;
                        else
                        {
                            if (fileInfo.IsCheckOut)
                                activeProject.ReadOnly = false;
                            else
                                activeProject.ReadOnly = true;
                        }
                        if (shareAnotherUserFile)
                            activeProject.ReadOnly = true;
                        if (bDowngradeToLocalEdit)
                            activeProject.ReadOnly = true;
                    }
                    else 
                    {
                        (DxSharePointApplication.Instance as DxSharePointApplication).InitStatusAttribute(DxAPI.Application.ActiveApplication.ActiveProject.GetProjectID());
                    }

                    // Only a writable project is saved straight after opening.
                    if (!DxAPI.Application.ActiveApplication.ActiveProject.ReadOnly)
                        DxAPI.Application.ActiveApplication.SaveProjectExtBi(DxAPI.Application.ActiveApplication.ActiveProject);



                }else
                {
                    // This exact error text is taken to mean a project with the same name holds
                    // the local file, and it gets its own message.
                    if (errMsg == "The process cannot access the file because it is being used by another process.")
                    {
                        string message = "Failed to open project '" + fileUrl.Substring(fileUrl.LastIndexOf("/") + 1) + "' because a project with the same name is already open in DesignXpert.\nPlease close the project and try again.";
                        MessageBox.Show(parent, message, "Open From SharePoint Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (!string.IsNullOrEmpty(errMsg))

                    {
                        // A not-found result also removes the project from the recent list before
                        // the error is shown.
                        if (rc == ReturnCode.ErrorFileNotFound)
                        {
                            Persistance.Instance.RemoveProject("SharePoint", fileName);
                            errMsg = "Project file '" + fileUrl.Substring(fileUrl.LastIndexOf("/") + 1) + "' does not exist in SharePoint.";
                        }
                        MessageBox.Show(parent, errMsg, "Open From SharePoint Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ok = false;
                    }
         
                }

                
            }
            catch (Exception ec)
            {
                // The method returns whatever ok held, which is still true if the exception came
                // before the download.
                ElterixLogger.Instance.DefaultLogger.WriteError(ec);
            }
            finally
            {
                if (dialog != null)
                {
                    dialog.Dispose();
                }
                Cursor.Current = Cursors.Default;
            }
            return ok;

        }

        static bool ProjectAlreadyOpenInDX(string fileUrl)
        {
            string[] tokens = fileUrl.Split('/');
            string fileName = tokens[tokens.Length - 1];
            Hashtable openProjs = new Hashtable();
            Project.GetOpenProjectsMap(ref openProjs);
            bool found = false;
            foreach (string proPath in openProjs.Keys)
            {
                FileInfo oFileInfo = new FileInfo(proPath);
                if (oFileInfo.Name.ToLower() == fileName.ToLower())
                {
                    found = true;
                    break;
                }
            }
            if (found)
            {
                string message = "The project you are attempting to open is already open in DesignXpert.\r\nUse the \"Save As\" option to create a new project or continue working in the project that is already open.";
                MessageBox.Show(null,message, "Open Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return found;
        }

        /// <summary>
        /// Reports no result. "No" and "Cancel" abort; "Yes" goes on to open the file.
        /// </summary>
        static void OnBrowse(Form parent)
        {
            string fileUrl = "";

            // The adapter's browse dialog fills fileUrl; any result other than OK ends the method
            // with the form still open.
            DialogResult dr = (DxSharePointApplication.Instance as DxSharePointApplication).BrowseProjectFile(parent, SharePointXmlPath, ref fileUrl);

            if (dr != DialogResult.OK) return;

            // The form is closed before the root check, so the later prompts have no owner.
            parent.Close();

            ElterixLogger.Instance.DefaultLogger.WriteInfo("User select to open SharePoint file: " + fileUrl);

            ECMXml xml = new ECMXml(SharePointXmlPath);

         
            // A URL outside TargetUrl (prefix test, ignoring case) cannot be checked out, so the
            // user is asked whether to open it read-only.
            if (!fileUrl.ToLower().StartsWith(xml.TargetUrl.ToLower()))
            {
                string msg = "You chose to open project '" + fileUrl + "' which is not under your site's defined root folder '"
                   + xml.TargetUrl + "' and can not be checked-out.\nWould you like to open the project in 'Read Only' mode?";

                dr = MessageBox.Show(null, msg, "Open Project", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (dr == DialogResult.Yes)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Format("Show message: {0}." + "\nUser click on YES", msg));
                }

                if (dr == DialogResult.Cancel)
                {
                    // Cancel resets the already closed form's DialogResult and returns.
                    parent.DialogResult = DialogResult.None;
                    ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Format("Show message: {0}." + "\nUser click on CANCEL", msg));
                    return;
                }

                if (dr == DialogResult.No)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Format("Show message: {0}." + "\nUser click on NO", msg));
                    return;
                }
                  
            }

            ElterixLogger.Instance.DefaultLogger.WriteInfo("User chose to open SharePoint file:" + fileUrl);

            string eStr = "";
            ReturnCode rc = 0;

            string[] tokens = fileUrl.Split(new char[] { ':', '/' });

            bool ok = OpenFileFromSharePoint(parent, fileUrl, tokens[tokens.Length - 1], ref eStr, ref rc, fileUrl.ToLower().StartsWith(xml.TargetUrl.ToLower()));
        }

        static void OnBrowse2(Form parent)
        {
            string folder = "";
            OpenFileDialog dialog = null;
            try
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo("User click on SharePoint Browse button...");

                Cursor.Current = Cursors.WaitCursor;
                
                (DxSharePointApplication.Instance as DxSharePointApplication).GetSystemRootDirectory(out folder);
             
                dialog = new OpenFileDialog();
                dialog.CheckFileExists = true;
                dialog.InitialDirectory = folder;
                dialog.Filter = "Compressed Project Files(*.npz)|*.npz|Project files(*.npr)|*.npr|Project Zip files(*.npr.zip)|*.npr.zip|All Project files (*.npz, *.npr)|*.npz; *.npr";
                  
                // FilterIndex is 1-based, so 4 selects the combined "All Project files" filter.
                dialog.FilterIndex = 4;

                DialogResult dr = dialog.ShowDialog();

                
                if (dr == DialogResult.OK)
                {

                    parent.Close();

                    ECMXml xml = new ECMXml(SharePointXmlPath);
                    string url = xml.TargetUrl.ToLower().Replace("http://", "\\\\");
                    url = url.Replace("/", "\\");

                    if (!string.IsNullOrEmpty(xml.UploadDocumentLibraryName))
                    {
                        string doc = xml.UploadDocumentLibraryName.ToLower();
                        doc = doc.Replace(".", "");
                        if (!url.EndsWith("\\")) url = url + "\\" + doc;
                        else url = url + doc;
                    }
                    

                    string _root = url;
                    if (!_root.EndsWith("\\")) _root = _root + "\\";

                    bool isFileExistUnderSharePoinRootDirectory = true;

                    // A chosen path that does not contain the root (both lowercased) is treated as
                    // outside the site and cannot be checked out.
                    if (dialog.FileName.ToLower().IndexOf(_root) == -1)
                    {
                        isFileExistUnderSharePoinRootDirectory = false;
                        ElterixLogger.Instance.DefaultLogger.WriteInfo("User chose to open file:" + dialog.FileName + " which is not under the SharePoint site.");

                        string msg = "You chose to open project '" + dialog.FileName + "' which is not under your site's defined root folder '"
                           + xml.TargetUrl + "//" + xml.UploadDocumentLibraryName + "' and can not be checked-out.\nWould you like to open the project in 'Read Only' mode?";

                        dr = MessageBox.Show(null, msg, "Open Project", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        if (dr == DialogResult.Yes)
                        {
                            ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Format("Show message: {0}." + "\nUser click on YES", msg));
                        }

                        if (dr == DialogResult.Cancel)
                        {
                            parent.DialogResult = DialogResult.None;
                            ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Format("Show message: {0}." + "\nUser click on CANCEL", msg));
                        }

                        if (dr == DialogResult.No)
                        {
                            ElterixLogger.Instance.DefaultLogger.WriteInfo(string.Format("Show message: {0}." + "\nUser click on NO", msg));
                            return;
                        }

                    }

                    ElterixLogger.Instance.DefaultLogger.WriteInfo("User chose to open SharePoint file:" + dialog.FileName);

                    string fileName = dialog.FileName.Substring(dialog.FileName.LastIndexOf("\\") + 1);
                    string fileUrl = dialog.FileName;
                    fileUrl = fileUrl.Replace("\\\\", "http://");
                    fileUrl = fileUrl.Replace("\\", "/");

                    string eStr = "";
                    ReturnCode rc = 0;

                    bool ok = OpenFileFromSharePoint(parent, fileUrl, fileName, ref eStr, ref rc, isFileExistUnderSharePoinRootDirectory);

               
                }
            }

            catch (Exception ec)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ec);
                MessageBox.Show("Fail to open FileDialog.\nError:" + ec.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (dialog != null)
                {
                    dialog.Dispose();
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// True when the per-runtime SharePoint.xml exists; the path is logged at debug level on
        /// each read.
        /// </summary>
        public static bool ShowSharePoint
        {
            get
            {
                ElterixLogger.Instance.DefaultLogger.WriteDebug("RuntimeID:" + DxHelper.Instance.RuntimeId + ". SharePoint xml path: " + SharePointXmlPath);
                if (File.Exists(SharePointXmlPath)) return true;
                return false;
            }
        }

        /// <summary>
        /// Built under BinPath in the favorites folder for the current RuntimeId, so each runtime
        /// has its own SharePoint settings.
        /// </summary>
        static string SharePointXmlPath
        {
            get
            {
                return DxHelper.Instance.BinPath + @"\DB\FILES\FAVORITES\" + DxHelper.Instance.RuntimeId + @"\SharePoint.xml";
            }
        }
    }
}
