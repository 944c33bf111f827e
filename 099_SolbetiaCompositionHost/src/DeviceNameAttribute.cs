/*
 * Names the device kind that a model interface's items correspond to. ModelCollectionBase reads it
 * to filter and attach collection items, and a null or empty name is rejected here.
 */
using System;

namespace Solbetia.CompositionHost
{
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public class DeviceNameAttribute : Attribute
    {
        private string _name;

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public DeviceNameAttribute(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            _name = name;
        }
    }
}
