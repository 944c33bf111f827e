/*
 * Holds a runtime id shared by the whole process and lazily supplies a registry helper.
 * SetRuntimeID writes a static field, and the RuntimeId property of every instance reads it back,
 * so all instances see the last value set. The registry helper is built on first read unless one
 * was assigned.
 */
using Solbetia.DesignXpert.Common.Utils.interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Solbetia.DesignXpert.Common.Utils
{
    public class DBLibNlrHelper : IDBLibNlrHelper
    {
        #region propteries

        private IDesignXpertRegistryHelper _dxRegistryHelper;
        /// <summary>
        /// The getter creates a DesignXpertRegistryHelper only when the field is null, so setting
        /// null makes the next read build a fresh one.
        /// </summary>
        public IDesignXpertRegistryHelper DesignXpertRegistryHelper
        {
            get
            {
                // init if not set
                if (_dxRegistryHelper == null)
                {
                    _dxRegistryHelper = new DesignXpertRegistryHelper();
                }

                return this._dxRegistryHelper;
            }
            set
            {
                this._dxRegistryHelper = value;
            }
        }
        #endregion
        #region remember id
        /// <summary>
        /// Static, so it is empty until SetRuntimeID is called, and each later call replaces the
        /// value for all instances.
        /// </summary>
        private static string _sRuntimeID = string.Empty;

        [ExcludeFromCodeCoverage]
        public static void SetRuntimeID(string str)
        {
            _sRuntimeID = str;
        }

        [ExcludeFromCodeCoverage]
        public string RuntimeId
        {
            get
            {
                return _sRuntimeID;
            }
        }
        #endregion
        #region ctor
        public DBLibNlrHelper() { }
        #endregion

      
    }
}
