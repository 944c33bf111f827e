/*
 * Builds the publish prompts used by the publish action. Each prompt uses DependencyCommonGui when
 * set, otherwise a new CommonGui. The two location prompts offer Publish, Browse and Cancel in
 * Yes_No_Cancel mode; the publish action treats No as browse, Cancel as cancel, and any other
 * result as accepting the default. Browsing for a location is handed to the injected desktop
 * utilities.
 */
using System.Windows.Forms;
using RenveRix.common;
using SolreTo.interfaces.ecm;
using DxAPI;
using RenveRix.common.interfaces;
using ZenneLia.desktop.ecm.interfaces;
using ZenneLia.desktop.interfaces;
using ZenneLia.desktop.classes;
using QuaraVo.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
    public class ECMPublishGui : IECMPublishGui
    {
        public ICommonGui DependencyCommonGui { get; set; }
        public IECMDesktopUtils ECMDesktopUtils { get; set; }
        public ECMPublishGui(IECMDesktopUtils ecmDesktopUtils)
        {
            ECMDesktopUtils = ecmDesktopUtils;
        }

        public DialogResult AskWhereToPublish(Context context, string url, string systemName)
        {
            ICommonGui commonGui;
            if (DependencyCommonGui != null)
                commonGui = DependencyCommonGui;
            else
                commonGui = new CommonGui();

            string projectName = context.Project.ProjectName;

            string message = "Project '" + projectName
                            + "' will be published in '" + url + "'." +
                             "\nClick 'Publish' to continue, 'Browse' to browse to another location in " + systemName + " or 'Cancel'.";


            // The ECMGarnovexApi can return its own question text, which replaces the default
            // message only when isMessageCreated comes back false. With no API, the default text
            // is kept.
            IECMGarnovexApi ecmGarnovexApi = ECMGarnovexApiInvoker.GetECMGarnovexApi(context);
            if (ecmGarnovexApi != null)
            {
                bool isMessageCreated = false;
                var returnedMsg = ecmGarnovexApi.CreatePublishQuestionMessage(context.Project.ProjectName, url, ref isMessageCreated);
                if (!isMessageCreated)
                {
                    message = returnedMsg;
                }
            }
            var res = commonGui.ShowCustomQuestionMessageBoxWithoutCloseButton(null, message
                , "Solbetia adapter for " + systemName
                , QuaraVo.ui.CustomQuestionMessageBoxWithoutCloseButton.Mode.Yes_No_Cancel, "Publish", "Browse", "Cancel");

            return res;
        }

        public DialogResult AskWhereToPublishForceMode(Context context, string projectName, string url, string systemName)
        {
            ICommonGui commonGui;
            if (DependencyCommonGui != null)
                commonGui = DependencyCommonGui;
            else
                commonGui = new CommonGui();

            // The default text uses the projectName argument, while the API call below uses the
            // Context's project name.
            string message = "Project '" + projectName
                            + "' will be published in '" + url + "'." +
                             "\nClick 'Yes' to continue, 'No' to browse to another location in " + systemName + ".";

            IECMGarnovexApi ecmGarnovexApi = ECMGarnovexApiInvoker.GetECMGarnovexApi(context);
            if (ecmGarnovexApi != null)
            {
                bool isMessageCreated = false;
                // Same rule as the normal prompt: the returned text is used only when
                // isMessageCreated stays false.
                var returnedMsg = ecmGarnovexApi.CreatePublishQuestionMessage(context.Project.ProjectName, url, ref isMessageCreated);
                if (!isMessageCreated)
                {
                    message = returnedMsg;
                }
            }

            var res = commonGui.ShowCustomQuestionMessageBoxWithoutCloseButton(null, message
                , "Solbetia adapter for " + systemName
                , QuaraVo.ui.CustomQuestionMessageBoxWithoutCloseButton.Mode.Yes_No_Cancel
                , "Publish", "Browse", "Cancel");
            return res;
        }
        /// <summary>
        /// Only url and the ref fields reach the desktop utilities. The publish action reads an
        /// empty selectedPath as a cancel, and a false return as a failure.
        /// </summary>
        public bool GetPublishPathFromDialog(IECMConnector connector,
            string url, ref string selectedPath, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return ECMDesktopUtils.GetPublishPathFromDialog(url, ref selectedPath, ref errMsg, ref rc);
        }

        public DialogResult AskIfToCheckOut(string projectName, string systemName)
        {
            ICommonGui commonGui;
            if (DependencyCommonGui != null)
                commonGui = DependencyCommonGui;
            else
                commonGui = new CommonGui();

            string message = "Project '" + projectName
                            + "' was successfully published." +
                             "\nDo you want to check out the project file for editing?";
            // Yes/No only; a Yes makes the publish action fetch a file actions handler and check
            // the project out.
            DialogResult checkOutResult = commonGui.ShowMessage(message, "Publish to " + systemName, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            return checkOutResult;
        }
    }
}
