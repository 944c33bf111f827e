using Microsoft.VisualBasic.ApplicationServices;

namespace CustomReport.My
{
    /// <summary>VB's My.Application as the wizard calls it: the folder of the program it runs in.</summary>
    internal static class MyProject
    {
        private static ConsoleApplicationBase application;

        internal static ConsoleApplicationBase Application => application ?? (application = new ConsoleApplicationBase());
    }
}
