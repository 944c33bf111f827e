// Stand-in for the Burn bundle executable's start (Windows): it lays the bundle's data beside the bootstrapper
// application, creates the application in its own domain from the application's BootstrapperCore.config, starts
// it (its Run shows the wizard and asks for detect, plan and apply) and exits with the code the application quits with.
// Start:  mono WixBurn.exe BA_FOLDER [/quiet] [/uninstall] [NAME=VALUE ...]
using System;
using System.IO;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace WixBurn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: WixBurn.exe BA_FOLDER [/quiet] [/uninstall] [NAME=VALUE ...]");
                return 2;
            }
            string baFolder = Path.GetFullPath(args[0]);
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bundle", "BootstrapperApplicationData.xml");
            File.Copy(data, Path.Combine(baFolder, "BootstrapperApplicationData.xml"), true);
            var options = args.Skip(1).ToList();
            var display = options.Remove("/quiet") ? Display.None : Display.Full;
            var action = options.Remove("/uninstall") ? LaunchAction.Uninstall : LaunchAction.Install;

            var setup = new AppDomainSetup { ApplicationBase = baFolder, ConfigurationFile = Path.Combine(baFolder, "BootstrapperCore.config") };
            AppDomain domain = AppDomain.CreateDomain("BootstrapperApplication", null, setup);
            var engine = (BurnEngine)domain.CreateInstanceFromAndUnwrap(typeof(BurnEngine).Assembly.Location, typeof(BurnEngine).FullName, false, 0, null,
                new object[] { BurnEngine.ReadPackageIds(data), false }, null, null);
            IBootstrapperApplication ba = engine.CreateApplication(action, display, string.Join(" ", options));
            engine.Start();
            ba.OnStartup();
            int exitCode = engine.WaitForQuit(TimeSpan.FromMinutes(30)) ?? 1;
            engine.LogLines.ForEach(Console.WriteLine);
            return exitCode;
        }
    }
}
