using Microsoft.VisualBasic.ApplicationServices;

namespace VExportNIF.My
{
    /// <summary>VB's My.Application and My.Forms as the export calls them: the program's information and the default form instances.</summary>
    internal static class MyProject
    {
        private static MyApplication application;
        internal static MyApplication Application { get { return application ?? (application = new MyApplication()); } }

        internal static readonly MyForms Forms = new MyForms();

        internal class MyApplication : ConsoleApplicationBase { }

        internal sealed class MyForms
        {
            private fProgBar progBar;
            public fProgBar fProgBar { get { return progBar == null || progBar.IsDisposed ? (progBar = new fProgBar()) : progBar; } }
        }
    }
}

namespace ImportNIF.My
{
    /// <summary>mUtils (joined from 088) titles its messages with its program's My.Application: here VExportNIF's.</summary>
    internal static class MyProject
    {
        internal static ConsoleApplicationBase Application { get { return VExportNIF.My.MyProject.Application; } }
    }
}
