/*
 * Marks a model interface with the name of a scope device; a model bound to a device looks that
 * name up with Find and binds to the device it finds.
 */
using System;

namespace Solbetia.Client.CompositionHost
{
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public class DeviceScopeAttribute : Attribute
    {
        #region Members

        private String _scope;
        #endregion

        #region Properties

        public String ScopeName
        {
            get
            {
                return _scope;
            }
        }
        #endregion

        #region Constructors
        public DeviceScopeAttribute(String scope)
            : base()
        {
            _scope = scope;
        }
        #endregion
    }

}
