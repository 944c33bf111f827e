/*
 * Attribute that names, as a string, a model property for the property it marks; one is allowed
 * per property, and overriding properties do not inherit it.
 */
using System;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class ModelPropertyMappingAttribute : Attribute
    {
        private string _modelPropertyName;

        public string ModelPropertyName
        {
            get { return _modelPropertyName; }
        }

        public ModelPropertyMappingAttribute(string modelPropertyName)
        {
            _modelPropertyName = modelPropertyName;
        }
    }
}
