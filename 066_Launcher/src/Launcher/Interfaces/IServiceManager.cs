/*
 * Declares the calls a launcher makes to an update service: registering or recovering its
 * configuration, getting and acknowledging updates, running or waiting for executables, ending the
 * current process and deleting directories.
 */
using System.ServiceModel;
using UpdaterServiceSetting;
using Contract;


namespace Launcher.Interfaces
{
    public interface IServiceManager 
    {
        void RegisterApplication(LauncherConfigData launcherConfigData, bool overrideExisting);

        void RecoverRegistration(LauncherConfigData launcherConfigData);

        UpdateInfo GetUpdate(bool silentMode);

        void NotifyUpdateStatus(ConsumeStatus status);

        bool Execute(string fileToExecute, string args);

        bool ExecuteAsync(string fileToExecute, string args);

        bool WaitForExe(string exeFileName,int pollingInterval);

        void KillCurProcess();

        void DeleteDirectory(string dirToDelete);
    }
}
