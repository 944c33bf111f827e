/*
 * Marks a model property as mapped to a named property on the underlying device object, with an
 * optional converter type. The constructor rejects a null or empty name and converter types
 * lacking an interface named IValueConverter, so misuse surfaces when reflection first creates the
 * attribute.
 */
using System;
using System.Windows.Data;

namespace Solbetia.CompositionHost
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited=false)]
    public class DevicePropertyAttribute : Attribute
    {
        private string _propertyName;
        private Type _converterType;

        public string PropertyName
        {
            get
            {
                return _propertyName;
            }
        }

        public Type ConverterType
        {
            get
            {
                return _converterType;
            }
        }

        public DevicePropertyAttribute(string propertyName)
            : this(propertyName, null)
        { }

        public DevicePropertyAttribute(string propertyName, Type converterType)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            if (converterType != null)
            {
                // Only the interface name is checked here; the converter is neither created nor
                // exercised.
                if (converterType.GetInterface("IValueConverter") == null)
                {
                    throw new ArgumentException(string.Format("Converter {0} must implement the IValueConverter interface.", converterType.Name));
                }
            }

            _propertyName = propertyName;
            _converterType = converterType;
        }
    }
}
