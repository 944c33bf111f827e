/*
 * Looks up the application's install folder under the App Paths key in HKEY_LOCAL_MACHINE. The
 * lookup goes through an IRegistryHelper, which is created on first use unless one was assigned. A
 * non-empty path is cached after it is first read.
 */
using Microsoft.Win32;
using Solbetia.Common.Utils;
using Solbetia.Common.Utils.Interfaces;
using Solbetia.DesignXpert.Common.Utils.interfaces;
using System.Runtime.CompilerServices;

namespace Solbetia.DesignXpert.Common.Utils
{
    public class DesignXpertRegistryHelper : IDesignXpertRegistryHelper
    {
        #region const
        /// <summary>
        /// The BinPath getter reads the "Path" value from this key under LocalMachine.
        /// </summary>
        public const string SolbetiaPathKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\SolbeTia.exe";
        #endregion
        #region registry helper

        /// <summary>
        /// Public field, so a replacement helper can be assigned directly; the private property
        /// fills it only while it is null.
        /// </summary>
        public IRegistryHelper _registryHelper;

        private IRegistryHelper RegistryHelper
        {
            get
            {
                if (_registryHelper == null)
                {
                    _registryHelper = new RegistryHelper();
                }
                return _registryHelper;
            }
            set
            {
                this._registryHelper = value;
            }
        }
        #endregion

        #region propteries


        private string _binPath;
        public string BinPath
        {

            get
            {
                // A null or empty field triggers a registry read. An empty result is therefore
                // read again on every access, and an empty value set through the setter is
                // replaced the same way.
                if (string.IsNullOrEmpty(_binPath))
                {
                    _binPath = RegistryHelper.GetValue(Registry.LocalMachine, SolbetiaPathKey, "Path");
                }
                return _binPath;
            }
            set
            {
                this._binPath = value;
            }
        }
        #endregion
    }
}
