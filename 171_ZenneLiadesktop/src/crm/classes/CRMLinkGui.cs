/*
 * Supplies the UI pieces that CRMLinkAction calls: a Yes/No/Cancel confirmation returned as text,
 * and the link dialog, which is delegated to the ICRMDesktopUtils given to the constructor. The
 * common GUI used for the confirmation is created on first use unless one was assigned.
 */
using System;
using ZenneLia.desktop.crm.interfaces;
using RenveRix.common;
using JalreTix.interfaces;
using JalreTix;
using QuaraVo.interfaces;
using System.Windows.Forms;
using ZenneLia.desktop.interfaces;
using ZenneLia.desktop.classes;

using Consts = RenveRix.common.Consts;
using SolreTo.interfaces.crm;
using System.Diagnostics.CodeAnalysis;

namespace ZenneLia.desktop.crm.classes
{ 
    class CRMLinkGui : ICRMLinkGui
    {
        private ICommonGui _commonGui = null;

        internal ICommonGui CommonGuiDependency
        {
            get 
            {
                if (_commonGui == null)
                    _commonGui = new CommonGui();
                return _commonGui; 
            }
            set { _commonGui = value; }
        }

        internal ICRMDesktopUtils CRMDesktopUtilsDepdendency { get; set; }

        public CRMLinkGui(ICRMDesktopUtils crmDesktopUtils)
        {
            CRMDesktopUtilsDepdendency = crmDesktopUtils;
        }

        /// <summary>
        /// Maps the dialog result to "No", "Cancel" or "Yes", so any result other than No or Cancel
        /// becomes "Yes". The caption uses the same "Solbetia adapter for ..." pattern as
        /// CRMLinkAction's messages.
        /// </summary>
        public string ConfitmLink(string question, string crmSystemName)
        {
            DialogResult res = CommonGuiDependency.ShowMessage(question, String.Format("Solbetia adapter for {0}", crmSystemName), 
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (res == DialogResult.No)
                return "No";
            else if (res == DialogResult.Cancel)
                return "Cancel";
            return "Yes";
        }

        public bool GetDataFromLinkDialog(ICRMConnector connector, Context context, String objectTypeName, ref string objectInstanceId, ref string errMsg, ref Consts.ReturnCode rc)
        {
        	// The connector argument is not passed on. Only the context, the type name and the ref
        	// results go to the desktop utils.
        	return CRMDesktopUtilsDepdendency.GetDataFromLinkDialog(context, objectTypeName, ref objectInstanceId, ref errMsg, ref rc);
        }
    }
}
