using System;

namespace Solbetia.Client.CompositionHost
{
    /// <summary>
    /// Specifies the device type name which associates a model class with a device type name. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public class DeviceNameAttribute : Attribute
    {
        #region Members

        private String _name;
        #endregion

        #region Properties
        public String Name
        {
            get
            {
                return _name;
            }
        }
        #endregion

        #region Constructors
        public DeviceNameAttribute(String name)
            : base()
        {
            _name = name;
        }
        #endregion
    }

}
