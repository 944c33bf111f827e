/*
 * Marks a model property with the device attribute name it maps to and, optionally, a converter
 * type that translates the value. The constructor validates both arguments, so a bad declaration
 * fails when the attribute is read through reflection.
 */
using System;
using System.Windows.Data;
using NreAPI;

namespace Solbetia.Client.CompositionHost
{
    /// <summary>
    /// Specifies the attribute name to be associated with a model property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class DeviceAttributeAttribute : Attribute
    {
        #region Members

        private String _attributeName;
        private Type _converterType;
        #endregion

        #region Properties

        public String AttributeName
        {
            get
            {
                return _attributeName;
            }
        }

        public Type ConverterType
        {
            get
            {
                return _converterType;
            }
        }

        #endregion

        #region Constructors

        public DeviceAttributeAttribute(String attributeName)
            : this(attributeName, null)
        { 
        }

        public DeviceAttributeAttribute(String attributeName, Type converterType)
            : base()
        {
            // A null name and an empty name both throw ArgumentNullException.
            if (String.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentNullException("attributeName");
            }
            // The interface is looked up by its simple name, so any interface named
            // IValueConverter passes; a null converter skips the check.
            if (converterType != null && converterType.GetInterface("IValueConverter") == null)
            {
                String message = string.Format("Converter {0} must implement the IValueConverter interface.", converterType.Name);
                throw new ArgumentException(message);
            }
            _attributeName = attributeName;
            _converterType = converterType;
        }

        #endregion
    }
}
