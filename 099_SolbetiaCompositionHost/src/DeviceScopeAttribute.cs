/*
 * Gives a model interface a scope device name. ModelBase then binds such models to the child
 * device found under that name and flags them as scopes.
 */
using System;

namespace Solbetia.CompositionHost
{
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple=false, Inherited=false)]
    public class DeviceScopeAttribute : Attribute
    {
        private string _scope;

        public string ScopeName
        {
            get
            {
                return _scope;
            }
        }

        public DeviceScopeAttribute(string scope)
        {
            _scope = scope;
        }
    }
}
