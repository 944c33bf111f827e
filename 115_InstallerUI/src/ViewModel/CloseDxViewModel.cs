/*
 * Detects whether any process from a fixed list of names is running, and can kill every instance
 * of those processes. DeignXpertIsRunning decides whether the Close DesignXpert page is needed.
 * InnerControlViewModel calls KillDxProcesses before an uninstall or repair starts.
 * CloseDxControlIsVisible moves past the page through the inherited InnerControlViewModel
 * reference when no listed process is found. Failures while querying or killing processes are
 * logged and are not thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace InstallerUI.ViewModel
{
    public class CloseDxViewModel : InnerViewModelBase
    {
        /// <summary>
        /// Each name goes to Process.GetProcessesByName, which takes the process name without the
        /// .exe extension. A name matches every running instance with that name, whatever folder it
        /// was started from.
        /// </summary>
        private List<string> _dxProcessesToSearch = new List<string>
        {
            "Netedit",
            "Solbetia"
        };

        public CloseDxViewModel()
        {
        }

        public CloseDxViewModel(InnerControlViewModel innerViewModel) : base(innerViewModel)
        {
        }

        /// <summary>
        /// Checks the names in list order and stops at the first name that has at least one running
        /// instance. A name whose lookup throws is logged and counts as not running, and the loop
        /// moves on to the next name. Example: Netedit has no instance and Solbetia has one, so the
        /// result is true after two lookups.
        /// </summary>
        public bool DeignXpertIsRunning()
        {
            DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "Starting to check if DesignXpert is running...");

            // An empty list leaves nothing to look for, so the answer is false and no process is
            // queried.
            if (!_dxProcessesToSearch.Any())
            {
                DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "No DesignXpert proceeses to search for - DesignXpert is not running");
                return false;
            }

            var retVal = false;

            foreach (var dxProcessName in _dxProcessesToSearch)
            {
                DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "Starting to check if process is running <ProcessName = {0}>", dxProcessName);

                try
                {
                    retVal = Process.GetProcessesByName(dxProcessName).Length > 0;

                    DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "Finished checking if process is running <ProcessName = {0}> <Running = {1}>", dxProcessName, retVal);

                    if (retVal)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Error, "Exception while trying to get if process is running by name - assuming its not running. <ProcessName = {0}> <Exception = {1}>", dxProcessName, ex);
                }
            }

            DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "Is DesignXpert running? '{0}'", retVal);

            return retVal;
        }

        /// <summary>
        /// Kills every running instance of every listed name and does not wait for any of them to
        /// exit. The inner try covers one name at a time: if enumeration or Kill throws, the
        /// remaining instances of that name are skipped, but the next name is still tried.
        /// </summary>
        public void KillDxProcesses()
        {
            DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "Starting to kill processes that are running under DesignXpert dirctory (If they exist)");

            if (!_dxProcessesToSearch.Any())
            {
                DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "No DesignXpert proceeses to kill.");
                return;
            }

            try
            {
                foreach (var dxProcessToSearch in _dxProcessesToSearch)
                {
                    try
                    {
                        foreach (var dxProcess in Process.GetProcessesByName(dxProcessToSearch))
                        {
                            DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "Found DesignXpert process - killing it.");

                            dxProcess.Kill();
                        }
                    }
                    catch (Exception ex)
                    {
                        DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Error, "Exception while trying to kill all processes from DX dir. <Exception = {0}>", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Error, "<Exception = {0}>", ex);
            }
        }
        
        /// <summary>
        /// Runs when the page comes up. If no listed process is running, the host moves straight to
        /// its next page; otherwise the page stays current. It returns nothing, and navigation is
        /// its only effect.
        /// </summary>
        public void CloseDxControlIsVisible()
        {
            if (!DeignXpertIsRunning())
            {
                if (_innerViewModel != null)
                {
                    DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "DesignXpert is running - CloseDx usercontrol will be skipped.");
                    _innerViewModel.GoToNextUserControl();
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Error, "Failed to get view model!");
                }
            }
            else
            {
                DesignXpertWizardViewModel.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "DesignXpert is running - CloseDx usercontrol will remain visible.");
            }
        }
    }
}
