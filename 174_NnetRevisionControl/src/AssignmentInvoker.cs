using System;
using System.Windows.Forms;
using System.Xml;
using DxAPI;
using JalreTix.interfaces;
using JalreTix;

namespace NnetRevisionControl
{
    /// <summary>
    /// Provides an API for creating the assignment form.
    /// </summary>
    public class AssignmentInvoker
    {
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        private const int ASSIGN_VIEWS = 2;

        /// <summary>
        /// Contructor
        /// </summary>
        public AssignmentInvoker()
        {
        }

        /// <summary>
        /// Creates a new assignment form and starts it visibility window.
        /// This method is the Assignment component external API.
        /// </summary>
        /// <param name="username">User name for the login screen</param>
        /// <param name="password">Password for the login screen</param>
        /// <param name="strViewsXml">String xml witg the assignments views</param>
        /// <param name="strUserDetailsXml">String xml with the users details</param>
        /// <param name="FileServerUrl">URL for the file server</param>
        /// <param name="SitePath">Site path</param>
        /// <param name="HelpFilePath">Help file path</param>
        /// <returns></returns>
        public static bool InvokeAssignment(
            string username, string password, 
            string strViewsXml, string strUserDetailsXml, 
            string FileServerUrl, string SitePath, string HelpFilePath)
        {
            // Any failure is logged and reported to the caller as false, including malformed XML
            // in either string or an exception from the form constructor.
            try
            {
                //Creates views and user xml files
                XmlDocument xmlViews = new XmlDocument();
                // Both documents are parsed before the form exists, so bad XML never leaves a
                // half-built window.
                xmlViews.LoadXml(strViewsXml);
                XmlDocument xmlUserDetails = new XmlDocument();
                xmlUserDetails.LoadXml(strUserDetailsXml);

                //Creates an assignment form and starts it visibility window.
                Assignment form = new Assignment(username, password, xmlViews, xmlUserDetails, FileServerUrl, SitePath, HelpFilePath);
                // Zero views means no view passed the visibility check for this user. The form is
                // disposed without ever being shown.
                if (form.ViewsCount < 1)
                {
                    MessageBox.Show("Access denied. The current user does not have sufficient privileges.", "Assignment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    form.Dispose();
                    return false;
                }
                else
                    form.Show();

                //SPrint: Signals that the Assignment dialog box has been opened.
                DxAPI.Application sprintApp = DxAPI.Application.ActiveApplication;
                // The notification needs the window handle, so it comes after Show. With no active
                // application the form still opens and true is returned.
                if (sprintApp != null)
                {
                    sprintApp.OnAssignmentDialogOpened(form.Handle);
                }
                return true;
            }
            catch (Exception exp)
            {
                // The invoker is the outer boundary, so the exception is only logged here and not
                // shown.
                ILogger logger = ElterixLogger.Instance.DefaultLogger;
                logger.WriteError("AssignmentInvoker::InvokeAssignment failed with exception." + exp);
                return false;
            }
        }
    }
}
