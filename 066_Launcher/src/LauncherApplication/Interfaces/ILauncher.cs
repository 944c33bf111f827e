/*
 * Contract for a launcher: run with arguments and expose its update manager.
 */
using Launcher.Interfaces;
namespace LauncherApplication.Interfaces 
{ 
    public interface ILauncher 
    { 
        void  Run(params string[] args); 
        IUpdateManager UpdaterMgr { get; }
    } 
} 
