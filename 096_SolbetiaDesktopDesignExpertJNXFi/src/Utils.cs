/*
 * Checks, before a repository action, that hub credentials exist, that IsAvailable is true, that a
 * project is active and that the project already has a hub project guid. Only the
 * missing-credentials and not-yet-uploaded cases show a message box; the others return false
 * silently.
 */
using System;
using System.Windows.Forms;
using DxAPI;
using JalreTix;
using Solbetia.Desktop.DesignExpert.JNXFileFormat.Properties;
using Solbetia.DXHubDAL;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    public class Utils
    {
        public const string HubProjGuid = ".Hub Proj Guid";

        public static bool CheckConnection()
        {
            if (!HubDAL.GetInstance().HasCredentials())
            {
                MessageBox.Show(Resources.ErrorMsg_VerifyCredentials, Resources.Project_Repository, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Missing credentials also set IsAvailable back to true before returning.
                ParamHelper.IsAvailable = true;
                return false;
            }
            if (!ParamHelper.IsAvailable)
            {
                return false;
            }
            var currentCursor = Cursor.Current;
            var project = DxAPI.Application.ActiveApplication.ActiveProject;

            if (project == null)
            {
                return false;
            }
            // An empty or missing guid attribute means the project has not been uploaded to the
            // hub.
            if (string.IsNullOrEmpty(project.GetAttributeValue(Utils.HubProjGuid)))
            {
                MessageBox.Show(
                    Resources.JNXExporter_Share_You_have_not_uploaded_this_project_yet__Upload_the_project_to_ +
                    Resources.Project_Repository +  Resources.JNXBrowser_manage_files_,
                    Resources.Project_Repository, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }
    }
}
