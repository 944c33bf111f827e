using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;

namespace ExportNIF.My
{
    /// <summary>VB's My.Application and My.Forms as the export calls them: the command line and the default form instances.</summary>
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
            public fProgBar fProgBar { get { return progBar == null || progBar.IsDisposed ? (progBar = new fProgBar()) : progBar; } }
            public fFileDialog fFileDialog { get { return fileDialog == null || fileDialog.IsDisposed ? (fileDialog = new fFileDialog()) : fileDialog; } }
        }
    }
}

namespace ImportNIF.My
{
    /// <summary>mUtils (joined from 088) titles its messages with its program's My.Application: here ExportNIF's.</summary>
    internal static class MyProject
    {
        internal static ConsoleApplicationBase Application { get { return ExportNIF.My.MyProject.Application; } }
    }
}
