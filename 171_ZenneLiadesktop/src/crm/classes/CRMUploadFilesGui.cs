/*
 * Wraps the upload-files dialog for a CRM connection. Init stores the context and creates the form
 * from a prepared model, Show displays it as a modal child of the host application's main window,
 * and the remaining members read the user's choices back from the form. Init must run before Show,
 * Hide and the form-backed properties, which use the stored form without a null check. The base
 * object, the CRM name and the config-set decision are derived from the system XML and project
 * attributes on each read.
 */
using ZenneLia.desktop.crm.classes;
using ZenneLia.desktop.interfaces;
using QuaraVo.interfaces;
using QuaraVo.ui;
using SolreTo.classes.crm;
using SolreTo.interfaces.crm;
using RenveRix.common;
using RenveRix.common.xml;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace ZenneLia.desktop.crm.classes
{
    internal class CRMUploadFilesGui : IUploadFilesGui
    {
        private IUploadFilesDialog _form;
        private ICRMConnector _connector;
        private ICRMLoginAction _loginAction;

		#region properties
		public Context Context { get; set; }

        [ExcludeFromCodeCoverage]
        public ICRMLoginHandler LoginHandler { get; set; }

        [ExcludeFromCodeCoverage]
        public ICRMUtilsHandler UtilsHandler { get; set; }

        [ExcludeFromCodeCoverage]
        public CRMUploadFilesGui(ICRMConnector connector, ICRMLoginAction loginAction)
        {
            _connector = connector;
            _loginAction = loginAction;
        }
		#endregion
		public CRMUploadFilesGui()
        {            
        }

        public ICRMConnector Connector
        {
            set
            {
                _connector = value;
            }
        }

        public CRMLoginAction LoginAction
        {
            set
            {
                _loginAction = value;
            }
        }

        /// <summary>
        /// Reads the base object type from the project's attributes under the group attribute,
        /// using the attribute name the CRM name maps to. An empty value means the project is not
        /// linked and yields null with a warning.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private CRMXml.BaseObject BaseObject
        {
            get
            {
                CRMXml crmXml = new CRMXml(Context.SystemXmlPath);

                string baseObjPrefix = CRMHelper.GetBaseObjectTypeAttributeName(crmXml.CRMName);
                string baseObjectName = Context.Project.GetAttributeValue(crmXml.GroupAttributeName, baseObjPrefix);
                if (!string.IsNullOrEmpty(baseObjectName))
                    return crmXml.GetBaseObject(baseObjectName);
                else
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("Found that project is not linked");
                    return null;
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public bool Init(Context context, ref IUploadFilesDialog form, FilesUploadDialogModel model, ref string errMsg, ref Consts.ReturnCode rc)
        {
            Context = context;

            // The created form is returned through the ref argument and kept for Show, Hide and
            // Close.
            _form = new FormUploadFiles(model);
            form = _form;

            return true;
        }

        [ExcludeFromCodeCoverage]
        public DialogResult Show()
        {
            NativeWindow wrapper = new NativeWindow();
            try
            {
                // Wrapping the application's main window handle makes that window the owner of the
                // dialog; the handle is released in finally so the NativeWindow does not keep it.
                wrapper.AssignHandle(new System.IntPtr(Context.Application.MainWindowHandle));
                _form.ShowTheDialog(wrapper);

                return _form.TheDialogResult;
            }
            finally
            {
                if (wrapper != null)
                    wrapper.ReleaseHandle();
            }
        }

        [ExcludeFromCodeCoverage]
        public void Hide()
        {
            _form.Hide();
        }

        [ExcludeFromCodeCoverage]
        public void Close()
        {
            // Close is the only form-backed member that tolerates a missing form, so it can run
            // even when Init never did.
            if (_form != null)
            {
                _form.CloseDialog();
                _form.DisposeDialog();
            }
        }

        [ExcludeFromCodeCoverage]
        public SyncInfo SynchInfo
        {
            get
            {
                return _form.SyncInfo;
            }
        }

        [ExcludeFromCodeCoverage]
        public bool ToOpenCloudAfterSynch
        {
            get
            {
                return _form.OpenCloudAfterUpload;
            }
            set
            {
                _form.OpenCloudAfterUpload = value;
            }
        }

        [ExcludeFromCodeCoverage]
        internal virtual Dictionary<object, string> FilesToUpload
        {
            get
            {
                return _form.FilesToUpload;
            }
        }

        [ExcludeFromCodeCoverage]
        internal virtual string CRMName
        {
            get
            {
                CRMXml crmXml = new CRMXml(Context.SystemXmlPath);
                return crmXml.CRMName;
            }
        }

        [ExcludeFromCodeCoverage]
        internal virtual int NumSelectedFiles
        {
            get
            {
                return _form.NumSelectedFiles;
            }
        }

        [ExcludeFromCodeCoverage]
        internal virtual int NumAuxiliaryFiles
        {
            get
            {
                return _form.NumAuxiliaryFiles;
            }
        }

        public int NumUploadFiles
        {
            get
            {
                // For example, 3 selected and 2 auxiliary files give 6.
                int numUploadFiles = NumSelectedFiles + NumAuxiliaryFiles + 1; // +1 for DxCS file
                return numUploadFiles;
            }
        }

        internal bool GetAvailableStorages(ref Dictionary<string, string> storages, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {            
            // An uninitialised connector returns false without touching errMsg or rc.
            if (!_connector.IsConnectorInit)
                return false;
            ICRMLoginHandler loginHandler = _loginAction.LoginHandler;
            // The utils handler comes straight from the login action's current handler, without
            // the login check that the synchronizer logic performs.
            ICRMUtilsHandler utilsHandler = loginHandler.GetCRMUtilsHandler(ref errMsg, ref rc);
            if (utilsHandler == null)
                return false;

            return utilsHandler.GetAvailableStorages(ref storages);
        }

        public bool ToUploadConfigSetFile
        {
            get
            {
                // Without a config set in the project, no config-set file is uploaded, whatever
                // the selection.
                bool csFileExist = Context.Project.IsProjectContainsCiscoConfigSet();
                if (!csFileExist)
                    return false;

                // An empty selection counts as yes, so the config-set file is uploaded even when
                // no other file is chosen.
                if (FilesToUpload.Keys.Count == 0)
                    return true;

                foreach (object fileOrAttachment in FilesToUpload.Keys)
                {
                    // Otherwise it is uploaded only when a selected key is a mapped DXFile with
                    // the ConfigSets calculation; attachments and other files do not count.
                    if (fileOrAttachment is DxToSystem.DXFile &&
                        (fileOrAttachment as DxToSystem.DXFile).Mapping.Calc == Consts.Xml.Calc.ConfigSets)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
