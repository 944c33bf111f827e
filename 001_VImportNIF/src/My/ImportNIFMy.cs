using Microsoft.VisualBasic.ApplicationServices;

namespace ImportNIF.My
{
    /// <summary>mUtils (joined from 088) titles its messages with its program's My.Application: here VImportNIF's.</summary>
    internal static class MyProject
    {
        internal static ConsoleApplicationBase Application { get { return VImportNIF.My.MyProject.Application; } }
    }
}
