using System;
using Launcher.DesignXpert;
using LauncherApplication.Interfaces;

namespace LauncherApplication
{
    /// <summary>
    /// The launcher program: builds the DesignXpert launcher and hands it the command line.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            log4net.Config.XmlConfigurator.Configure();
            ILauncher launcher = new DXLauncher();
            launcher.Run(args);
        }
    }
}
