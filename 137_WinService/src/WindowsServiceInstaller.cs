/*
 * Registers the executable as an automatically started service that runs under LocalSystem, with
 * its name, display name and description read from appSettings.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace WinService
{
	[RunInstaller(true)]
	public class WindowsServiceInstaller : Installer
	{
		public WindowsServiceInstaller()
			: base()
		{
			var serviceProcessInstaller = new ServiceProcessInstaller();
			var serviceInstaller = new ServiceInstaller();

			//set the privileges
			serviceProcessInstaller.Account = ServiceAccount.LocalSystem;


			// This reads the same key and default as the host's constructor, so the installed
			// service name matches the name the running service reports.
			serviceInstaller.ServiceName = Program.GetSettingFromAppConfig("WinService_ServiceName", "SolbetiaUpdaterHost");
			serviceInstaller.DisplayName = Program.GetSettingFromAppConfig("WinService_DisplayName", "SolbetiaUpdaterWinServiceHost");
			serviceInstaller.Description = Program.GetSettingFromAppConfig("WinService_Description", "Solbetia updater WCF service host.");
			serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;

			this.Installers.Add(serviceProcessInstaller);
			this.Installers.Add(serviceInstaller);
		}
	}
}
