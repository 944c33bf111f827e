using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;

namespace ImportNIF.My
{
    /// <summary>VB's My.Application and My.Forms as the import calls them: the program's information and the default form instances.</summary>
    internal static class MyProject
    {
        private static MyApplication application;
        internal static MyApplication Application { get { return application ?? (application = new MyApplication()); } }

        internal static readonly MyForms Forms = new MyForms();

        internal class MyApplication : ConsoleApplicationBase { }

        internal sealed class MyForms
        {
            private fProgBar progBar;
            private fFileDialog fileDialog;
            /// <summary>
            /// Closing a form disposes it, so asking again after a close gives a fresh form instead
            /// of the disposed one.
            /// </summary>
            public fProgBar fProgBar { get { return progBar == null || progBar.IsDisposed ? (progBar = new fProgBar()) : progBar; } }
            public fFileDialog fFileDialog { get { return fileDialog == null || fileDialog.IsDisposed ? (fileDialog = new fFileDialog()) : fileDialog; } }
        }
    }
}
