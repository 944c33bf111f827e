using Microsoft.VisualBasic.ApplicationServices;

namespace galtaTia.My
{
    /// <summary>VB's My.Application as the report calls it: the program's folder.</summary>
    internal static class MyProject
    {
        private static ConsoleApplicationBase application;

        internal static ConsoleApplicationBase Application => application ?? (application = new ConsoleApplicationBase());
    }
}
