/*
 * Marks a model property as mapped to a named device attribute, with an optional converter type
 * for its values. The constructor rejects a null or empty name and any converter type without an
 * IValueConverter interface, so a misconfigured attribute fails when reflection first instantiates
 * it. ModelBase uses AttributeName to rename change notifications to model property names.
 */
using System;
using System.Windows.Data;

namespace Solbetia.CompositionHost
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited = false)]
    public class DeviceAttributeAttribute : Attribute
    {
        private string _attributeName;
        private Type _converterType;

        public string AttributeName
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

        public DeviceAttributeAttribute(string attributeName)
            : this (attributeName, null)
        { }

        public DeviceAttributeAttribute(string attributeName, Type converterType)
        {
            if (string.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentNullException("attributeName");
            }

            if (converterType != null)
            {
                // GetInterface matches by name, so the converter type is only inspected here and
                // never instantiated.
                if (converterType.GetInterface("IValueConverter") == null)
                {
                    throw new ArgumentException(string.Format("Converter {0} must implement the IValueConverter interface.", converterType.Name));
                }
            }

            _attributeName = attributeName;
            _converterType = converterType;
        }
    }
}
