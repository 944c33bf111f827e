/*
 * Holds the install directory for the Destination page. It starts from the location passed in or,
 * when that is null or empty, from a Solbetia folder under the 32-bit Program Files folder. Engine
 * parameters go out through the host InnerControlViewModel.
 */
using System;
using Microsoft.Win32;

namespace InstallerUI.ViewModel
{
    public class InstallDirControlViewModel : InnerViewModelBase
    {
        private string _installLocation = string.Empty;
        
        public InstallDirControlViewModel()
        {
            InstallLocation = GetDefaultInstallDir();
        }

        public InstallDirControlViewModel(InnerControlViewModel innerViewModel, string installLocation) : base(innerViewModel)
        {
            InstallLocation = installLocation;

            if (string.IsNullOrEmpty(InstallLocation))
            {
                InstallLocation = GetDefaultInstallDir();
            }
        }

        /// <summary>
        /// Example: with that special folder at C:\Program Files (x86), the result is C:\Program
        /// Files (x86)\Solbetia.
        /// </summary>
        private string GetDefaultInstallDir()
        {
            var defaultPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Solbetia");

            return defaultPath;
        }

        public string InstallLocation
        {
            get
            {
                return _installLocation;
            }
            set
            {
                if (_installLocation != value)
                {
                    _installLocation = value;
                    RaisePropertyChanged(() => InstallLocation);
                }
            }
        }
       
        /// <summary>
        /// With no host the call is dropped without any log entry, unlike the base-class setters,
        /// which log an error.
        /// </summary>
        public void SetWixEngineParameter(string name, string value)
        {
            if (_innerViewModel != null)
            {
                _innerViewModel.SetWixEngineParameter(name, value);
            }
        }
    }
}
