using Microsoft.VisualBasic.ApplicationServices;

namespace garnoLin.My
{
    /// <summary>VB's My.Application as the log file calls it: the program's title and folder.</summary>
    internal static class MyProject
    {
        private static ConsoleApplicationBase application;

        internal static ConsoleApplicationBase Application => application ?? (application = new ConsoleApplicationBase());
    }
}
