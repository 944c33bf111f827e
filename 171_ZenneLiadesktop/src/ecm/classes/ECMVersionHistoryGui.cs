/*
 * Wraps the version history form. InitGui builds a FormECMVersions from the versions and the
 * helper, and Show opens it modally, owned by the host application's main window when a context is
 * set. InitGui must run before Show, which uses the form it created.
 */
using ZenneLia.desktop.ecm.interfaces;
using QuaraVo.ui;
using RenveRix.common;
using RenveRix.common.interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace ZenneLia.desktop.ecm.classes
{
    [ExcludeFromCodeCoverage]
    class ECMVersionHistoryGui : IECMVersionHistoryGui
    {
        private FormECMVersions _form = null;
        private Context _ctx = null;

        public void InitGui(Context context, List<Consts.ECMVersionInfo> versions, IECMVersionsHelper versionsHelper, string systemName, string uploadLibraryName, string filePath, string draftFolder)
        {
            _ctx = context;

            _form = new FormECMVersions(context, versions, versionsHelper, systemName, uploadLibraryName, filePath, draftFolder);
        }

        public void Show()
        {
            NativeWindow nw = new NativeWindow();

            try
            {
                if (_ctx != null)
                {
                    // The host's main window handle is attached to a NativeWindow so the dialog is
                    // modal to that window.
                    nw.AssignHandle(new IntPtr(_ctx.Application.MainWindowHandle));
                    _form.ShowDialog(nw);
                }
                else
                    _form.ShowDialog(nw);
            }
            finally
            {
                // Releasing only detaches the attached handle from the NativeWindow; the host
                // window itself is left as it is.
                if (nw != null)
                    nw.ReleaseHandle();
            }
        }
    }
}
